/*
 * Reads a price setting by key, with int, double and string overloads that each take a default
 * value.
 */
namespace Monetization.Payments
{
    public interface IPriceExtractor
    {
        int GetValue(string priceKey, int defaultValue);
        double GetValue(string priceKey, double defaultValue);
        string GetValue(string priceKey, string defaultValue);
    }
}
