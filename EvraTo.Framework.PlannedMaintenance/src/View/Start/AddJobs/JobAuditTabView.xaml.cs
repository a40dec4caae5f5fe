/*
 * Code-behind for the job audit tab, which only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for JobAuditTabView.xaml
    /// </summary>
    public partial class JobAuditTabView : UserControl
    {
        public JobAuditTabView()
        {
            this.InitializeComponent();
        }
    }
}
