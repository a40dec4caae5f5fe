/*
 * WPF code-behind for the job report form tab; the constructor only builds the element tree
 * declared in XAML.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobReportFormTabView.xaml
    /// </summary>
    public partial class JobReportFormTabView
    {
        public JobReportFormTabView()
        {
            // Creates the controls described in the XAML and connects the named fields to them.
            InitializeComponent();
        }
    }
}
