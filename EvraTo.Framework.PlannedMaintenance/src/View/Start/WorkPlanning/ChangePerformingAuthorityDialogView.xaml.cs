/*
 * WPF UserControl code-behind with no logic of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for ChangePerformingAuthorityDialogView.xaml
    /// </summary>
    public partial class ChangePerformingAuthorityDialogView : UserControl
    {
        public ChangePerformingAuthorityDialogView()
        {
            // Builds the visual tree declared in the paired XAML; without this call the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
