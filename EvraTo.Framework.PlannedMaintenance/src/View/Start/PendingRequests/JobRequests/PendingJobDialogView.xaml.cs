using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests
{
    /// <summary>
    /// Interaction logic for PendingJobDialogView.xaml
    /// </summary>
    public partial class PendingJobDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PendingJobDialogView" /> class.
        /// </summary>
        public PendingJobDialogView()
        {
            // InitializeComponent must run first, because the named tab control and the Cancel
            // button exist only after the markup loads.
            this.InitializeComponent();
        } 
        #endregion
    }
}
