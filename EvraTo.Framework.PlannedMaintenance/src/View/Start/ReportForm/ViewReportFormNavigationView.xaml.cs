using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForm
{
    /// <summary>
    /// ViewReportFormNavigationView
    /// </summary>
    public partial class ViewReportFormNavigationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewReportFormNavigationView"/> class.
        /// </summary>
        public ViewReportFormNavigationView()
        {
            // The base type comes from the XAML root, as this partial names none; this call builds
            // that tree and its named elements.
            this.InitializeComponent();
        } 
    }
}
