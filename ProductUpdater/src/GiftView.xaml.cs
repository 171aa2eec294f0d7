/*
 * A topmost popup window placed in the bottom-right corner of the screen's work area. When its
 * DataContext becomes a GiftViewModel, it subscribes to that model's GiftViewClosed event and
 * closes itself when the event fires. A left click inside the popup runs the model's
 * StartFvcCommand.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ProductUpdater.ViewModels;

namespace ProductUpdater
{
    public partial class GiftView
    {
        /// <summary>
        /// Gap between the window and the right and bottom edges of the work area. For example, a
        /// work area 1920 wide starting at 0 and a window 300 wide give Left = 1610.
        /// </summary>
        private int _widthMargin = 10;
        private int _heightMargin = 10;

        public GiftView()
        {
            InitializeComponent();

			// Subscribing in the constructor matters because App sets DataContext in an object
			// initializer, which runs after the constructor. Without it, the change would be
			// missed.
			DataContextChanged += GiftView_DataContextChanged;

			var workArea = SystemParameters.WorkArea;
            // Width and Height come from the XAML loaded by InitializeComponent, so this
            // positioning must follow it. Adding WorkArea.Left moves the window onto work areas
            // that do not start at 0.
            Left = workArea.Width - Width - _widthMargin + SystemParameters.WorkArea.Left;
            Top = workArea.Height - Height - _heightMargin + SystemParameters.WorkArea.Top;
            Topmost = true;
        }

		private void GiftView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (DataContext is GiftViewModel giftViewModel)
			{
				giftViewModel.GiftViewClosed += CloseView;
			}
		}

		private void CloseView(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Does nothing when the DataContext is not a GiftViewModel.
		/// </summary>
		private void LeftMouseButtonClickedInsidePopup(object sender, MouseButtonEventArgs e)
		{
			(DataContext as GiftViewModel)?.StartFvcCommand.Execute(null);
		}
	}
}
