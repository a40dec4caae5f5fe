namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for AuditLogSubTabView.xaml
    /// </summary>
    public partial class AuditLogSubTabView
    {
        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="AuditLogSubTabView"/> class.
        /// </summary>
        public AuditLogSubTabView()
        {
            // Builds the read-only audit grid, showing each log time in both UTC and local
            // columns.
            InitializeComponent();
        }

        #endregion
    }
}
