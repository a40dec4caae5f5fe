/*
 * Code-behind for a WPF user control whose content and bindings live entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for WorkHistoryListingReportView.xaml
    /// </summary>
    public partial class WorkHistoryListingReportView : UserControl
    {
        public WorkHistoryListingReportView()
        {
            // Creates the elements declared in the markup.
            this.InitializeComponent();
        }
    }
}
