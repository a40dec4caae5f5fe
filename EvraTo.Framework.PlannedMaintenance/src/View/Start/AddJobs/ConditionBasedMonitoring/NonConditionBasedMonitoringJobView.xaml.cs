/*
 * Code-behind for a WPF user control that adds no behaviour of its own; its constructor only
 * builds the content declared in its XAML.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs.ConditionBasedMonitoring
{
    using Resource.Controls;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NonConditionBasedMonitoringJobView.xaml
    /// </summary>
    public partial class NonConditionBasedMonitoringJobView : UserControl
    {
        public NonConditionBasedMonitoringJobView()
        {
            this.InitializeComponent();
        }
    }
}
