/*
 * Code-behind for a user control whose DropDownHeight dependency property (default 100.0) is
 * copied onto the PathDropDownPendingReviews element each time the click handler below runs.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.PendingReviews
{
    /// <summary>
    /// Interaction logic for DefectPendingReviewsView.xaml
    /// </summary>
    public partial class DefectPendingReviewsView : UserControl
    {
        public static readonly System.Windows.DependencyProperty DropDownHeightProperty =
    System.Windows.DependencyProperty.Register(
        "DropDownHeight",
        typeof(double),
        typeof(DefectPendingReviewsView), new System.Windows.PropertyMetadata(100.0));

        public double DropDownHeight
        {
            get { return (double)GetValue(DropDownHeightProperty); }
            set { SetValue(DropDownHeightProperty, value); }
        }

        public DefectPendingReviewsView()
        {
            InitializeComponent();
        }

        private void PathDropDownPendingReviews_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The value is copied on every click, so a new DropDownHeight set on this control
            // takes effect at the next click, not at once.
            this.PathDropDownPendingReviews.DropDownHeight = DropDownHeight;
        }
    }
}
