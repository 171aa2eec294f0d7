using System;
using System.Collections.Generic;

namespace Analytics.Events.FVC
{
    public class FvcStartSessionEvent : IEvent, IEventWithCreationDateTime
    {
        private readonly List<Common.RollExperimentEvent.SettedVariant> _list = new List<Common.RollExperimentEvent.SettedVariant>();

        public FvcStartSessionEvent(Dictionary<string, string> settedVariants, DateTime creationDateTime)
        {
            _list.Clear();
            foreach (var pair in settedVariants)
            {
                _list.Add(new Common.RollExperimentEvent.SettedVariant(pair.Key, pair.Value));
            }
            CreationDateTime = creationDateTime;
        }

        public object Parameters
        {
            get
            {
                return new
                {
                    SettedVariants = _list
                };

            }
        }

        public DateTime CreationDateTime { get; }
    }
}
