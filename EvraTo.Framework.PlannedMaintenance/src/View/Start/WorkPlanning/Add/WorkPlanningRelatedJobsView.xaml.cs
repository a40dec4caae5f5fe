/*
 * WPF user control code-behind; constructing it loads the matching XAML and adds no further logic.
 */
using CefSharp;
using CefSharp.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for WorkPlanningRelatedJobsView.xaml
    /// </summary>
    public partial class WorkPlanningRelatedJobsView : UserControl
    {
        public WorkPlanningRelatedJobsView()
        {
            // Builds the visual tree declared in XAML before the control is used.
            InitializeComponent();
        }
    }
}
