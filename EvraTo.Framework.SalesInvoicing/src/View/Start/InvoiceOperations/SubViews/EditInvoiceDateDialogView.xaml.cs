namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditInvoiceDateDialogView.xaml
    /// </summary>
    public partial class EditInvoiceDateDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditInvoiceDateDialogView" /> class
        /// </summary>
        public EditInvoiceDateDialogView()
        {
            // InitializeComponent creates DatePickerInvoiceDate and the dialog buttons. Reading
            // the picker before this call would find a null field.
            this.InitializeComponent();
        }

        #endregion
    }
}
