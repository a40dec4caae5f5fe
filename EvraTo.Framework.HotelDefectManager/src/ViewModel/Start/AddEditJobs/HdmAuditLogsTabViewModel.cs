namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

    /// <summary>
    /// Holds Hdm Audit logs Tab View Data.
    /// </summary>
    public class HdmAuditLogsTabViewModel : TabItemViewModel
    {
        #region Restricted Fields

        /// <summary>
        /// Stores it auditlog collection view model
        /// </summary>
        private HdmJobAuditLogDetailsCollection _auditLogs;

        /// <summary>
        /// Stores job id
        /// </summary>
        private string _jobId;
        #endregion Restircted fields

        #region Properties

        /// <summary>
        /// Gets or sets it auditlog collection view model
        /// </summary>
        public HdmJobAuditLogDetailsCollection AuditLogs
        {
            get { return this._auditLogs; }
            set { this.Set(() => this.AuditLogs, ref this._auditLogs, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HdmAuditLogsTabViewModel" /> class.
        /// </summary>
        /// <param name="navigtionContext">The navigation context for which this object is being used</param>
        /// <param name="jobId">id of job to intilize the view model</param>
        public HdmAuditLogsTabViewModel(INavigationContext navigtionContext, string jobId)
            : base(navigtionContext, "LOGS")
        {
            this._jobId = jobId;
            // The constructor loads the logs at once, so the tab shows data without waiting for a
            // later refresh.
            this.Refresh(this._jobId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HdmAuditLogsTabViewModel" /> class for the design time
        /// </summary>
        public HdmAuditLogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            this.AuditLogs = new HdmJobAuditLogDetailsCollection();
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Intialises data of collection object
        /// </summary>
        /// <param name="parameter">parameter to intilize the collection object</param>
        public override void Refresh(object parameter)
        {
            // The parameter is ignored; the job id given at construction is always used, and a new
            // collection replaces the old one on each refresh.
            this.AuditLogs = new HdmJobAuditLogDetailsCollection(this.NavigationContext, this._jobId);
            this.AuditLogs.Refresh();
        }

        #endregion

        #region Public Override Methods
        /// <summary>
        /// Cleans up the resources.
        /// </summary>
        public override void Cleanup()
        {
            if (this.AuditLogs != null)
            {
                // Cleans up the collection before clearing the property so it releases its own
                // resources.
                this.AuditLogs.Cleanup();
                this.AuditLogs = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
