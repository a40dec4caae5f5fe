/*
 * WPF code-behind for the job HSE assessment navigation view; the class adds no logic, and its
 * content comes from the XAML markup.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobHseAssessmentNavigationView.xaml
    /// </summary>
    public partial class JobHseAssessmentNavigationView
    {
        public JobHseAssessmentNavigationView()
        {
            // Loads the XAML and builds its elements; named elements stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
