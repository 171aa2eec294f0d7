/*
 * Immutable event pairing a pack name and pay system with the split-test group; it lacks the
 * payment type that the non-discount click event carries.
 */
namespace Analytics.Events.FVD.AdvancedCrossSaleSplitTest
{
    public class AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent : IEvent
    {
        public AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent(string packName, string paySystem, SplitTesting.SplitTestGroup splitTestGroup)
        {
            PackName = packName;
            PaySystem = paySystem;
            SplitTestGroup = splitTestGroup;
        }

        public string PackName { get; }

        public string PaySystem { get; }

        public SplitTesting.SplitTestGroup SplitTestGroup { get; }
    }
}
