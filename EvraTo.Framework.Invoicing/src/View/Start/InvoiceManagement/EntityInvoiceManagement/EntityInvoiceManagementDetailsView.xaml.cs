/*
 * Code-behind for a details view user control; it holds no logic beyond loading the XAML-defined
 * layout in its constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Interaction logic for EntityInvoiceManagementDetailsView.xaml
    /// </summary>
    public partial class EntityInvoiceManagementDetailsView : UserControl
    {
        public EntityInvoiceManagementDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
