/*
 * Code-behind for a WPF user control holding no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    /// <summary>
    /// AddCustGroupMaintainerDialogView
    /// </summary>
    public partial class AddCustGroupMaintainerDialogView : UserControl
    {
        public AddCustGroupMaintainerDialogView()
        {
            // Named elements declared in the XAML are assigned only once this call returns.
            InitializeComponent();
        }
    }
}
