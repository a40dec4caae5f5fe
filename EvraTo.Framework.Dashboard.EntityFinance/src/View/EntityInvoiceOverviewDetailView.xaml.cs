/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.EntityFinance.View
{
    /// <summary>
    /// Interaction logic for EntityInvoiceOverviewDetailView.xaml
    /// </summary>
    public partial class EntityInvoiceOverviewDetailView : UserControl
    {
        public EntityInvoiceOverviewDetailView()
        {
            InitializeComponent();
        }
    }
}
