using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction Logic For <see cref="BillingInputStartItemView"/>.
    /// </summary>
    public partial class BillingInputStartItemView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BillingInputStartItemView"/>
        /// </summary>
        public BillingInputStartItemView()
        {
            // Builds the status control and company detail text blocks; reading any named field
            // before this call returns gives null.
            this.InitializeComponent();
        }
    }
}
