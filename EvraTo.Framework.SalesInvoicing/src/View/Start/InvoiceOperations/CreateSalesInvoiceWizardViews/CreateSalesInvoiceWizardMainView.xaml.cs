/*
 * Code-behind for a WPF user control whose layout lives in its XAML; it adds no behaviour beyond
 * loading that markup.
 */
#region << Using >>
using System.Windows.Controls;
using EvraTo.Framework.Resource;
#endregion
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews
{
    /// <summary>
    /// View for CreateSalesInvoiceWizardMain entity
    /// </summary>
    public partial class CreateSalesInvoiceWizardMainView : UserControl
    {
        public CreateSalesInvoiceWizardMainView()
        {
            // Builds the elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
