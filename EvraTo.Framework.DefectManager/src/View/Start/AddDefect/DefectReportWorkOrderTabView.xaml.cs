namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    ///  Interaction logic for DefectReportWorkOrderTabView.
    /// </summary>
    public partial class DefectReportWorkOrderTabView
    {
        /// <summary>
        /// Constructor for DefectReportWorkOrderTabView
        /// </summary>
        public DefectReportWorkOrderTabView()
        {
            // InitializeComponent creates TabControlDefectDetails from the XAML; it stays null
            // until this call has run.
            InitializeComponent();
        }
    }
}
