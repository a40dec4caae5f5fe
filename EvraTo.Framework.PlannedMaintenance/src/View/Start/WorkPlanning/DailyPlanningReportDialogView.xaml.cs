/*
 * WPF UserControl code-behind whose only job is to load the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for DailyPlanningReportDialogView.xaml
    /// </summary>
    public partial class DailyPlanningReportDialogView : UserControl
    {
        public DailyPlanningReportDialogView()
        {
            // Loads the XAML markup; named elements from the XAML are only usable after this call.
            InitializeComponent();
        }
    }
}
