/*
 * Code-behind for a WPF user control whose only logic is building its XAML-defined content when
 * the control is constructed.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs.ConditionBasedMonitoring
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConditionBasedMonitoringJobView.xaml
    /// </summary>
    public partial class ConditionBasedMonitoringJobView : UserControl
    {
        public ConditionBasedMonitoringJobView()
        {
            this.InitializeComponent();
        }
    }
}
