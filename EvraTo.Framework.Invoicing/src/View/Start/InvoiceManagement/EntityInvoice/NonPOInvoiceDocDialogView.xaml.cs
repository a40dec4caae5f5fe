/*
 * Code-behind for a dialog view user control; its only logic is loading the XAML-defined layout
 * when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Interaction logic for NonPOInvoiceDocDialogView.xaml
    /// </summary>
    public partial class NonPOInvoiceDocDialogView : UserControl
    {
        public NonPOInvoiceDocDialogView()
        {
            this.InitializeComponent();
        }
    }
}
