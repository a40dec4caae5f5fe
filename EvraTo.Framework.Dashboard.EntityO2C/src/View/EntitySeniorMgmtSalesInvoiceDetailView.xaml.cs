/*
 * Code-behind for this detail view. Its constructor only builds the control tree declared in the
 * matching XAML file, where the layout and bindings live.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.EntityO2C.View
{
    /// <summary>
    /// Interaction logic for EntitySeniorMgmtSalesInvoiceDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtSalesInvoiceDetailView : UserControl
    {
        public EntitySeniorMgmtSalesInvoiceDetailView()
        {
            InitializeComponent();
        }
    }
}
