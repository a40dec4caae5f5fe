/*
 * A WPF user control whose appearance and behavior are all declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningOfficeApprovalView.xaml
    /// </summary>
    public partial class WorkPlanningOfficeApprovalView : UserControl
    {
        #region Constructor

        public WorkPlanningOfficeApprovalView()
        {
            // Instantiates the markup's elements; without it the control shows nothing.
            InitializeComponent();
        }

        #endregion
    }
}
