/*
 * WPF user control whose code-behind only builds its element tree from XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    /// <summary>
    /// AccountGroupMaintainerStartView
    /// </summary>
    public partial class AccountGroupMaintainerStartView : UserControl
    {
        public AccountGroupMaintainerStartView()
        {
            // Creates and connects the markup's elements, so it runs first in the constructor.
            InitializeComponent();
        }
    }
}
