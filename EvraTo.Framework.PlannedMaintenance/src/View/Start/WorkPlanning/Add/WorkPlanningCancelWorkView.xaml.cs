/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningCancelWorkView.xaml
    /// </summary>
    public partial class WorkPlanningCancelWorkView : UserControl
    {
        public WorkPlanningCancelWorkView()
        {
            // Must run first so the named XAML elements exist.
            InitializeComponent();
        }
    }
}
