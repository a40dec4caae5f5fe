/*
 * Shows the audit log for a work order as a scrollable list in a tab. Unlike the lazily built risk
 * assessment tab, the log collection is created and refreshed as soon as the tab is constructed,
 * so loading starts before the tab is selected. Cleanup releases that collection and clears the
 * field.
 */
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RoundsLogsTabViewModel : TabItemViewModel
    {
        #region variables

        private string _workHistoryId;

        private WorkOrderAuditLogScrollCollection _auditLogList;
        #endregion

        #region properties

        public WorkOrderAuditLogScrollCollection AuditLogList
        {
            get => _auditLogList;
            set => Set(() => AuditLogList, ref _auditLogList, value);
        }

        #endregion

        /// <summary>
        /// The id is passed straight to the audit log collection. The rounds history dialog
        /// supplies its work order id here.
        /// </summary>
        public RoundsLogsTabViewModel(string workHistoryId, INavigationContext navigationContext)
            :base(navigationContext, "LOGS", false)
        {
            _workHistoryId = workHistoryId;
            // The collection is created and its refresh started inside the constructor. Because of
            // that, a constructed tab always has a non-null AuditLogList until Cleanup.
            AuditLogList = new WorkOrderAuditLogScrollCollection(NavigationContext, _workHistoryId);
            AuditLogList.Refresh();
        }

        /// <summary>
        /// Designer constructor. It leaves AuditLogList null, so bindings see an empty tab.
        /// </summary>
        public RoundsLogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region cleanup

        /// <summary>
        /// Checks the backing field before cleaning up and then nulls it. A second Cleanup call is
        /// therefore a no-op for the list.
        /// </summary>
        public override void Cleanup()
        {
            if (_auditLogList != null)
            {
                _auditLogList.Cleanup();
                _auditLogList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
