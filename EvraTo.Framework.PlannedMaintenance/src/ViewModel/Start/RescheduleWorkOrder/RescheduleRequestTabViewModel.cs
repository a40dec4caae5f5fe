/*
 * Tab titled "RESCHEDULE REQUEST" for a request under review. Refresh stores the request, derives
 * ReschedulableDate as the original due date plus one day, and starts GetDataAsync without
 * awaiting it. GetDataAsync creates one cancellation token and runs three fetches together: the
 * reasons lookup, the active log entries and the revise history, each catching cancellation on its
 * own. The revise history is kept privately and handed to the navigation service when
 * NavigateReviseHistoryCommand runs. Selecting the tab invokes Selected with false, and Cleanup
 * clears every list, wrapper and callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class RescheduleRequestTabViewModel : TabItemViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Public Members

        /// <summary>
        /// Owner's callback, invoked with false when this tab is selected and cleared in Cleanup.
        /// </summary>
        public Action<bool> Selected;

        /// <summary>
        /// When Reschedule Request is Cancelled or Approved to reload data
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Revise Reschedule History List
        /// </summary>
        List<ReviseRescheduleHistory> _reviseRescheduleHistory;

        /// <summary>
        /// Work Order Reasons List
        /// </summary>
        List<Lookup> _reasonsList;
        /// <summary>
        /// Replaced whole by GetWorkOrderReasons on each refresh. It keeps its previous value when
        /// that call is cancelled.
        /// </summary>
        public List<Lookup> ReasonsList
        {
            get
            {
                return _reasonsList;
            }
            set
            {
                Set(() => ReasonsList, ref _reasonsList, value);
            }
        }


        private RescheduleWorkOrderDetailViewModel _rescheduleRequest;
        /// <summary>
        /// Set only by Refresh. GetLogs and GetRevisitHistory read it after Refresh has assigned
        /// it, so a null request skips both fetches.
        /// </summary>
        public RescheduleWorkOrderDetailViewModel RescheduleRequest
        {
            get
            {
                return _rescheduleRequest;
            }
            set
            {
                Set(() => RescheduleRequest, ref _rescheduleRequest, value);
            }
        }


        private SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> _logs;
        /// <summary>
        /// Replaced on every GetLogs run and never edited in place. It holds an empty collection
        /// when nothing qualifies.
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
        /// OriginalDueDate plus one day, for example the 8th gives the 9th. It stays
        /// default(DateTime) until a non-null request arrives.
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

        private RelayCommand _navigateReviseHistoryCommand;
        public RelayCommand NavigateReviseHistoryCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every binding gets the same
                // command instance.
                return _navigateReviseHistoryCommand = _navigateReviseHistoryCommand ?? new RelayCommand(NavigateReviseHistory);
            }
        }
        #endregion Public Members

        #region Constructor

        /// <summary>
        /// The base receives the tab title and two true flags. The shown data arrives later through
        /// Refresh.
        /// </summary>
        public RescheduleRequestTabViewModel(INavigationContext navigationContext, RescheduleWorkOrderDetailViewModel rescheduleRequestDetail)
            : base(navigationContext, "RESCHEDULE REQUEST", true, true)
        {
        }

        public RescheduleRequestTabViewModel()
            : base(NavigationContext.DesignContext(), "RESCHEDULE REQUEST", false)
        {
            if (IsInDesignMode)
            {
                // Sample entries are built in a local collection and assigned once, so Logs raises
                // a single change.
                SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> temp = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext);

                temp.Add(new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail(), NavigationContext, false)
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

                Logs = temp;
            }
        }

        #endregion Constructor

        #region Base Methods

        /// <summary>
        /// To Refresh the Tab
        /// </summary>
        /// <param name="parameter">Reschedule Work Order Detail Object</param>
        public override void Refresh(RescheduleWorkOrderDetailViewModel parameter)
        {
            // A null parameter is accepted. The date then keeps its old value, and the fetches
            // below skip their service calls.
            RescheduleRequest = parameter;

            if (RescheduleRequest != null)
            {
                ReschedulableDate = RescheduleRequest.OriginalDueDate.AddDays(1);
            }

            // The discard lets Refresh return immediately while the three fetches continue in the
            // background.
            _ = GetDataAsync();
        }

        #endregion Base Methods

        #region Raise Methods

        protected override void OnSelected()
        {
            RaiseOnSelected();
            base.OnSelected();
        }

        private void RaiseOnSelected()
        {
            Selected?.Invoke(false);
        }

        #endregion Raise Methods

        #region Private Methods

        private async Task GetDataAsync()
        {
            // Releasing the old token before creating a new one means each refresh's fetches share
            // a token of their own.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Task.WhenAll finishes when all three fetches end. Because each catches
            // OperationCanceledException, cancellation does not fault it, but any other exception
            // does.
            await Task.WhenAll(GetWorkOrderReasons(token), GetLogs(token), GetRevisitHistory(token));
        }

        private async Task GetWorkOrderReasons(CancellationToken token)
        {
            // This busy mark and the one in GetRevisitHistory are removed in finally, so the
            // indicator clears even on cancellation. GetLogs sets no busy mark.
            AddIsBusy();
            try
            {
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Getting Logs
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            // Stays null when the request or its PwoId is missing, or when the call is cancelled,
            // which leads to an empty Logs.
            List<RescheduleWorkOrderDetail> logs = null;

            try
            {
                if (_rescheduleRequest != null && !string.IsNullOrWhiteSpace(_rescheduleRequest.PwoId))
                {
                    // Getting Logs for the selected Reschedule Request Detail.
                    logs = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleLog(new GetWorkOrderRescheduleLogRequest
                    {
                        WorkOrderId = _rescheduleRequest.PwoId,
                        GetActive = false  // We want only History Logs not the Current Log Here.
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Keeps only entries whose IsActive is true. For example, four returned entries with
            // two active produce two view models. Otherwise Logs becomes an empty collection, not
            // null.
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

        #region Navigation Command

        private void NavigateReviseHistory()
        {
            // Passes the last stored history. It is null if no history fetch has completed or the
            // request lacked either id.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRevisitRescheduleHistory(NavigationContext, _reviseRescheduleHistory);
        }
        #endregion Navigation Command

        /// <summary>
        /// Needs both PorId and PwoId. If either is blank or the call is cancelled, the previously
        /// stored history is kept.
        /// </summary>
        private async Task GetRevisitHistory(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                if (RescheduleRequest != null && !string.IsNullOrWhiteSpace(RescheduleRequest.PorId) && !string.IsNullOrWhiteSpace(RescheduleRequest.PwoId))
                {
                    _reviseRescheduleHistory = await VMService.DataService.VesselPMSService.GetReviseRescheduleHistory(RescheduleRequest.PorId, RescheduleRequest.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region Dispose Methods

        /// <summary>
        /// Lists are emptied and wrappers cleaned up before their references are cleared, the
        /// callback is dropped, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }

            if (RescheduleRequest != null)
            {
                RescheduleRequest.Cleanup();
                RescheduleRequest = null;
            }

            if (Selected != null)
            {
                Selected = null;
            }

            if (SelectedLog != null)
            {
                SelectedLog.Cleanup();
                SelectedLog = null;
            }

            if (Logs != null)
            {
                Logs.Cleanup();
                Logs = null;
            }

            if (_reviseRescheduleHistory != null)
            {
                _reviseRescheduleHistory.Clear();
                _reviseRescheduleHistory = null;
            }

            base.Cleanup();
        }

        #endregion Dispose Methods
    }
}
