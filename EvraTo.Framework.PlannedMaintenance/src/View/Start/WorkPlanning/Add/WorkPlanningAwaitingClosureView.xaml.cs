/*
 * WPF user control with empty code-behind whose constructor builds the visual tree from the
 * matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningAwaitingClosureView.xaml
    /// </summary>
    public partial class WorkPlanningAwaitingClosureView : UserControl
    {
        #region Public Constructor
        public WorkPlanningAwaitingClosureView()
        {
            // Connects XAML-named fields to their elements; skip it and they stay null.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
