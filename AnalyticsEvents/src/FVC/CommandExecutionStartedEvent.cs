/*
 * Immutable event whose only field is a command name given to the constructor.
 */
namespace Analytics.Events.FVC
{
    public class CommandExecutionStartedEvent : IEvent
    {
        public string CommandName { get; }

        public CommandExecutionStartedEvent(string commandName)
        {
            CommandName = commandName;
        }
    }
}
