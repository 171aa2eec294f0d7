/*
 * Contract for creating pack instances through CreateInstance.
 */
namespace Monetization.Packs
{
    public interface IPackFactory
    {
        IPack CreateInstance();
    }
}
