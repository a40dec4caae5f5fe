using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction Logic For <see cref="AddCustGenerateBillingDialogView"/>.
    /// </summary>
    public partial class AddCustGenerateBillingDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="AddCustGenerateBillingDialogView"/>
        /// </summary>
        public AddCustGenerateBillingDialogView()
        {
            // Creates the customer company grid and its Save and Cancel buttons from the XAML;
            // these named fields stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
