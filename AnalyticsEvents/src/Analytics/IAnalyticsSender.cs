namespace Analytics
{
    public interface IAnalyticsSender
    {
        /// <returns>false when the sender does not know the event.</returns>
        bool Send(IEvent @event);
    }
}
