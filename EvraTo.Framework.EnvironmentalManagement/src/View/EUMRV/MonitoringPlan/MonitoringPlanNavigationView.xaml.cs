namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MonitoringPlanNavigationView.xaml
    /// </summary>
    public partial class MonitoringPlanNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MonitoringPlanNavigationView"/> class.
        /// </summary>
        public MonitoringPlanNavigationView()
        {
            // Loads the markup for this navigation view; bindings and named elements exist only
            // once this call has built the tree, so keep it first.
            this.InitializeComponent();
        }
    }
}
