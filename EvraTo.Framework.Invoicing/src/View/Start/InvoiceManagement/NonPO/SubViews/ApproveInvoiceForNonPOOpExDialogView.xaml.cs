/*
 * WPF user control code-behind whose only job is loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    public partial class ApproveInvoiceForNonPODialogView : UserControl
    {
        public ApproveInvoiceForNonPODialogView()
        {
            // Builds the element tree from the XAML; without this call the control stays empty.
            this.InitializeComponent();
        }
    }
}
