/*
 * Gold pack selling wizard contract: it handles offer, close and enter-key results, exposes its
 * state and raises Completed.
 */
namespace Monetization.Wizards.GoldPack
{
    using System;
    using Monetization.ResultHandlers;
    using Monetization.Packs;

    public interface IGoldPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;

        void Start();     

        GoldPackSellingState State { get; }
    }
}
