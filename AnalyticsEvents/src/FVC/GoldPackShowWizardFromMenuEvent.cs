/*
 * Ties the event to a wizard session through IWizardSessionId; the Guid passed in is kept
 * unchanged.
 */
using System;

namespace Analytics.Events.FVC
{
    public class GoldPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
    {
        public GoldPackShowWizardFromMenuEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
