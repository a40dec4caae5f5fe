/*
 * Code-behind for a WPF user control that exposes a settable drop-down height and copies it onto a
 * named drop-down element in its markup each time that element is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DashBoard
{
    /// <summary>
    /// Interaction logic for PendingReviewsView.xaml
    /// </summary>
    public partial class PendingReviewsView : UserControl
	{
		public double DropDownHeight
		{
			get => (double)GetValue(DropDownHeightProperty);
			set => SetValue(DropDownHeightProperty, value);
		}
		/// <summary>
		/// Registered as a dependency property so XAML can set or bind it; it reads 100 when never
		/// set.
		/// </summary>
		public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register("DropDownHeight", typeof(double), typeof(PendingReviewsView), new PropertyMetadata(100d));
		public PendingReviewsView()
		{
			this.InitializeComponent();
		}

		private void PathDropDownPendingReviews_OnClick(object sender, RoutedEventArgs e)
		{
			// The value is copied on each click rather than bound, so a change to DropDownHeight
			// only takes effect on the next click.
			PathDropDownPendingReviews.DropDownHeight = DropDownHeight;
		}
	}
}
