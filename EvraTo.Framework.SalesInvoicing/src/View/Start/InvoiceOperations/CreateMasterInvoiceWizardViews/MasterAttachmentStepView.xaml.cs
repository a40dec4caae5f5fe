/*
 * WPF user control declared in its paired XAML; the code-behind adds nothing beyond loading it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for MasterAttachmentStepView.xaml
    /// </summary>
    public partial class MasterAttachmentStepView : UserControl
    {
        #region Constructor
        public MasterAttachmentStepView()
        {
            // Any later constructor code that touches named elements must come after this call.
            InitializeComponent();
        }
        #endregion
    }
}
