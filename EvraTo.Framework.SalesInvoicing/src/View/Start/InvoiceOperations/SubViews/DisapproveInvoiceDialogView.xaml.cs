namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for DisapproveInvoiceDialogView.xaml
    /// </summary>
    public partial class DisapproveInvoiceDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DisapproveInvoiceDialogView" /> class
        /// </summary>
        public DisapproveInvoiceDialogView()
        {
            // InitializeComponent loads the recipient combo box, the user lookup and the reason
            // text box. Any code that reads or wires these fields must come after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
