/*
 * Code-behind for a user control that builds its layout from XAML and, when a VGridView unloads
 * while bound to a BaseViewModel whose IsClean is false, marks that Unloaded event as handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations
{
    /// <summary>
    /// Interaction logic for InvoiceOperationsStartItemView.xaml
    /// </summary>
    public partial class InvoiceOperationsStartItemView : UserControl
    {
        public InvoiceOperationsStartItemView()
        {
            InitializeComponent();
        }

        private void GridViewSalesInvoiceList_Unloaded(object sender, RoutedEventArgs e)
        {
            // The exact type comparison skips subclasses of VGridView, so their unloads pass
            // through untouched.
            if (sender != null && sender.GetType() == typeof(VGridView))
            {
                VGridView GridViewSalesInvoiceList = sender as VGridView;
                if (GridViewSalesInvoiceList != null)
                {
                    var baseViewModel = GridViewSalesInvoiceList.DataContext as BaseViewModel;
                    if (baseViewModel != null && !baseViewModel.IsClean)
                    {
                        // A handled routed event is not passed to later handlers on its route
                        // unless they registered to receive handled events too.
                        e.Handled = true;
                    }
                }

            }
        }
    }
}
