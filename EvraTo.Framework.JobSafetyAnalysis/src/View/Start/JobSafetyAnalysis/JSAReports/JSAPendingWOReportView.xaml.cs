/*
 * Code-behind for a WPF user control whose visual content is declared in XAML, which the
 * constructor loads.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSAReports
{
    /// <summary>
    /// JSAPendingWOReportView
    /// </summary>
    public partial class JSAPendingWOReportView : UserControl
    {
        public JSAPendingWOReportView()
        {
            InitializeComponent();
        }
    }
}
