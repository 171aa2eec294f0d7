/*
 * Contract for fetching prices as one raw string.
 */
namespace ProductUpdater
{
    public interface IRemotePricesGetter
    {
        string GetPrices();
    }
}
