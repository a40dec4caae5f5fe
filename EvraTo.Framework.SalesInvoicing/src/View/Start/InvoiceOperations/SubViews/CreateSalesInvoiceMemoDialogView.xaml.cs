namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for CreateSalesInvoiceMemoDialogView.xaml
    /// </summary>
    public partial class CreateSalesInvoiceMemoDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSalesInvoiceMemoDialogView" /> class
        /// </summary>
        public CreateSalesInvoiceMemoDialogView()
        {
            // InitializeComponent builds the memo form, including the category combo box, the
            // title and message boxes and the CC box. These fields stay null until this call has
            // run.
            this.InitializeComponent();
        }

        #endregion
    }
}
