/*
 * Ties the event to a wizard session through IWizardSessionId; the Guid passed to the constructor
 * is kept unchanged.
 */
using System;

namespace Analytics.Events.FVC
{
    public class SubtitlesPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
    {
        public SubtitlesPackShowWizardFromAdsEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
