namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Dialog showing the links of a corrective action.
    /// </summary>
    public partial class FindingsCorrectiveActionViewLinksDialogView
    {
        /// <summary>
        /// InitializeComponent must run first, since the header, summary and link presenters are
        /// only assigned while the XAML loads.
        /// </summary>
        public FindingsCorrectiveActionViewLinksDialogView()
        {
            InitializeComponent();
        }
    }
}
