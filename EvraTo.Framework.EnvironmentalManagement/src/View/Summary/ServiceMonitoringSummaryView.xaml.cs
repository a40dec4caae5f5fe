namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Summary view of a service monitoring record.
    /// </summary>
    public partial class ServiceMonitoringSummaryView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceMonitoringSummaryView"/> class.
        /// </summary>
        public ServiceMonitoringSummaryView()
        {
            // Loads the XAML and wires the named fields; any code touching controls must come
            // after this call.
            InitializeComponent();
        }
    }
}
