/*
 * Reports a license key and checks its validity, expiry, blacklisting and activation on other
 * computers.
 */
namespace Monetization.Packs
{
    public interface ILicense
    {
        string Key { get; }
        bool IsKeyValid();
        bool IsKeyExpired();
        bool IsKeyBlacklisted();
        bool IsKeyActivatedOnAnotherPC();
        bool CanBeUsedOnThisPc { get; }
    }
}
