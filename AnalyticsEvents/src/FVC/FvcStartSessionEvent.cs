/*
 * Copies each key/value pair of the given dictionary into a SettedVariant list once, at
 * construction, and stores the creation time it is given.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Events.FVC
{
    public class FvcStartSessionEvent : IEvent, IEventWithCreationDateTime
    {
        private readonly List<Common.RollExperimentEvent.SettedVariant> _settedVariants = new List<Common.RollExperimentEvent.SettedVariant>();

        /// <summary>
        /// The dictionary must not be null; because the pairs are copied, later changes to it do
        /// not reach the event.
        /// </summary>
        public FvcStartSessionEvent(Dictionary<string, string> settedVariants, DateTime creationDateTime)
        {
            foreach (var pair in settedVariants)
            {
                _settedVariants.Add(new Common.RollExperimentEvent.SettedVariant(pair.Key, pair.Value));
            }
            CreationDateTime = creationDateTime;
        }

        /// <summary>
        /// Each read returns a new anonymous object that exposes the same list under
        /// SettedVariants.
        /// </summary>
        public object Parameters
        {
            get
            {
                return new
                {
                    SettedVariants = _settedVariants
                };

            }
        }

        public DateTime CreationDateTime { get; }
    }
}
