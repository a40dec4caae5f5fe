using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// A modal dialog for adding a schedule for invoice operation
    /// </summary>
    public partial class CreateInvoiceScheduleDialogView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises CreateInvoiceScheduleDialogView instance
        /// </summary>
        public CreateInvoiceScheduleDialogView()
        {
            // Builds the dialog's element tree from its XAML. Any code added to this constructor
            // that reads named elements must come after this call.
            InitializeComponent();
        }

        #endregion
    }
}
