/*
 * Code-behind for a WPF tab view user control; constructing it loads the XAML-declared layout and
 * does nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.ControlActivities
{
    /// <summary>
    /// Interaction logic for ControlActivitiesTabView.xaml
    /// </summary>
    public partial class ControlActivitiesTabView : UserControl
    {
        public ControlActivitiesTabView()
        {
            InitializeComponent();
        }
    }
}
