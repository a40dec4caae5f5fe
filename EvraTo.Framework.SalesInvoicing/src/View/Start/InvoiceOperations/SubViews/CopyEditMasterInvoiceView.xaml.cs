using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CopyEditMasterInvoiceView.xaml
    /// </summary>
    public partial class CopyEditMasterInvoiceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyEditMasterInvoiceView"/> class.
        /// </summary>
        public CopyEditMasterInvoiceView()
        {
            // InitializeComponent also wires the grid's Unloaded handler declared in the XAML.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Unloaded event for the grid component.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The routed event arguments</param>
        private void GridViewInvoiceLines_Unloaded(object sender, RoutedEventArgs e)
        {
            // The exact type match skips subclasses of VGridView and null senders.
            if (sender != null && typeof(VGridView) == sender.GetType())
            {
                VGridView gridView = sender as VGridView;
                // If the DataContext is not a BaseViewModel the cast yields null and the event
                // passes through untouched.
                BaseViewModel baseViewModel = gridView.DataContext as BaseViewModel;

                if (baseViewModel != null && !baseViewModel.IsClean)
                {
                    // The event is marked handled only while the view model has unsaved changes,
                    // so later handlers that ignore handled events skip it.
                    e.Handled = true;
                }
            }
        }
    }
}
