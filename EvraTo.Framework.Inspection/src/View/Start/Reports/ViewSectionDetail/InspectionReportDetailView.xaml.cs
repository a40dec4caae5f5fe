using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Interaction logic for InspectionReportDetailView.xaml
    /// </summary>
    public partial class InspectionReportDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionReportDetailView"/> class. 
        /// </summary>
        public InspectionReportDetailView()
        {
            // This view sets up nothing in code. The header, the due, overdue and pending counts,
            // and the buttons are all declared in the XAML.
            this.InitializeComponent();
        }
    }
}
