/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to load the
 * control's XAML-defined layout.
 */
using System.Windows.Controls;
using EvraTo.Framework.SalesInvoicing.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    public partial class AddGroupDialogView : UserControl
    {
        public AddGroupDialogView()
        {
            InitializeComponent();
        }
    }
}
