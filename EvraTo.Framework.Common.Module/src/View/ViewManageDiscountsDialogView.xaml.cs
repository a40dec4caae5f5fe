/*
 * Code-behind that just runs InitializeComponent, leaving all content, layout and bindings to the
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ViewManageDiscountsDialogView.xaml
    /// </summary>
    public partial class ViewManageDiscountsDialogView : UserControl
    {
        public ViewManageDiscountsDialogView()
        {
            InitializeComponent();
        }
    }
}
