/*
 * Exposes the Guid of the wizard session that an event belongs to.
 */
using System;

namespace Analytics
{
    public interface IWizardSessionId
    {
        Guid WizardSessionId { get; }
    }
}
