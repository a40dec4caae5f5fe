namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets
{
    using System.Windows.Controls;

    /// <summary>
    /// The safety chart view.
    /// </summary>
    public partial class SafetyChartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyChartView"/> class.
        /// </summary>
        public SafetyChartView()
        {
            // Loads only the markup. The four separators need no code-behind setup.
            this.InitializeComponent();
        }
    }
}
