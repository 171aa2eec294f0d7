/*
 * Carries the wizard session Guid through IWizardSessionId, set once and read-only afterwards.
 */
using System;

namespace Analytics.Events.FVC
{
    public class MegaPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
    {
        public MegaPackShowWizardFromMenuEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
