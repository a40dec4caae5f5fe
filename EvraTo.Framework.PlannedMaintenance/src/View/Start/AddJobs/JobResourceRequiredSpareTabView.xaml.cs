/*
 * WPF code-behind for the required spare parts tab of a job; all of its content is declared in the
 * XAML markup.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobResourceRequiredSpareTabView.xaml
    /// </summary>
    public partial class JobResourceRequiredSpareTabView
    {
        public JobResourceRequiredSpareTabView()
        {
            // Builds the XAML element tree, so named elements can only be used after this line.
            InitializeComponent();
        }
    }
}
