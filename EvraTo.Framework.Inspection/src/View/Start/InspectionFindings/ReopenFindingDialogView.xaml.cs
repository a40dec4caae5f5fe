namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Dialog used to reopen a finding.
    /// </summary>
    public partial class ReopenFindingDialogView
    {
        /// <summary>
        /// The named controls, such as the reopen reason box, stay null until InitializeComponent
        /// has loaded the XAML.
        /// </summary>
        public ReopenFindingDialogView()
        {
            InitializeComponent();
        }
    }
}
