/*
 * Code-behind for a WPF order summary tab that loads its XAML layout and passes hyperlink
 * navigation requests on to a shared helper.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderSummaryTabView.xaml
    /// </summary>
    public partial class ViewOrderSummaryTabView : UserControl
    {
        public ViewOrderSummaryTabView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs eventArgs)
        {
            // The sender is cast directly, so this handler must be attached only to Hyperlink
            // elements.
            HyperlinkHelper.ProcessHyperlink((System.Windows.Documents.Hyperlink)sender);
        }
    }
}
