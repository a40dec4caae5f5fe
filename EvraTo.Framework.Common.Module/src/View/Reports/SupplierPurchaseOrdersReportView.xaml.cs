/*
 * WPF user control code-behind that contributes nothing beyond loading the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for SupplierPurchaseOrdersReportView.xaml
    /// </summary>
    public partial class SupplierPurchaseOrdersReportView : UserControl
    {
        public SupplierPurchaseOrdersReportView()
        {
            // This loads the markup and builds the elements; omitting it leaves an empty control
            // on screen.
            this.InitializeComponent();
        }
    }
}
