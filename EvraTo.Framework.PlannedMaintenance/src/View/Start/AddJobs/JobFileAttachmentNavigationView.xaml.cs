/*
 * Code-behind for the job file attachment navigation control, which only loads its XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobFileAttachmentNavigationView.xaml
    /// </summary>
    public partial class JobFileAttachmentNavigationView : UserControl
    {
        public JobFileAttachmentNavigationView()
        {
            this.InitializeComponent();
        }
    }
}
