/*
 * Code-behind for a WPF user control that loads its XAML content and watches a grid's Unloaded
 * event. If the grid's data context is a BaseViewModel whose IsClean flag is false, the event is
 * marked handled.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated
{
    /// <summary>
    /// Interaction logic for InvOperationsConsolidatedStartItemView.xaml
    /// </summary>
    public partial class InvOperationsConsolidatedStartItemView : UserControl
    {
        public InvOperationsConsolidatedStartItemView()
        {
            InitializeComponent();
        }

        private void GridViewSalesInvoiceList_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The comparison uses the exact type, so a subclass of VGridView does not match. A
            // null sender also falls through with no effect.
            if (sender != null && sender.GetType() == typeof(EvraTo.Framework.Resource.Controls.VGridView))
            {
                EvraTo.Framework.Resource.Controls.VGridView gridId = sender as EvraTo.Framework.Resource.Controls.VGridView;
                if (gridId != null)
                {
                    EvraTo.Framework.Common.ViewModel.BaseViewModel viewModel = gridId.DataContext as EvraTo.Framework.Common.ViewModel.BaseViewModel;
                    if (viewModel != null && !viewModel.IsClean)
                    {
                        // Marking the event handled keeps later handlers that skip handled events
                        // from running. A clean or missing view model leaves the event untouched.
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
