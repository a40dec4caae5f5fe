/*
 * WPF user control code-behind with no logic; its visual tree is declared in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for ChangeRegimeDialogView.xaml
    /// </summary>
    public partial class ChangeRegimeDialogView : UserControl
    {
        public ChangeRegimeDialogView()
        {
            InitializeComponent();
        }
    }
}
