/*
 * Code-behind for a WPF user control with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    /// <summary>
    /// AccountGroupMaintainerLogsTabView
    /// </summary>
    public partial class AccountGroupMaintainerLogsTabView : UserControl
    {
        public AccountGroupMaintainerLogsTabView()
        {
            // Loads the paired XAML; without it the control would render as empty content.
            InitializeComponent();
        }
    }
}
