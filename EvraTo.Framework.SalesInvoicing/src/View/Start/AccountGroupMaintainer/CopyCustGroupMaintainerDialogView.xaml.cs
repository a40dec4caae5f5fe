/*
 * WPF user control code-behind; construction only runs InitializeComponent so the XAML markup
 * becomes the control's content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    public partial class CopyCustGroupMaintainerDialogView : UserControl
    {
        public CopyCustGroupMaintainerDialogView()
        {
            InitializeComponent();
        }
    }
}
