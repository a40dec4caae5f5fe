/*
 * WPF user control that keeps no state; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    public partial class EntityARInvoiceAuditTabView : UserControl
    {
        public EntityARInvoiceAuditTabView()
        {
            this.InitializeComponent();
        }
    }
}
