/*
 * A WPF user control that only loads its XAML layout and defines no behavior in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningCompleteWorkView.xaml
    /// </summary>
    public partial class WorkPlanningCompleteWorkView : UserControl
    {
        #region Constructor

        public WorkPlanningCompleteWorkView()
        {
            // Creates the visual content from the markup before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
