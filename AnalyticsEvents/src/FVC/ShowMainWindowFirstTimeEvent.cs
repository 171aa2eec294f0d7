/*
 * Data-less marker event, told apart from others only by type.
 */
namespace Analytics.Events.FVC
{
    public class ShowMainWindowFirstTimeEvent : IEvent
    {
    }
}
