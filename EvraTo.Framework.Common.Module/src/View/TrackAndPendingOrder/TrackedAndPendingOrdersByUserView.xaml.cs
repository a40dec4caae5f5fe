/*
 * Code-behind for the tracked and pending orders by user view; the constructor only builds the
 * control from its markup, and no events are handled here.
 */
namespace EvraTo.Framework.Common.Module.View.TrackAndPendingOrder
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for TrackedAndPendingOrdersByUserView.xaml
    /// </summary>
    public partial class TrackedAndPendingOrdersByUserView : UserControl
    {
        #region TrackedAndPendingOrdersByUserView

        public TrackedAndPendingOrdersByUserView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
