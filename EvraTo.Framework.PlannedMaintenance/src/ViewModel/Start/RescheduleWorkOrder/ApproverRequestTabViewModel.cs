/*
 * Backs a tab titled "RESCHEDULE REQUEST" that shows one reschedule request and the log entries
 * for its work order. A caller passes the request in through Refresh. Refresh stores it, derives
 * ReschedulableDate as the day after the original due date, and starts GetLogs without awaiting
 * it. GetLogs fetches the reschedule log under a fresh cancellation token and replaces Logs with
 * view models for the entries flagged active. Selecting the tab invokes the Selected callback with
 * false, and Cleanup tears down the collection, the detail objects and the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    class ApproverRequestTabViewModel : TabItemViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Public Members

        /// <summary>
        /// Callback supplied by the owner. This tab invokes it with false when selected, while the
        /// job description and logs tabs invoke theirs with true.
        /// </summary>
        public Action<bool> Selected;

        private bool _isAcknowledged;
        /// <summary>
        /// Assigned only in the constructor. Set raises a property change only when the value
        /// differs from the current one.
        /// </summary>
        public bool IsAcknowledged
        {
            get
            {
                return _isAcknowledged;
            }
            set
            {
                Set(() => IsAcknowledged, ref _isAcknowledged, value);
            }
        }

        private SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> _logs;
        /// <summary>
        /// GetLogs replaces the whole collection on each fetch rather than editing it in place, so
        /// bindings see one property change per refresh. It is null after Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> Logs
        {
            get
            {
                return _logs;
            }
            set
            {
                Set(() => Logs, ref _logs, value);
            }
        }

        private RescheduleWorkOrderDetailViewModel _rescheduleRequestDetail;
        /// <summary>
        /// The request currently shown. Refresh may assign null, in which case ReschedulableDate
        /// keeps its previous value and GetLogs makes no service call.
        /// </summary>
        public RescheduleWorkOrderDetailViewModel RescheduleRequestDetail
        {
            get
            {
                return _rescheduleRequestDetail;
            }
            set
            {
                Set(() => RescheduleRequestDetail, ref _rescheduleRequestDetail, value);
            }
        }

        /// <summary>
        /// Selection bound from the view. This class touches it only in Cleanup, where it is
        /// cleaned up and cleared.
        /// </summary>
        private RescheduleWorkOrderDetailViewModel _selectedLog;
        public RescheduleWorkOrderDetailViewModel SelectedLog
        {
            get
            {
                return _selectedLog;
            }
            set
            {
                Set(() => SelectedLog, ref _selectedLog, value);
            }
        }

        private DateTime _reschedulableDate;
        /// <summary>
        /// Derived as OriginalDueDate plus one day: an original due date on the 8th gives the 9th,
        /// and the last day of a month rolls into the first of the next. It stays default(DateTime)
        /// until a non-null request is supplied.
        /// </summary>
        public DateTime ReschedulableDate
        {
            get
            {
                return _reschedulableDate;
            }
            set
            {
                Set(() => ReschedulableDate, ref _reschedulableDate, value);
            }
        }

        #endregion Public Members

        #region Constructor

        public ApproverRequestTabViewModel(INavigationContext navigationContext, bool isAcknowledged)
            : base(navigationContext, "RESCHEDULE REQUEST", true, true)
        {
            // Nothing else in this class writes IsAcknowledged after this point.
            IsAcknowledged = isAcknowledged;

            if (RescheduleRequestDetail != null)
            {
                ReschedulableDate = RescheduleRequestDetail.OriginalDueDate.AddDays(1);
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills sample data only when
        /// IsInDesignMode is true; otherwise the tab stays empty.
        /// </summary>
        public ApproverRequestTabViewModel()
            : base(NavigationContext.DesignContext(), "RESCHEDULE REQUEST", false)
        {
            if (IsInDesignMode)
            {
                RescheduleRequestDetail = new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail
                {
                    RequestedDueDate = new DateTime(2017, 11, 8),
                    NewDueDate = new DateTime(2017, 11, 8),
                    ApproverComment = "Approved",
                    RequestedBy = "Alex Morgan",
                    RequestedOn = new DateTime(2017, 10, 25),
                    WorkOrderReasonDescription = "Initial Inspection",
                    RequesterComment = "No spares"
                }, NavigationContext.DesignContext());

                // The collection must exist before the sample entry is added below.
                Logs = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext);

                Logs.Add(new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail(), NavigationContext, false)
                {
                    RequestedDueDate = DateTime.Today,
                    NewDueDate = DateTime.Today.AddDays(87),
                    WorkOrderReasonDescription = "Test reason.",
                    RescheduleStatusShortCode = "RE",
                    ApproverRoleDescription = "Engineer",
                    ApprovedBy = "Sam Taylor",
                    RequestedBy = "Jordan Lee",
                    RequesterRoleDescription = "Asst. Engineer"
                });
            }
        }

        #endregion Constructor

        #region Base Methods

        /// <summary>
        /// Notifies the owner before the base selection handling runs.
        /// </summary>
        protected override void OnSelected()
        {
            RaiseSelected();
            base.OnSelected();
        }

        /// <summary>
        /// Refresh the Tab
        /// </summary>
        /// <param name="parameter">WorkOrder Detail Object</param>
        public override void Refresh(RescheduleWorkOrderDetailViewModel parameter)
        {
            // A null parameter is accepted. The date is then left unchanged, and GetLogs fetches
            // nothing, which leaves Logs empty.
            RescheduleRequestDetail = parameter;

            if (RescheduleRequestDetail != null)
            {
                ReschedulableDate = RescheduleRequestDetail.OriginalDueDate.AddDays(1);
            }

            // The discard lets Refresh return at once while the fetch continues. GetLogs swallows
            // cancellation itself, and each call works under its own newly created token.
            _ = GetLogs();
        }

        #endregion Base Methods

        #region Private Methods

        private void RaiseSelected()
        {
            Selected?.Invoke(false);
        }

        /// <summary>
        /// The busy mark is raised before the fetch and removed in finally, so the indicator clears
        /// on success, cancellation or error alike. The current token is released before a new one
        /// is created, so each call runs under its own token. When the fetch is skipped or
        /// cancelled, logs stays null and the tab shows an empty list.
        /// </summary>
        private async Task GetLogs()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<RescheduleWorkOrderDetail> logs = null;

            try
            {
                // With no request or a blank PwoId, no service call is made.
                if (_rescheduleRequestDetail != null && !string.IsNullOrWhiteSpace(_rescheduleRequestDetail.PwoId))
                {
                    // Getting Logs for the selected Reschedule Request Detail.
                    logs = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleLog(new EvraTo.Framework.Common.Model.VesselDetails.GetWorkOrderRescheduleLogRequest
                    {
                        WorkOrderId = _rescheduleRequestDetail.PwoId,
                        GetActive = false  // We want only History Logs not the Current Log Here.
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only entries whose IsActive is true are kept. For example, three returned entries
            // with one active give a one-item Logs. No result or no active entry yields an empty
            // collection, never null.
            if (logs != null && logs.Any(log => log.IsActive))
            {
                Logs = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(
                                    NavigationContext,
                                    logs.Where(log => log.IsActive).Select(log => new RescheduleWorkOrderDetailViewModel(log, NavigationContext)));
            }
            else
            {
                Logs = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        #endregion Private Methods

        #region Dispose Methods

        /// <summary>
        /// Each owned object is cleaned up before its reference is cleared, the callback is dropped
        /// so the owner is no longer referenced, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (Logs != null)
            {
                Logs.Cleanup();
                Logs = null;
            }

            if (RescheduleRequestDetail != null)
            {
                RescheduleRequestDetail.Cleanup();
                RescheduleRequestDetail = null;
            }

            if (SelectedLog != null)
            {
                SelectedLog.Cleanup();
                SelectedLog = null;
            }

            if (Selected != null)
            {
                Selected = null;
            }

            base.Cleanup();
        }

        #endregion Dispose Methods
    }
}
