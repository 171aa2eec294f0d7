/*
 * Contract for a gift that is obtained by a call and reports whether it has been.
 */
namespace Monetization.Model
{
    public interface IGift
    {
        void Obtain();
        bool IsObtained { get; }
    }
}
