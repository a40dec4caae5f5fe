#region << Using >>
using System.Windows.Controls;
using EvraTo.Framework.Resource;
#endregion
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews
{
    /// <summary>
    /// View for Attachments step in the SalesInvoice Creation wizard
    /// </summary>
    public partial class AttachmentsStepView : UserControl
    {                        
        public AttachmentsStepView()
        {
            // Builds the toolbar buttons, the document grid and its context menu from the XAML.
            // These named elements can only be used after this call.
            this.InitializeComponent();
        }
    }
}
