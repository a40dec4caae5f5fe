/*
 * Tab view model titled "LOGS" that shows the audit log entries for one job. The constructor
 * stores the job id and loads it at once. Each Refresh replaces the collection with a new one
 * built from the navigation context and that id, then loads it. Cleanup releases the collection.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    public class PRAuditLogsViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set once by the constructor, and Refresh always builds the collection from this value.
        /// </summary>
        string _jobId;
        #region Local properties

        JobAuditLogDetailScrollCollection _auditLogs;

        #endregion

        #region Public Properties

        public JobAuditLogDetailScrollCollection AuditLogs { get => _auditLogs; set => Set(() => AuditLogs, ref _auditLogs, value); }

        #endregion

        #region Constructor

        public PRAuditLogsViewModel(INavigationContext navigtionContext, string jobId) : base(navigtionContext, "LOGS")
        {
            _jobId = jobId;
            // The stored id goes in as the parameter, so the null check in Refresh lets the first
            // load run; a null jobId leaves AuditLogs null.
            Refresh(_jobId);
        }

        /// <summary>
        /// Design-time constructor: it uses the design navigation context and an empty collection,
        /// so bindings have an object without loading any data.
        /// </summary>
        public PRAuditLogsViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            AuditLogs = new JobAuditLogDetailScrollCollection();
        }

        #endregion

        public override void Refresh(object parameter)
        {
            // The parameter only decides whether to reload; its value is not used.
            if (parameter != null)
            {
                AuditLogs = new JobAuditLogDetailScrollCollection(NavigationContext, _jobId);
                AuditLogs.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (AuditLogs != null)
            {
                AuditLogs.Cleanup();
                // Setting the property to null after Cleanup lets a later Cleanup call skip the
                // collection.
                AuditLogs = null;
            }

            base.Cleanup();
        }
    }
}
