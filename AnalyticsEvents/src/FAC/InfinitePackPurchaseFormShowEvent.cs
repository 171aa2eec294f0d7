/*
 * Carries the wizard session Guid through IWizardSessionId; the Guid is set in the constructor and
 * is read-only afterwards.
 */
using System;

namespace Analytics.Events.FAC
{
    public class InfinitePackPurchaseFormShowEvent : IEvent, IWizardSessionId
    {
        public InfinitePackPurchaseFormShowEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
