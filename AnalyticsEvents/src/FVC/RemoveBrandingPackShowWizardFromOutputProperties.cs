/*
 * Carries the wizard session Guid through IWizardSessionId; the Guid is set in the constructor and
 * is never changed afterwards.
 */
using System;

namespace Analytics.Events.FVC
{
    public class RemoveBrandingPackShowWizardFromOutputProperties : IEvent, IWizardSessionId
    {
        public RemoveBrandingPackShowWizardFromOutputProperties(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
