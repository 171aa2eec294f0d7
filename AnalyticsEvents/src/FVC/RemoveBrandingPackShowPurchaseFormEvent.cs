/*
 * Carries the wizard session Guid through IWizardSessionId; the Guid is set in the constructor and
 * is read-only afterwards.
 */
using System;

namespace Analytics.Events.FVC
{
    public class RemoveBrandingPackShowPurchaseFormEvent : IEvent, IWizardSessionId
    {
        public RemoveBrandingPackShowPurchaseFormEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
