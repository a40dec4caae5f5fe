/*
 * WPF user control code-behind whose constructor just builds the visual tree declared in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    public partial class AddPeriodDescGroupMaintainerDialogView : UserControl
    {
        public AddPeriodDescGroupMaintainerDialogView()
        {
            InitializeComponent();
        }
    }
}
