/*
 * Code-behind for a tab view user control; constructing it loads the XAML-defined layout, and
 * there is no other logic here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Interaction logic for EntityComparatorTabView.xaml
    /// </summary>
    public partial class EntityComparatorTabView : UserControl
    {
        public EntityComparatorTabView()
        {
            this.InitializeComponent();
        }
    }
}
