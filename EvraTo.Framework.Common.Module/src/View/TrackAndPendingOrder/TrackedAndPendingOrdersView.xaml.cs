/*
 * Code-behind for the tracked and pending orders view, whose constructor only loads the control's
 * elements from its XAML markup.
 */
namespace EvraTo.Framework.Common.Module.View.TrackAndPendingOrder
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for TrackedAndPendingOrdersView.xaml
    /// </summary>
    public partial class TrackedAndPendingOrdersView : UserControl
    {
        #region TrackedAndPendingOrdersView

        public TrackedAndPendingOrdersView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
