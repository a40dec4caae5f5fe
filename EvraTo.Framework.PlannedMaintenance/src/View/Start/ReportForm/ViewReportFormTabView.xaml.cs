using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForm
{
    /// <summary>
    /// ViewReportFormTabView
    /// </summary>
    public partial class ViewReportFormTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewReportFormTabView"/> class.
        /// </summary>
        public ViewReportFormTabView()
        {
            // No base type is named here, so the XAML root supplies it; this call builds the
            // visual tree that tree defines.
            this.InitializeComponent();
        } 
    }
}
