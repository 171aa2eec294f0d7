/*
 * Immutable event pairing a pack name with a split-test group; it has the same fields as the
 * show-offer event and is told apart only by type.
 */
namespace Analytics.Events.FVD.AdvancedCrossSaleSplitTest
{
    public class AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent : IEvent
    {
        public string PackName { get; }

        public SplitTesting.SplitTestGroup SplitTestGroup { get; }

        public AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent(string packName, SplitTesting.SplitTestGroup splitTestGroup)
        {
            PackName = packName;
            SplitTestGroup = splitTestGroup;
        }
    }
}
