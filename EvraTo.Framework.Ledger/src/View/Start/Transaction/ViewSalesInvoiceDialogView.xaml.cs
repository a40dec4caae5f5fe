#region

using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.Ledger.View.Start.Transaction
{
    /// <summary>
    /// Interaction logic for ViewSalesInvoiceDialogView.xaml
    /// </summary>
    public partial class ViewSalesInvoiceDialogView : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// MAIN CONSTRUCTOR
        /// </summary>
        public ViewSalesInvoiceDialogView()
        {
            // Loads the companion XAML and assigns named fields such as
            // GridViewViewSalesInvoiceList; code that uses them must run after this call.
            InitializeComponent();
        }
    }
}
