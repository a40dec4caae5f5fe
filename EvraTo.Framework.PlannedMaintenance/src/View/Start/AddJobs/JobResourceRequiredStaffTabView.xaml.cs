/*
 * WPF code-behind for the required staff tab of a job; it holds no logic apart from loading its
 * XAML.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobResourceRequiredStaffTabView.xaml
    /// </summary>
    public partial class JobResourceRequiredStaffTabView
    {
        public JobResourceRequiredStaffTabView()
        {
            // Loads the XAML markup; named elements are unset before this call and are assigned
            // during it.
            InitializeComponent();
        }
    }
}
