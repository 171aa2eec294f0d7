/*
 * Delayed event; NeedToSend starts false and stays writable after creation.
 */
namespace Analytics.Events.FVC
{
    public class MegaPackAdvertisingShow : IDelayedEvent
    {
        public bool NeedToSend { get; set; }
    }
}
