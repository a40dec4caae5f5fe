using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan
{
    /// <summary>
    /// Interaction logic for MonitoringPlanSummaryTabView.xaml
    /// </summary>
    public partial class MonitoringPlanSummaryTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitoringPlanSummaryTabView"/> class.
        /// </summary>
        public MonitoringPlanSummaryTabView()
        {
            // Loads the markup and assigns the named fields such as TextBlockShipName. Those
            // fields stay null until this call returns, and the markup gives them no text or
            // bindings.
            InitializeComponent();
        }

        #endregion
    }
}
