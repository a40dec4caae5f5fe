/*
 * Code-behind for a WPF approval view user control whose constructor loads the companion XAML
 * markup and adds nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for EnvironmentNotificationApproveView.xaml
    /// </summary>
    public partial class EnvironmentNotificationApproveView : UserControl
    {
        public EnvironmentNotificationApproveView()
        {
            InitializeComponent();
        }
    }
}
