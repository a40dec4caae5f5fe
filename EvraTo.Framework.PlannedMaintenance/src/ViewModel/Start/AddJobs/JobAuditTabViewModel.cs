/*
 * Shows a job's audit log in a "LOGS" tab. The runtime constructor stores the job id and calls
 * Refresh at once, which replaces AuditLogs with a new scroll collection for that job and loads
 * it. The design-time constructor gives an empty collection without loading. Cleanup releases the
 * collection before the base cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobAuditTabViewModel : TabItemViewModel
    {
        #region Properties

        private string _jobId;

        #endregion

        #region Binding Properties

        private JobAuditLogDetailScrollCollection _auditLogs;

        public JobAuditLogDetailScrollCollection AuditLogs
        {
            get { return _auditLogs; }
            set { Set(() => AuditLogs, ref _auditLogs, value); }
        }

        #endregion

        #region Constructors

        public JobAuditTabViewModel(INavigationContext navigtionContext, string jobId)
            : base(navigtionContext, "LOGS", true, false)
        {
            _jobId = jobId;

            Refresh(_jobId);
        }

        public JobAuditTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            this.AuditLogs = new JobAuditLogDetailScrollCollection();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The parameter only gates the reload: null does nothing, and any other value reloads
        /// using the stored _jobId rather than the parameter itself.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                this.AuditLogs = new JobAuditLogDetailScrollCollection(base.NavigationContext, _jobId);
                AuditLogs.Refresh();
            }
        }

        #endregion

        #region Dispose Pattern

        public override void Cleanup()
        {
            // The collection is cleaned up and the property cleared before the base cleanup runs.
            if (this.AuditLogs != null)
            {
                this.AuditLogs.Cleanup();
                this.AuditLogs = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
