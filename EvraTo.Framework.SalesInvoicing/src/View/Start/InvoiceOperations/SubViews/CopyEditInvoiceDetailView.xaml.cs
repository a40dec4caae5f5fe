using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CopyEditInvoiceDetailView.xaml
    /// </summary>
    public partial class CopyEditInvoiceDetailView : UserControl
    {
        #region Unit Method for validation

        /// <summary>
        /// Marks the unload of the invoice lines grid as handled while its view model has unsaved changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewInvoiceLines_Unloaded(object sender, RoutedEventArgs e)
        {
            // The exact type test means a subclass of VGridView is ignored, so only the grid
            // declared in the XAML takes this path.
            if (sender != null && typeof(VGridView) == sender.GetType())
            {
                VGridView myGridView = sender as VGridView;
                if (myGridView != null)
                {
                    // A DataContext that is not a BaseViewModel, or is null, leaves the event
                    // unhandled.
                    BaseViewModel baseViewModel = myGridView.DataContext as BaseViewModel;  
                    if (baseViewModel != null && !baseViewModel.IsClean)
                    {
                        // Handled stops the routed Unloaded event from reaching other handlers
                        // along its route; it does not keep the grid loaded.
                        e.Handled = true;                        
                    }                          
                }
            }
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before the named controls exist and before the grid's
        /// Unloaded handler is attached.
        /// </summary>
        public CopyEditInvoiceDetailView()
        {
            InitializeComponent();
        }
    }
}
