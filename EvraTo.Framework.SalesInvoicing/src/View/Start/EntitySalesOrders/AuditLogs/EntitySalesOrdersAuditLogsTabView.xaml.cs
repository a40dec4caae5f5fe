/*
 * WPF user control whose code-behind only loads its XAML markup, so its layout and bindings are
 * defined there.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.AuditLogs
{
    /// <summary>
    /// Interaction logic for EntitySalesOrdersAuditLogsTabView.xaml
    /// </summary>
    public partial class EntitySalesOrdersAuditLogsTabView : UserControl
    {
        public EntitySalesOrdersAuditLogsTabView()
        {
            // Builds the element tree declared in the XAML; it must run before any named element
            // is used.
            InitializeComponent();
        }
    }
}
