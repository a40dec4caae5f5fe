/*
 * Backs a WPF user control and adds no behavior beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityOverview
{
    public partial class EntityComparatorInvoiceDetailView : UserControl
    {
        public EntityComparatorInvoiceDetailView()
        {
            // Must run first, since without it none of the markup's elements are created.
            InitializeComponent();
        }
    }
}
