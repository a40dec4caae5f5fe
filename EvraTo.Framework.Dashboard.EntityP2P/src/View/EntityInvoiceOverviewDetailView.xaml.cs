/*
 * Code-behind for the invoice overview detail control, which only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.EntityP2P.View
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
