using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    /// <summary>
    /// Interaction logic for PRAuditLogsView.xaml
    /// </summary>
    public partial class PRAuditLogsView : UserControl
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PRAuditLogsView" /> class.
        /// </summary>
        public PRAuditLogsView()
        {
            // InitializeComponent builds the audit grid with both its UTC and local date-time
            // columns, and the grid stays empty until another part of the program supplies rows.
            this.InitializeComponent();
        }
        #endregion
    }
}
