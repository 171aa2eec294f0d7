/*
 * Premium pack selling wizard contract: it handles offer, close, enter-key, barrier and gift
 * results, exposes its state and raises Completed.
 */
namespace Monetization.Wizards.Downloader
{
    using System;
    using Monetization.Packs.Downloader;
    using Monetization.ResultHandlers;

    public interface IPremiumPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IBarrierHandler, IGiftHandler
    {
        event Action Completed;

        void Start();        

        void StartWithBarrier();

        PremiumPackSellingState State { get; }
    }
}
