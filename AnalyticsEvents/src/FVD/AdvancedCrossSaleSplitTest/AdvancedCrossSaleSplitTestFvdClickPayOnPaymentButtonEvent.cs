/*
 * Immutable event holding pack name, pay system, payment type and split-test group, all fixed at
 * construction; the discount variant has the same fields except payment type.
 */
namespace Analytics.Events.FVD.AdvancedCrossSaleSplitTest
{
    public class AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent : IEvent
    {
        public AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent(string packName, string paySystem, string paymentType, SplitTesting.SplitTestGroup splitTestGroup)
        {
            PackName = packName;
            PaySystem = paySystem;
            PaymentType = paymentType;
            SplitTestGroup = splitTestGroup;
        }

        public string PackName { get; }

        public string PaySystem { get; }

        public string PaymentType { get; }

        public SplitTesting.SplitTestGroup SplitTestGroup { get; }
    }
}
