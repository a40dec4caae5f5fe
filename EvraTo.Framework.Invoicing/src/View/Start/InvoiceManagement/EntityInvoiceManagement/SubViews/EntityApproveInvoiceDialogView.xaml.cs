/*
 * Code-behind for a dialog user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement.SubViews
{
    public partial class EntityApproveInvoiceDialogView : UserControl
    {
        public EntityApproveInvoiceDialogView()
        {
            InitializeComponent();
        }
    }
}
