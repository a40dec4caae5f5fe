/*
 * Code-behind for a WPF user control; it adds no logic beyond loading its XAML markup when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for WorkPlanningStartView.xaml
    /// </summary>
    public partial class WorkPlanningStartView : UserControl
    {
        public WorkPlanningStartView()
        {
            // Elements named in the markup stay unset until this call finishes.
            InitializeComponent();
        }
    }
}
