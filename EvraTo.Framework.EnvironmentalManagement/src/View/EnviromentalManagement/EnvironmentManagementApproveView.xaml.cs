/*
 * Code-behind for a WPF approval view user control; its constructor loads the companion XAML and
 * holds no other logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for EnvironmentManagementApproveView.xaml
    /// </summary>
    public partial class EnvironmentManagementApproveView : UserControl
    {
        public EnvironmentManagementApproveView()
        {
            InitializeComponent();
        }
    }
}
