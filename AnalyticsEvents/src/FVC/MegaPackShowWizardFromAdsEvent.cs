/*
 * Ties the event to a wizard session through IWizardSessionId; the Guid passed in is kept
 * unchanged.
 */
using System;

namespace Analytics.Events.FVC
{
    public class MegaPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
    {
        public MegaPackShowWizardFromAdsEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
