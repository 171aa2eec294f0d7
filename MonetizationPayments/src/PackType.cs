/*
 * Pack kinds an offer can belong to.
 */
namespace Monetization.Payments
{
    public enum PackType
    {
        KingLevel,
        SuperSale,
        Gold,
        RemoveBranding,
        Subtitles,
        SuperSpeed,
        Web,
        Mp3,
        Mega,
        Infinite,
        Premium,
        ConversionPremium,
        FvdRemoveBranding,
        None,

        /// <summary>
        /// Aliases share the numeric values of earlier members, so PackType.mega == PackType.Mega
        /// and FvdPackOffers == Premium. ToString on such a value may return either name.
        /// </summary>
        WebPackOffers = Web,
        GoldPackOffers = Gold,
        MegaPackOffers = Mega,
        mega = Mega,
        Mp3PackOffers = Mp3,
        SubtitlesPackOffers = Subtitles,
        SuperSpeedPackOffers = SuperSpeed,
        RemoveBrandingPackOffers = RemoveBranding,
        SuperSaleOffer = SuperSale,
        FvdPackOffers = Premium
    }
}
