/*
 * WPF user control with an empty code-behind; its visual tree is defined in the companion XAML and
 * created at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
    /// <summary>
    /// Interaction logic for PortAlertGuidelinesDialogView.xaml
    /// </summary>
    public partial class PortAlertGuidelinesDialogView : UserControl
    {
        public PortAlertGuidelinesDialogView()
        {
            InitializeComponent();
        }
    }
}
