/*
 * Code-behind of the unsubscribe offer view; its constructor only loads the XAML markup.
 */
namespace ProductUpdater.Views
{
    public partial class UnsubscribeOfferView : IView
    {
        public UnsubscribeOfferView()
        {
            InitializeComponent();
        }
    }
}
