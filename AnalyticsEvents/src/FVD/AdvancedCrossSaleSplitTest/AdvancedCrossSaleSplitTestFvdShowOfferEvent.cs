/*
 * Immutable event holding a pack name and the split-test group it was shown under, both set once
 * at construction.
 */
namespace Analytics.Events.FVD.AdvancedCrossSaleSplitTest
{
    public class AdvancedCrossSaleSplitTestFvdShowOfferEvent : IEvent
    {
        public string PackName { get; }

        public SplitTesting.SplitTestGroup SplitTestGroup { get; }

        public AdvancedCrossSaleSplitTestFvdShowOfferEvent(string packName, SplitTesting.SplitTestGroup splitTestGroup)
        {
            PackName = packName;
            SplitTestGroup = splitTestGroup;
        }
    }
}
