using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Report Section Detail Photograph Tab View Interaction logic.
    /// </summary>
    public partial class ReportPhotographTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ReportPhotographTabView class.
        /// </summary>
        public ReportPhotographTabView()
        {
            // Builds the photograph-type list inside the busy indicator.
            InitializeComponent();
        }
    }
}
