using Unity;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RiskAssessmentTabView.xaml
    /// </summary>
    public partial class RiskAssessmentTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentTabView"/> class.
        /// </summary>
        public RiskAssessmentTabView()
        {
            // InitializeComponent creates ContentPresenterHazardDetails from the XAML. The view
            // has no other setup, so anything it shows comes through that presenter's content.
            this.InitializeComponent();
        }
    }
}
