/*
 * WPF code-behind for the required resources tab of a job; the constructor only loads the XAML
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
    /// Interaction logic for JobResourceRequiredTabView.xaml
    /// </summary>
    public partial class JobResourceRequiredTabView
    {
        public JobResourceRequiredTabView()
        {
            // Creates the elements declared in XAML; code that uses them must run after this call.
            InitializeComponent();
        }
    }
}
