using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.ComponentRequests
{
    /// <summary>
    /// Interaction logic for ComponentRequestHistoryTabView.xaml
    /// </summary>
    public partial class ComponentRequestHistoryTabView : UserControl
    {
        // ******************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRequestHistoryTabView"/> class.
        /// </summary>
        public ComponentRequestHistoryTabView()
        {
            // Builds the toolbar, closed-date pickers and component grid from the XAML. Their
            // named fields stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
