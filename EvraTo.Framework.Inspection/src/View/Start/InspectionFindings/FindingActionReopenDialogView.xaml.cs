namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Dialog used to reopen a finding action.
    /// </summary>
    public partial class FindingActionReopenDialogView
    {
        /// <summary>
        /// InitializeComponent loads the XAML and assigns the named fields, so no field is set
        /// before this call returns.
        /// </summary>
        public FindingActionReopenDialogView()
        {
            InitializeComponent();
        }
    }
}
