using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests
{
    /// <summary>
    /// Interaction logic for PendingJobsTabView.xaml
    /// </summary>
    public partial class PendingJobsTabView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PendingJobsTabView" /> class.
        /// </summary>
        public PendingJobsTabView()
        {
            // Every named toolbar button, context menu and grid column in this tab is created by
            // InitializeComponent, so none of them can be used before it runs.
            this.InitializeComponent();
        } 
        #endregion
    }
}
