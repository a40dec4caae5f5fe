/*
 * WPF user control code-behind that holds no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped
{

    public partial class AddEditStatementGroupDialogView : UserControl
    {
        public AddEditStatementGroupDialogView()
        {
            // Builds the element tree from the XAML; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
