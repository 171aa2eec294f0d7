/*
 * A topmost window placed in the bottom-right corner of the screen's work area. It also sets an
 * attached IsMouseOver flag on itself while the pointer is over it.
 */
using System.Windows;
using System.Windows.Input;

namespace ProductUpdater
{
	public partial class ProductUpdateView
	{
		/// <summary>
		/// This is an attached property registered with Window as owner and a default of false. It
		/// is separate from UIElement.IsMouseOver, and the mouse handlers below set it.
		/// </summary>
		public static readonly DependencyProperty IsMouseOverProperty = DependencyProperty.RegisterAttached("IsMouseOver", typeof(bool), typeof(Window), new PropertyMetadata(defaultValue: false));

		public static void SetIsMouseOver(UIElement element, bool value)
		{
			element.SetValue(IsMouseOverProperty, value);
		}

		public static bool GetIsMouseOver(UIElement element)
		{
			return (bool)element.GetValue(IsMouseOverProperty);
		}

		private int _widthMargin = 10;
		private int _heightMargin = 10;

		public ProductUpdateView()
		{
			InitializeComponent();

			var workArea = SystemParameters.WorkArea;
			// Width and Height come from the XAML loaded by InitializeComponent. With the 10-unit
			// margins, the window sits 10 units in from the work area's right and bottom edges.
			Left = workArea.Width - Width - _widthMargin + SystemParameters.WorkArea.Left;
			Top = workArea.Height - Height - _heightMargin + SystemParameters.WorkArea.Top;
			Topmost = true;
		}

		/// <summary>
		/// Setting the flag true on enter and false on leave keeps it matching the pointer for
		/// anything that reads it.
		/// </summary>
		private void MainWindow_OnMouseEnter(object sender, MouseEventArgs e)
		{
			SetIsMouseOver(this, true);
		}

		private void MainWindow_OnMouseLeave(object sender, MouseEventArgs e)
		{
			SetIsMouseOver(this, false);
		}
	}
}
