/*
 * A WPF user control whose content is declared entirely in its XAML markup rather than in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Interaction logic for EntitySalesQuoteApproveWizardDialogView.xaml
    /// </summary>
    public partial class EntitySalesQuoteApproveWizardDialogView : UserControl
    {
        public EntitySalesQuoteApproveWizardDialogView()
        {
            // Builds the markup's element tree, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
