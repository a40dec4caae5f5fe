using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction Logic For <see cref="BillingInputMainView"/>.
    /// </summary>
    public partial class BillingInputMainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BillingInputMainView"/>
        /// </summary>
        public BillingInputMainView()
        {
            // Loads the ribbon, company list and detail area from the XAML, so the fields declared
            // there exist only after this call.
            this.InitializeComponent();
        }
    }
}
