/*
 * Counter that exposes its current value and one way to increment it.
 */
namespace ProductUpdater.Model
{
    public interface ICounter
    {
        int Value { get; }
        void Increase();
    }
}
