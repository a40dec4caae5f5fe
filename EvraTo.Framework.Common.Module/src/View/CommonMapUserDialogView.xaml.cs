/*
 * WPF control built purely from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CommonMapUserDialogView.xaml
    /// </summary>
    public partial class CommonMapUserDialogView : UserControl
    {
        public CommonMapUserDialogView()
        {
            // Any later constructor code that uses named elements has to follow this call.
            InitializeComponent();
        }
    }
}
