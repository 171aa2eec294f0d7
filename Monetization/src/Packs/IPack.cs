/*
 * Contract for a pack activated by key, exposing its license and install status.
 */
namespace Monetization.Packs
{
    using System;

    public interface IPack
    {
        void Activate(string key);
        bool IsInstalled { get; }
        ILicense GetLicense();
        event Action<IPack> Activated;
    }
}
