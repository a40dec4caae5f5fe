namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets
{
    using System.Windows.Controls;

    /// <summary>
    /// The inspections chart view.
    /// </summary>
    public partial class InspectionsChartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionsChartView"/> class.
        /// </summary>
        public InspectionsChartView()
        {
            // Loads only the markup. The six named separators need no code-behind setup here.
            this.InitializeComponent();
        }
    }
}
