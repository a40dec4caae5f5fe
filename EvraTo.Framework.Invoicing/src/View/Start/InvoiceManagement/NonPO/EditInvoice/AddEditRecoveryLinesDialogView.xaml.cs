using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Interaction logic for AddEditRecoveryLinesDialogView.xaml
    /// </summary>
    public partial class AddEditRecoveryLinesDialogView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditRecoveryLinesDialogView"/> class.
        /// </summary>
        public AddEditRecoveryLinesDialogView()
        {
            // Builds the toolbar, recovery line grid and buttons from the XAML, so no code may
            // reach GridViewRecoveryLineDetails before this call.
            InitializeComponent();
        }
        #endregion
    }
}
