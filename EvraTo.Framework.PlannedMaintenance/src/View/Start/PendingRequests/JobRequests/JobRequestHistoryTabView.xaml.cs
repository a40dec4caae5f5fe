/*
 * Code-behind for a WPF user control that adds no behaviour beyond building the content declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests
{
    /// <summary>
    /// Interaction logic for JobRequestHistoryTabView.xaml
    /// </summary>
    public partial class JobRequestHistoryTabView : UserControl
    {
        #region Constructor
        public JobRequestHistoryTabView()
        {
            // This must run before anything touches the XAML-defined content.
            InitializeComponent();
        } 
        #endregion
    }
}
