/*
 * Shows the work orders that sit on inactive components of one vessel and lets the user open one
 * or report work done on it. RefreshAsync takes the vessel id from the navigation parameter, then
 * loads three things at the same time: the vessel header, the paged work order list and the vessel
 * configuration. The configuration decides which optional columns the user can pick. Messages sent
 * on this view's ID or on the report-work-done token reload only the work order list. Each reload
 * of that list takes a version number, so a slower, older load cannot overwrite a newer one. The
 * selected work order drives whether the commands can run, and Cleanup undoes the message
 * registrations made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class InactiveComponentWorkOrdersViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by ExtractNavigationParameters and kept across refreshes. It feeds the list
        /// request, the configuration fetch, the reschedule cancel request and the navigation
        /// parameters.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Collects the raw service rows from every page before they are wrapped into WorkOrders.
        /// </summary>
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse> _workBasketList;

        /// <summary>
        /// Incremented at the start of each GetWorkBasketDetails call and checked after each await.
        /// For example, a message-driven reload takes version 2 while the first load (version 1) is
        /// still awaiting. When load 1 resumes, 1 != 2, so it returns without touching the lists.
        /// </summary>
        private int _workBasketLoadVersion;

        /// <summary>
        /// Replaced only when a fetch succeeds, so a blank vessel id or a cancelled fetch leaves
        /// the earlier value. SetAdditionalColumns treats null as "job survey code disabled".
        /// </summary>
        private EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails _vesselConfiguration;

        #endregion Fields

        #region Public Properties

        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Set returns true only when the value actually changed. If FromDate moves past
                // ToDate, ToDate is pulled forward to match. That nested set finds the two dates
                // equal, so it does not bounce back. If either date is null, the comparison is
                // false and nothing is adjusted.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (FromDate > ToDate)
                    {
                        ToDate = FromDate;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Mirrors FromDate: a ToDate earlier than FromDate drags FromDate back to the same
                // value.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (ToDate < FromDate)
                    {
                        FromDate = ToDate;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private SpecialisedObservableCollection<WorkBasketDetailResponseViewModel> _workOrders;

        public SpecialisedObservableCollection<WorkBasketDetailResponseViewModel> WorkOrders
        {
            get
            {
                return _workOrders;
            }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }

        private WorkBasketDetailResponseViewModel _selectedWorkOrder;

        public WorkBasketDetailResponseViewModel SelectedWorkOrder
        {
            get
            {
                return _selectedWorkOrder;
            }
            set
            {
                // CanNavigateViewWorkOrder depends on the selection, so every change re-evaluates
                // the commands.
                if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper> _additionalColumnsWrapper;

        public SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        private bool _isJobSurveyCodeVisible = false;

        public bool IsJobSurveyCodeVisible
        {
            get
            {
                return _isJobSurveyCodeVisible;
            }
            set
            {
                Set(() => IsJobSurveyCodeVisible, ref _isJobSurveyCodeVisible, value);
            }
        }

        private bool _isClassCodeVisible = false;

        public bool IsClassCodeVisible
        {
            get
            {
                return _isClassCodeVisible;
            }
            set
            {
                Set(() => IsClassCodeVisible, ref _isClassCodeVisible, value);
            }
        }

        private bool _isAlternativeNumberVisible = false;

        public bool IsAlternativeNumberVisible
        {
            get
            {
                return _isAlternativeNumberVisible;
            }
            set
            {
                Set(() => IsAlternativeNumberVisible, ref _isAlternativeNumberVisible, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _viewWorkOrderCommand;

        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Created lazily on first binding. This is why RaiseCommandChanges checks the
                // backing fields for null, and why Cleanup can null them.
                return _viewWorkOrderCommand
                ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
            }
        }

        private RelayCommand _reportWorkDoneCommand;

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                return _reportWorkDoneCommand
                ?? (_reportWorkDoneCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        private RelayCommand<WorkBasketAdditionalColumnsWrapper> _additionalColumnCheckUncheckedCommand;

        public RelayCommand<WorkBasketAdditionalColumnsWrapper> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // Has no can-execute predicate, so it is always enabled and RaiseCommandChanges
                // does not refresh it.
                return _additionalColumnCheckUncheckedCommand
                ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<WorkBasketAdditionalColumnsWrapper>(SetSelectedColumnsNumber));
            }
        }

        #endregion

        public InactiveComponentWorkOrdersViewModel()
            : base("Work Order on Inactive Component",
                   "Work Order on Inactive Component")
        {
            // The bool payload is ignored by RefreshList. The token is this instance's ID, so only
            // messages aimed at this view reload it.
            Messenger.Default.Register<bool>(this, this.ID, RefreshList);
            // Also reloads whenever anything sends on the shared report-work-done token, whichever
            // view sent it.
            Messenger.Default.Register<bool>(this, "ReportWorkDoneToken", RefreshList);
            if (IsInDesignMode)
            {
            }
        }


        protected override void Initialise()
        {
            // FromDate is set first while ToDate is still null, so no clamping happens. ToDate is
            // the first of the month at 23:59:59, plus one month, minus one day. In a 30-day month
            // that gives the 30th at 23:59:59.
            FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);

            // The same guard appears in GetWorkBasketDetails, so the collection exists whichever
            // runs first.
            if (WorkOrders == null)
            {
                WorkOrders = new SpecialisedObservableCollection<WorkBasketDetailResponseViewModel>(NavigationContext);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before GetViewData, because all three loaders read _vesselId.
            ExtractNavigationParameters(parameter);
            await GetViewData();
        }

        public override void RaiseCommandChanges()
        {
            if (_viewWorkOrderCommand != null)
            {
                _viewWorkOrderCommand.RaiseCanExecuteChanged();
            }

            
            if (_reportWorkDoneCommand != null)
            {
                _reportWorkDoneCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of any other type leaves the previous _vesselId in place.
            var navigationParameter = parameter as Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter;

            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
            }
        }

        private async Task GetViewData()
        {
            // RemoveIsBusy sits in finally, so the busy marker is cleared even when a loader
            // throws. The fresh token goes to the list and configuration loads. The header load
            // takes none.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The three loads run at the same time. WhenAll waits for all of them and passes
                // on any exception after the finally block has run.
                await Task.WhenAll(GetVesselHeaderDetail(), GetWorkBasketDetails(token), GetVesselConfigurationDetails(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes. Only its VesselId is updated.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        private async Task GetWorkBasketDetails(System.Threading.CancellationToken token)
        {
            // Taken before the first await, so any later call makes this load stale.
            var loadVersion = ++_workBasketLoadVersion;
            if (WorkOrders == null)
            {
                WorkOrders = new SpecialisedObservableCollection<WorkBasketDetailResponseViewModel>(NavigationContext);
            }

            if (_workBasketList == null)
            {
                _workBasketList = new List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>();
            }
            // Each load starts from empty. The backing field is cleared directly with a manual
            // change notification, and commands are refreshed once at the end.
            _workBasketList.Clear();
            // CleanupItems runs before Clear so the old item view models are released while they
            // are still in the collection.
            WorkOrders.CleanupItems();
            WorkOrders.Clear();
            _selectedWorkOrder = null;
            RaisePropertyChanged(() => this.SelectedWorkOrder);

            try
            {
                var request = new Common.Model.Marine.PMSWorkBasket.InactiveComponentWorkOrdersRequest
                {
                    VesselId = _vesselId,

                    GetPlannedWorkOrders = true,
                };

                // Stays null until the first page with a result. Only that first page's TotalPages
                // and TotalRecords are recorded.
                int? totalPages = null;
                var pageRequest = new PagedRequest { PageNumber = 1 };

                // With TotalPages = 3, pages 1, 2 and 3 are requested. After page 3 the page
                // number becomes 4, 4 <= 3 is false, and the loop ends.
                do
                {
                    request.PageNumber = pageRequest.PageNumber;
                    // The page size is fixed at 500 rows per request.
                    request.PageSize = 500;

                    var result = await VMService.DataService.SSMarineWorkBasketAPI.GetInactiveComponentWorkOrders(request, token);
                    // Stops as soon as a newer load has started, even partway through the pages.
                    if (loadVersion != _workBasketLoadVersion) return;

                    if (result != null && result.Result != null)
                    {
                        _workBasketList.AddRange(result.Result.ToList());
                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null response ends paging: the next page number is greater than 0, so
                        // the loop condition fails.
                        totalPages = 0;
                    }

                    pageRequest.PageNumber = pageRequest.PageNumber + 1;

               
                }
                while (totalPages != null && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);


            }
            catch (OperationCanceledException)
            {

            }
        

            // Cancellation is swallowed above, so rows gathered so far are still shown if this
            // load is still the current one.
            if (loadVersion != _workBasketLoadVersion) return;

            if (_workBasketList != null && _workBasketList.Any())
            {
                WorkOrders.AddRange(_workBasketList.Select(x => new WorkBasketDetailResponseViewModel(x, NavigationContext)));
                // Going through the setter raises the command changes for the new selection.
                SelectedWorkOrder = WorkOrders.FirstOrDefault();
            }
            // Also runs when nothing was loaded, so the commands reflect the empty selection.
            RaiseCommandChanges();
        }

        private async Task GetVesselConfigurationDetails(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // A blank vessel id skips the fetch and keeps any earlier configuration.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // Runs even after a cancelled fetch, using whatever configuration is currently held.
            SetAdditionalColumns();
        }

        private void SetAdditionalColumns()
        {
            // A new collection on each refresh, so every column starts unselected.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper>();

            var additionalColumns = EnumsHelper.GetValues<WorkBasketAdditionalColumns>();

            foreach (var item in additionalColumns)
            {
                // Job survey code is offered only when a configuration exists and has it enabled.
                if (item == WorkBasketAdditionalColumns.JobSurveyCode && (_vesselConfiguration == null || (_vesselConfiguration != null && !_vesselConfiguration.IsEnableJobSurveyCode)))
                {
                    continue;
                }

                // The tenant description and tenant identifier columns are never offered here.
                if (item == WorkBasketAdditionalColumns.TenantDescription || item == WorkBasketAdditionalColumns.TenantIdentifier)
                {
                    continue;
                }

                // AdditionalColumnText holds the enum's key value. SetSelectedColumnsNumber
                // matches on that text.
                AdditionalColumnsWrapper.Add(new WorkBasketAdditionalColumnsWrapper
                {
                    IsSelected = false,
                    AdditionalColumnText = EnumsHelper.GetKeyValue(item)
                });
            }
        }

        private void SetSelectedColumnsNumber(WorkBasketAdditionalColumnsWrapper selectedItem)
        {
            if (AdditionalColumnsWrapper != null && selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AdditionalColumnText))
            {
                // The count is recounted from every item rather than adjusted by one, so repeated
                // toggles cannot drift.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Count(x => x.IsSelected);

                // Only these three columns have visibility flags. Other columns change only the
                // selected count.
                if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(WorkBasketAdditionalColumns.JobSurveyCode))
                {
                    IsJobSurveyCodeVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(WorkBasketAdditionalColumns.ClassCode))
                {
                    IsClassCodeVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(WorkBasketAdditionalColumns.AlternativeNumber))
                {
                    IsAlternativeNumberVisible = selectedItem.IsSelected;
                }
            }
        }

        private bool CanNavigateViewWorkOrder()
        {
            return SelectedWorkOrder != null;
        }

        private void NavigateViewWorkOrder()
        {
            string workOrderId = null;
            string scheduleTaskId = null;
            string componentId = null;

            // With no selection, all three ids stay null, which blocks navigation below.
            if (SelectedWorkOrder != null)
            {
                workOrderId = SelectedWorkOrder.WorkOrderId;
                scheduleTaskId = SelectedWorkOrder.ScheduleTaskId;
                componentId = SelectedWorkOrder.ComponentId;
            }

            // A work order without a schedule task id is not opened, and nothing is shown to the
            // user.
            if (!string.IsNullOrWhiteSpace(scheduleTaskId))
            {
                // ParentId is this view's ID, the same token this view listens on for refresh
                // messages.
                var navigationParameter = new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                {
                    WorkOrderId = workOrderId,
                    ScheduleTaskId = scheduleTaskId,
                    ComponentId = componentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,   
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameter);
            }
        }

        #region Report Work Done

        private bool CanReportWorkDone()
        {
            // Always enabled. OpenReportWorkDone does nothing itself when there is no selection.
            return true;
        }

        private void ReportWorkDone()
        {
            // A draft reschedule request stops the report here. Even if the user cancels the
            // request, they must start the report again after the list reloads.
            if (CheckIfWorkOrderHasResheduleRequest()) return;

            OpenReportWorkDone();
        }

        private bool CheckIfWorkOrderHasResheduleRequest()
        {
            // Reschedule Request with DRAFT status
            if (SelectedWorkOrder != null && SelectedWorkOrder.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft))
            {
                // Confirm returns straight away and OnConfirm handles the answer later, so this
                // returns true before the user has replied.
                VMService.DialogService.Confirm("The selected work order has a Reschedule request in Draft mode.\n Do you want to cancel the reschedule request?", OnConfirm);
                return true;
            }
            return false;
        }

        private void OnConfirm(bool? result)
        {
            // Only an explicit true cancels. False, or null from a dismissed dialog, does nothing.
            if (result != null && result == true)
            {
                // Started without awaiting. CancelRescheduleRequest reports its own outcome
                // through alerts.
                _ = CancelRescheduleRequest();
            }
        }

        private async Task CancelRescheduleRequest()
        {
            AddIsBusy();
            // Replaces the same current token that GetViewData uses.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new EvraTo.Contracts.Custom.PlannedMaintenance.RescheduleRequest
            {
                PorRequestId = SelectedWorkOrder.PorRequestId,
                PorId = SelectedWorkOrder.PorId,
                VesselId = _vesselId,
                WorkOrderId = SelectedWorkOrder.WorkOrderId
            };

            UpdateResponse<EvraTo.Contracts.Custom.PlannedMaintenance.RescheduleWorkOrderDetail> response = null;
            try
            {
                // A blank PorId skips the call, which leaves response null and shows the failure
                // alert.
                if (!String.IsNullOrWhiteSpace(SelectedWorkOrder.PorId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Alert, "Reschedule request cancelled successfully.");
                // Reloads only the work order list, not the header or the configuration.
                RefreshList(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Reschedule request cancellation failed.");
            }
        }

        /// <summary>
        /// Takes the vessel id and name from the loaded header rather than _vesselId. Both are null
        /// if the header has no vessel detail.
        /// </summary>
        private void OpenReportWorkDone()
        {
            //Create UserMenuItem
            var vesselDetail = new UserMenuItem()
            {
                Identifier = _vesselHeaderDetail?.VesselDetail?.Id,
                DisplayText = _vesselHeaderDetail?.VesselDetail?.Name,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            if (SelectedWorkOrder != null)
            {
                var workOrderId = SelectedWorkOrder.WorkOrderId;
                var componentId = SelectedWorkOrder.ComponentId;
                // Certificate work orders, matched by indication type or by job type, go to the
                // certificate report screen. All others go to the generic report-work-done screen.
                if (SelectedWorkOrder.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates)
                    || SelectedWorkOrder.JobTypeId == EnumsHelper.GetKeyValue(JobType.VesselClassCertificate))
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesReportWorkOrder(NavigationContext, ID, vesselDetail, workOrderId, componentId, null);
                }
                else 
                {
                    // Compares Status with the description text of Closed, not its key value. A
                    // closed order opens the report in edit mode.
                    var isEditReportWorkDone = SelectedWorkOrder.Status == EnumsHelper.GetDescription(JobStatus.Closed);
                    // The screen reached through NavigateReportWorkDone reads these values by
                    // their string keys.
                    var parameters = new Dictionary<string, object>
                    {
                        { "ParentId", ID },
                        { "WorkOrderId", workOrderId },
                        { "ScheduleTaskId", SelectedWorkOrder.ScheduleTaskId },
                        { "EditReportWorkDone", isEditReportWorkDone },

                        { "VesselDetail", vesselDetail }
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameters);
                }
            }
        }

        #endregion Report Work Done

        private void RefreshList(bool obj)
        {
            // Uses a default token, so this reload cannot be cancelled. The load version still
            // makes an older overlapping load give way.
            var task = GetWorkBasketDetails(default(System.Threading.CancellationToken));
        }

        public override void Cleanup()
        {
            // Uses the same two tokens as the constructor, so a cleaned-up view no longer reloads
            // on messages.
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);
            Messenger.Default.Unregister<bool>(this, "ReportWorkDoneToken", RefreshList);

            if (_workBasketList != null)
            {
                _workBasketList.Clear();
                _workBasketList = null;
            }

            if (_workOrders != null)
            {
                // The collection's Cleanup runs before the reference is dropped. The selected item
                // is then cleaned up separately below.
                _workOrders.Cleanup();
                _workOrders = null;
            }

            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_vesselConfiguration != null)
            {
                _vesselConfiguration = null;
            }

            // The commands are dropped, so the lazy getters would build new ones if bound again.
            _additionalColumnCheckUncheckedCommand = null;
            _viewWorkOrderCommand = null;
            _reportWorkDoneCommand = null;

            base.Cleanup();
        }
    }
}
