/*
 * WPF user control code-behind that holds no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped
{

    public partial class CustomerStatementReportDialogView : UserControl
    {
        public CustomerStatementReportDialogView()
        {
            // Must run before any code touches named XAML elements, which are null until then.
            this.InitializeComponent();
        }
    }
}
