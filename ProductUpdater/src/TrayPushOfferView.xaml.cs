/*
 * A topmost window placed 10 units in from the bottom-right corner of the screen's work area,
 * using the width and height that its XAML sets through InitializeComponent.
 */
namespace ProductUpdater
{
    public partial class TrayPushOfferView
    {
        private readonly int _widthMargin = 10;
        private readonly int _heightMargin = 10;

        public TrayPushOfferView()
        {
            InitializeComponent();

            var workArea = System.Windows.SystemParameters.WorkArea;
            Left = workArea.Width - Width - _widthMargin + System.Windows.SystemParameters.WorkArea.Left;
            Top = workArea.Height - Height - _heightMargin + System.Windows.SystemParameters.WorkArea.Top;
            Topmost = true;
        }
    }
}
