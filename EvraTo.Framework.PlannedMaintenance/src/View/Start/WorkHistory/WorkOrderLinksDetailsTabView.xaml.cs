namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for WorkOrderLinksDetailsTabView.xaml
    /// </summary>
    public partial class WorkOrderLinksDetailsTabView
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="WorkOrderLinksDetailsTabView"/> class.
        /// </summary>
        public WorkOrderLinksDetailsTabView()
        {
            // Builds the links panel; the JSA number button and each linked section bind to the
            // host-assigned DataContext.
            InitializeComponent();
        }

        #endregion
    }
}
