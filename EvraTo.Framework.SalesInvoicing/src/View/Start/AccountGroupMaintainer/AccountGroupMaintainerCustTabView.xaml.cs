/*
 * Code-behind for a WPF user control; its only logic is loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    /// <summary>
    /// AccountGroupMaintainerCustTabView
    /// </summary>
    public partial class AccountGroupMaintainerCustTabView : UserControl
    {
        public AccountGroupMaintainerCustTabView()
        {
            // Named elements from the markup stay null until this call builds the element tree.
            InitializeComponent();
        }
    }
}
