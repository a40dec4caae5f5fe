/*
 * Code-behind for the main view user control of this area; the constructor's only work is loading
 * its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Interaction logic for EntityInvoiceManagementMainView.xaml
    /// </summary>
    public partial class EntityInvoiceManagementMainView : UserControl
    {
        public EntityInvoiceManagementMainView()
        {
            this.InitializeComponent();
        }
    }
}
