/*
 * A WPF user control whose content is defined wholly in XAML, with no extra code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningStartWorkView.xaml
    /// </summary>
    public partial class WorkPlanningStartWorkView : UserControl
    {
        #region Constructor

        public WorkPlanningStartWorkView()
        {
            // Loads the markup; skipping it leaves the control empty and its named parts null.
            InitializeComponent();
        }

        #endregion
    }
}
