using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Report Section History Tab View Interaction logic.
    /// </summary>
    public partial class ReportHistoryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ReportHistoryTabView class.
        /// </summary>
        public ReportHistoryTabView()
        {
            // InitializeComponent creates the named history, rating, question and findings
            // elements, so they are null until it runs.
            this.InitializeComponent();
        }
    }
}
