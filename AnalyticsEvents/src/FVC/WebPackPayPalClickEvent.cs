/*
 * Carries the wizard session Guid through IWizardSessionId, set once and read-only afterwards.
 */
using System;

namespace Analytics.Events.FVC
{
    public class WebPackPayPalClickEvent : IEvent, IWizardSessionId
    {
        public WebPackPayPalClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
