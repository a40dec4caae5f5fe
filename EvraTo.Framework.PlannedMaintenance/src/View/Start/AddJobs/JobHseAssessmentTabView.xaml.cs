/*
 * WPF code-behind for the job HSE assessment tab, with no logic of its own beyond loading the XAML
 * layout.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobHseAssessmentTabView.xaml
    /// </summary>

    public partial class JobHseAssessmentTabView
    {
        public JobHseAssessmentTabView()
        {
            // Any code added to this constructor that touches named elements must come after this
            // call.
            InitializeComponent();
        }
    }
}
