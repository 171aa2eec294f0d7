/*
 * Carries the price the user picked when clicking a pay button.
 */
using System;

namespace Monetization.ViewModels
{
	public class PayButtonClickedEventArgs : EventArgs
	{
		public PayButtonClickedEventArgs(double selectedPrice)
		{
			SelectedPrice = selectedPrice;
		}

		public double SelectedPrice { get; }
	}
}
