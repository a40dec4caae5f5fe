namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Summary view of an ozone depleting substances record.
    /// </summary>
    public partial class OzoneDepletingSubstancesSummaryView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OzoneDepletingSubstancesSummaryView"/> class.
        /// </summary>
        public OzoneDepletingSubstancesSummaryView()
        {
            // Loads the XAML and fills the named control fields, which stay null until this runs;
            // a second call returns early.
            InitializeComponent();
        }
    }
}
