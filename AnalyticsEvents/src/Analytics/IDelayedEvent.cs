namespace Analytics
{
    /// <summary>
    /// Held by a sender until the application shuts down, then sent if it still needs to be.
    /// </summary>
    public interface IDelayedEvent : IEvent
    {
        bool NeedToSend { get; }
    }
}
