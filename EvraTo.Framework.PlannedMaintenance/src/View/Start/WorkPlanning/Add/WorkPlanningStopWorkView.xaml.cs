/*
 * Code-behind for a WPF user control; construction just loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningStopWorkView.xaml
    /// </summary>
    public partial class WorkPlanningStopWorkView : UserControl
    {
        public WorkPlanningStopWorkView()
        {
            // Without this call, the markup's elements are never created.
            InitializeComponent();
        }
    }
}
