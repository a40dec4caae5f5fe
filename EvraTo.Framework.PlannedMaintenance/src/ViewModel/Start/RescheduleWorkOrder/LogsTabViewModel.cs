/*
 * Tab titled "LOGS" that shows a scrolling list of audit entries for one work order. The
 * constructor stores the work order id and creates a RescheduleWorkOrderDetailScrollCollection for
 * it once. Refresh ignores its parameter and asks that collection to reload. Selecting the tab
 * invokes Selected with true, and Cleanup disposes the collection and drops the callback.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class LogsTabViewModel : TabItemViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Public members

        public Action<bool> Selected;

        /// <summary>
        /// Set once in the constructor and passed to the collection. Refresh does not change it.
        /// </summary>
        private string _workOrderId;

        private RescheduleWorkOrderDetailScrollCollection _auditLogsList;
        /// <summary>
        /// Created in the constructor, absent in the design-time instance, and null after Cleanup.
        /// </summary>
        public RescheduleWorkOrderDetailScrollCollection AuditLogsList
        {
            get
            {
                return _auditLogsList;
            }

            set
            {
                Set(() => AuditLogsList, ref _auditLogsList, value);
            }
        }

        #endregion Public members

        #region Constructor

        public LogsTabViewModel(INavigationContext navigationContext, string workOrderId)
           : base(navigationContext, "LOGS", true, false)
        {
            _workOrderId = workOrderId;

            // The collection must exist before any Refresh, because RefreshAuditLogs only reloads
            // an existing collection.
            InitialiseAuditLogList();
        }

        public LogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Base Method

        /// <summary>
        /// The parameter is not used, so the same work order's logs are reloaded whatever request
        /// is passed.
        /// </summary>
        public override void Refresh(RescheduleWorkOrderDetailViewModel parameter)
        {
            RefreshAuditLogs();
        }

        protected override void OnSelected()
        {
            RaiseOnSelected();
            base.OnSelected();
        }

        #endregion Base Method

        #region Private methods

        /// <summary>
        /// The null check keeps a second call from replacing an existing collection.
        /// </summary>
        private void InitialiseAuditLogList()
        {
            if (_auditLogsList == null)
            {
                AuditLogsList = new RescheduleWorkOrderDetailScrollCollection(NavigationContext, _workOrderId);
            }
        }

        /// <summary>
        /// Cause Reload because of Parameter Change
        /// </summary>
        private void RefreshAuditLogs()
        {
            // The design-time constructor never creates the collection, and Cleanup nulls it. The
            // check skips the reload in both cases.
            if (_auditLogsList != null)
            {
                AuditLogsList.Refresh();
            }
        }

        #endregion Private methods

        #region Raise Events

        private void RaiseOnSelected()
        {
            Selected?.Invoke(true);
        }
        #endregion Raise Events

        #region Dispose Methods

        /// <summary>
        /// The collection is cleaned up before it is dropped. Selected is cleared even when it is
        /// already null, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }

            Selected = null;

            base.Cleanup();
        }

        #endregion Dispose Methods
    }
}
