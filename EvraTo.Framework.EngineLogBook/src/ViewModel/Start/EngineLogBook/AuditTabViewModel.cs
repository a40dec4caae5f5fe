/*
 * Loads and shows the audit log entries for one vessel and log date. Refresh takes the vessel and
 * date from a scroll-item parameter, keeps them in fields and starts GetAuditLogs. GetAuditLogs
 * queries the vessel service with a new cancellation token and wraps each response in a view model
 * for AuditLogs. Cleanup empties that list before the base cleanup runs.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Marine.EngineLogBook;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.EngineLogBook;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.EngineLogBook.ViewModel.Data;

    /// <summary>
    /// Audit Tab ViewModel
    /// </summary>
    public class AuditTabViewModel : TabStatusItemViewModel
    {
        #region Private Members

        /// <summary>
        /// Gets the vessel identifier.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The log date
        /// </summary>
        private DateTime _logDate;

        /// <summary>
        /// The audit logs
        /// </summary>
        private List<ELBAuditLogResponseViewModel> _auditLogs;

        #endregion

        /// <summary>
        /// Sets and gets Audit Logs. 
        /// </summary>
        public List<ELBAuditLogResponseViewModel> AuditLogs
        {
            get
            {
                return _auditLogs;
            }

            set
            {
                Set(() => AuditLogs, ref _auditLogs, value);
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public AuditTabViewModel(INavigationContext navigationContext) : base(navigationContext, "AUDIT")
        {
            // The tab starts as NA, and nothing in this class changes that status later.
            Status = CompletionStatus.NA;
        }

        #endregion

        #region public Method

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(object parameter)
        {
            BaseScrollItem<Data.VesselVoyagePreview> scroll = null;
            // Any other parameter type leaves scroll null, so the fields keep their earlier values
            // and the last vessel and date are loaded again.
            if (parameter is BaseScrollItem<Data.VesselVoyagePreview>)
            {
                scroll = parameter as BaseScrollItem<Data.VesselVoyagePreview>;
            }

            // A scroll item whose entity has an empty or blank VesselId is ignored in the same
            // way, keeping the previous vessel and date.
            if (scroll != null && !string.IsNullOrWhiteSpace(scroll.Entity.VesselId))
            {
                _vesselId = scroll.Entity.VesselId;
                _logDate = scroll.Entity.LogDate;
            }

            if (!string.IsNullOrWhiteSpace(_vesselId) && _logDate != null)
            {
                // The returned task is not awaited, so Refresh returns before the logs arrive.
                GetAuditLogs();
            }
        }

        /// <summary>
        /// Audit Logs
        /// </summary>
        public async Task GetAuditLogs()
        {
            // Busy is raised before the request and lowered in the finally block, so it stays
            // balanced even if the call throws.
            AddIsBusy();

            // The token of any earlier load is released before a new one is created for this
            // request.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            List<ELBAuditLogResponse> items = null;
            ELBAuditLogRequest request = new ELBAuditLogRequest()
            {
                VesselId = _vesselId,
                LogDate = _logDate
            };

            // A cancelled request is caught and leaves items null, so the list below becomes
            // empty; any other exception propagates once the busy state is removed.
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetELBAuditLogs(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result yields an empty list rather than null, so bindings see a list
            // after every completed load.
            if (items != null && items.Any())
            {
                // Each response becomes an ELBAuditLogResponseViewModel that shares this tab's
                // navigation context.
                AuditLogs = new List<ELBAuditLogResponseViewModel>(items.Select(x => new ELBAuditLogResponseViewModel(x, NavigationContext)));
            }
            else
            {
                AuditLogs = new List<ELBAuditLogResponseViewModel>();
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_auditLogs != null)
            {
                _auditLogs.Clear();
                _auditLogs = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
