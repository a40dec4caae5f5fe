namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets
{
    using System.Windows.Controls;

    /// <summary>
    /// The culture compliance chart view.
    /// </summary>
    public partial class CultureComplianceChartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CultureComplianceChartView"/> class.
        /// </summary>
        public CultureComplianceChartView()
        {
            // Loads only the markup. The three named separators need no setup in this code-behind.
            this.InitializeComponent();
        }
    }
}
