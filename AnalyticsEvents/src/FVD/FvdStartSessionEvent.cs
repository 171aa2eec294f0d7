using System.Collections.Generic;

namespace Analytics.Events.FVD
{
    public class FvdStartSessionEvent : IEvent
    {
        private readonly List<Common.RollExperimentEvent.SettedVariant> _list = new List<Common.RollExperimentEvent.SettedVariant>();

        public FvdStartSessionEvent(Dictionary<string, string> settedVariants)
        {
            _list.Clear();
            foreach (var pair in settedVariants)
            {
                _list.Add(new Common.RollExperimentEvent.SettedVariant(pair.Key, pair.Value));
            }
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

    }
}
