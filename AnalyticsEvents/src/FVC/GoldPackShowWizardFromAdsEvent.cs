/*
 * Ties the event to a wizard session through IWizardSessionId; the Guid passed in is kept
 * unchanged.
 */
using System;

namespace Analytics.Events.FVC
{
    public class GoldPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromAdsEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
