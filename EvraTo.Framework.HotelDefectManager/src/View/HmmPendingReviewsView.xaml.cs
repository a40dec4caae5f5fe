using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View
{
    /// <summary>
    /// Interaction logic for HmmPendingReviewsView.xaml
    /// </summary>
    public partial class HmmPendingReviewsView : UserControl
    {
        /// <summary>
        /// Gets or sets the height of the drop down to be shown on results.
        /// </summary>
        public double DropDownHeight
        {
            // Reads the value through the dependency property. Bindings and styles therefore take
            // effect, and the getter never holds a separate field.
            get => (double)this.GetValue(DropDownHeightProperty);
            set => this.SetValue(DropDownHeightProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HmmPendingReviewsView" /> class.
        /// </summary>
        public HmmPendingReviewsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the click of the pending reviews drop down button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">
        /// The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.
        /// </param>
        private void PathDropDownPendingReviews_OnClick(object sender, RoutedEventArgs e)
        {
            // The height is copied to the drop-down at click time, not bound. A change to
            // DropDownHeight only shows up on the next click.
            this.PathDropDownPendingReviews.DropDownHeight = this.DropDownHeight;
        }

        /// <summary>
        /// The default height is 100.0 when nothing sets DropDownHeight.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register(
            nameof(DropDownHeight), typeof(double), typeof(HmmPendingReviewsView), new PropertyMetadata(100.0));
    }
}
