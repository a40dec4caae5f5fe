/*
 * WPF user control whose constructor just builds the visual tree from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    /// <summary>
    /// AccountGroupMaintainerItemView
    /// </summary>
    public partial class AccountGroupMaintainerItemView : UserControl
    {
        public AccountGroupMaintainerItemView()
        {
            // Any constructor code touching named elements must come after this call, not before.
            InitializeComponent();
        }
    }
}
