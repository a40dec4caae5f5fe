namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RoundWorkOrderHistoryDetailTabView.xaml
    /// </summary>
    public partial class RoundWorkOrderHistoryDetailTabView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundWorkOrderHistoryDetailTabView"/> class.
        /// </summary>
        public RoundWorkOrderHistoryDetailTabView()
        {
            // Builds the toolbar, date search and history grid; every binding resolves against
            // whatever DataContext the host assigns.
            InitializeComponent();
        }

        #endregion
    }
}
