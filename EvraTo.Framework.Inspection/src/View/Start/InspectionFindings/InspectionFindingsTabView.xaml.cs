namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Tab listing the inspection findings.
    /// </summary>
    public partial class InspectionFindingsTabView
    {
        /// <summary>
        /// Toolbar buttons, legend and grid columns are only reachable through their fields after
        /// InitializeComponent runs.
        /// </summary>
        public InspectionFindingsTabView()
        {
            InitializeComponent();
        }
    }
}
