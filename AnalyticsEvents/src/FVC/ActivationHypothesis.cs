/*
 * Groups three field-less event classes under one outer class, which only serves as their
 * namespace.
 */
namespace Analytics.Events.FVC
{
    public class ActivationHypothesis
    {
        public class ShowWindow : IEvent
        {
        }

        public class CloseButtonClicked : IEvent
        {
        }

        public class GetStartedButtonClicked : IEvent
        {
        }
    }
}
