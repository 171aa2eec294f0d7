namespace Monetization.Payments
{
    public enum Products
    {
        Unknown,

        InfinitePackUnlimited,
        InfinitePackOneYear,

        MegaPackUnlimited,
        MegaPackOneYear,

        WebPackUnlimited,
        WebPackOneYear,
        WebPackSale,

        GoldPackUnlimited,
        GoldPackOneYear,
        GoldPackSale,

        RemoveBrandingPackUnlimited,
        RemoveBrandingPackOneYear,
        RemoveBrandingPackSale,

        SubtitlesPackUnlimited,
        SubtitlesPackOneYear,
        SubtitlesPackSale,

        SuperSpeedPackUnlimited,
        SuperSpeedPackOneYear,
        SuperSpeedPackSale,

        Mp3PackUnlimited,
        Mp3PackOneYear,
        Mp3PackSale,

        FvcKingLevel,
        SuperSalePack,
        FvcExitOffer,

        GoldPackOneMonthSubscription,
        GoldPackSixMonthsSubscription,
        GoldPackOneMonthPreselected,
        GoldPackSixMonthsPreselected,

        SuperSpeedPackOneMonthSubscription,
        SuperSpeedPackSixMonthsSubscription,
        SuperSpeedPackOneMonthPreselected,
        SuperSpeedPackSixMonthsPreselected,

        WebPackOneMonthSubscription,
        WebPackSixMonthsSubscription,
        WebPackOneMonthPreselected,
        WebPackSixMonthsPreselected,

        MegaPackOneMonthSubscription,
        MegaPackSixMonthsSubscription,
        MegaPackOneMonthPreselected,
        MegaPackSixMonthsPreselected,

        Mp3PackOneMonthSubscription,
        Mp3PackSixMonthsSubscription,
        Mp3PackOneMonthPreselected,
        Mp3PackSixMonthsPreselected,

        RemoveBrandingPackOneMonthSubscription,
        RemoveBrandingPackSixMonthsSubscription,
        RemoveBrandingPackOneMonthPreselected,
        RemoveBrandingPackSixMonthsPreselected,

        SubtitlesPackOneMonthSubscription,
        SubtitlesPackSixMonthsSubscription,
        SubtitlesPackOneMonthPreselected,
        SubtitlesPackSixMonthsPreselected,

        RemoveBrandingPackNewDesignOneMonthSubscription,
        RemoveBrandingPackNewDesignSixMonthsSubscription,
        RemoveBrandingPackNewDesignUnlimited,
        RemoveBrandingPackOneWeekSubscriptionPromotion,
        RemoveBrandingPackOneMonthSubscriptionPromotion,
        RemoveBrandingPackOneMonthSecondPositionSubscriptionPromotion,
        RemoveBrandingPackSixMonthsSubscriptionPromotion,

        SubtitlesPackOneWeekSubscriptionPromotion,
        SubtitlesPackOneMonthSubscriptionPromotion,
        SubtitlesPackOneMonthSecondPositionSubscriptionPromotion,
        SubtitlesPackSixMonthsSubscriptionPromotion,

        WebPackOneWeekSubscriptionPromotion,
        WebPackOneMonthSubscriptionPromotion,
        WebPackOneMonthSecondPositionSubscriptionPromotion,
        WebPackSixMonthsSubscriptionPromotion,

        SuperSpeedPackOneWeekSubscriptionPromotion,
        SuperSpeedPackOneMonthSubscriptionPromotion,
        SuperSpeedPackOneMonthSecondPositionSubscriptionPromotion,
        SuperSpeedPackSixMonthsSubscriptionPromotion,

        Mp3PackOneWeekSubscriptionPromotion,
        Mp3PackOneMonthSubscriptionPromotion,
        Mp3PackOneMonthSecondPositionSubscriptionPromotion,
        Mp3PackSixMonthsSubscriptionPromotion,

        GoldPackOneWeekSubscriptionPromotion,
        GoldPackOneMonthSubscriptionPromotion,
        GoldPackOneMonthSecondPositionSubscriptionPromotion,
        GoldPackSixMonthsSubscriptionPromotion,

        MegaPackOneMonthSubscriptionPomotion,
        MegaPackSixMonthsSubscriptionPomotion,

        PremiumUnlimited,
        PremiumOneYear,
        PremiumSale,
        ConversionPremiumUnlimited,
        ConversionPremiumOneYear,
        ConversionPremiumSale,

        FvdRemoveBrandingPackUnlimited,
        FvdRemoveBrandingPackOneYear,
        FvdRemoveBrandingPackSale,
        FvdKingLevel,

        FvdRemoveBrandingSubscriptionMonth,

        FvdPremiumPackSubscriptionMonth,
        FvdPremiumPackSubscriptionMonthSecondVer,
        FvdPremiumPackSubscriptionSixMonthSecondVer
    }
}
