/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityUnmatchedInvTabView : UserControl
    {
        public EntityUnmatchedInvTabView()
        {
            InitializeComponent();
        }
    }
}
