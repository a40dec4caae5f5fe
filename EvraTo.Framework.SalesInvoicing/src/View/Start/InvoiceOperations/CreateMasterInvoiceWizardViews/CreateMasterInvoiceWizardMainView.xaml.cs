/*
 * WPF user control whose content comes wholly from its paired XAML; the constructor only loads
 * that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for CreateMasterInvoiceWizardMainView.xaml
    /// </summary>
    public partial class CreateMasterInvoiceWizardMainView : UserControl
    {
        #region Constructor

        public CreateMasterInvoiceWizardMainView()
        {
            // Named XAML elements stay null until this call builds the element tree.
            InitializeComponent();
        }

        #endregion
    }
}
