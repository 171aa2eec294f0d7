/*
 * Carries the wizard session Guid through IWizardSessionId, set once and read-only afterwards.
 */
using System;

namespace Analytics.Events.FVC
{
    public class GiraffeWebPackPayPalClickEvent : IEvent, IWizardSessionId
    {
        public GiraffeWebPackPayPalClickEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
