/*
 * Drives a side panel for a chosen standing work order. On refresh it keeps the chosen trigger
 * entry and shows its job and component names at once. It then loads five things side by side: the
 * work order detail, counts of required spares, the history log, the responsible ranks with their
 * total man hours, and related jobs. Its commands open the spares, job description, report form
 * and history screens from the selected schedule task and vessel. Several properties read plain
 * fields with no setter, so the view only sees a new value when RaisePropertyChanged is called
 * after the field is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class StandingWOSideDetailsViewModel : BaseDetailsViewModel<TriggerStandingWorkOrderViewModel>
    {
        #region Private Properties
        /// <summary>
        /// Set in Refresh and read by every command handler and by GetRelatedJobDetails;
        /// CanViewSpares enables the spares command only while it is set.
        /// </summary>
        private TriggerStandingWorkOrderViewModel _selectedScheduleTask;

        /// <summary>
        /// Taken in Refresh and read only by ViewReportForm as the report form's component id.
        /// </summary>
        private string _componentId;
        private SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> _workOrderHistoryList;
        private string _componentName;
        private string _jobName;
        /// <summary>
        /// The three spare counters are written only by GetSpareDetails and Reset; their properties
        /// have no setters, so each write must be followed by an explicit change notification.
        /// </summary>
        private int _totalRequiredSpares;
        private int _critialSpares;
        private int _robLessThanReqSpares;
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _hoursDetailCollection;
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _RelatedJobsDetailList;
        /// <summary>
        /// ViewHistory and ViewReportForm do nothing while this is null; ViewSpares and
        /// GetRelatedJobDetails pass a null vessel id instead.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Sum of ManHours over HoursDetailCollection, worked out in GetWorkOrderResponsibleRanks.
        /// </summary>
        private float? _totalManHours;
        private WorkOrderDetailViewModel _workOrderDetails;
        /// <summary>
        /// These flags are set true only when their load returns at least one row, and only Reset
        /// sets them false again.
        /// </summary>
        private bool _isSpareDetailsVisible;
        private bool _isRankHoursVisible;
        private RelayCommand _viewSparesCommand;
        private RelayCommand jobDetailsCommand;
        private RelayCommand _viewReportFormCommand;
        private RelayCommand<string> _viewHistoryCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// WorkOrders History Log Data
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> WorkOrderHistoryList
        {
            get => _workOrderHistoryList;
            set => Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
        }

        /// <summary>
        /// Name of the component name
        /// </summary>
        public string ComponentName => _componentName;

        /// <summary>
        /// Which job this component is configured under
        /// </summary>
        public string JobName => _jobName;

        /// <summary>
        /// Total Required Spares
        /// </summary>
        public int TotalRequiredSpares => _totalRequiredSpares;

        /// <summary>
        /// How many spare parts are critical
        /// </summary>
        public int CritialSpares => _critialSpares;

        /// <summary>
        /// How many spare parts needed are greater than of currently on board
        /// </summary>
        public int ROBLessThanReqSpares => _robLessThanReqSpares;
        /// <summary>
        /// how many ranks are required for this job
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> HoursDetailCollection
        {
            get => _hoursDetailCollection;
            set => Set(() => HoursDetailCollection, ref _hoursDetailCollection, value);
        }
        /// <summary>
        /// Related job details
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobsDetailList
        {
            get => _RelatedJobsDetailList;
            set => Set(() => RelatedJobsDetailList, ref _RelatedJobsDetailList, value);
        }
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }
        /// <summary>
        /// Total man hours of all ranks combined
        /// </summary>
        public float? TotalManHours => _totalManHours;

        /// <summary>
        /// Basic details about this work order
        /// </summary>
        public WorkOrderDetailViewModel WorkOrderDetails
        {
            get => _workOrderDetails;
            set => Set(() => WorkOrderDetails, ref _workOrderDetails, value);
        }

        public bool IsSpareDetailsVisible => _isSpareDetailsVisible;

        public bool IsRankHoursVisible => _isRankHoursVisible;

        public RelayCommand ViewSparesCommand
        {
            get
            {
                // Created on first read and reused after that; Refresh raises CanExecuteChanged
                // only once this instance exists.
                return _viewSparesCommand ??
                    (_viewSparesCommand = new RelayCommand(ViewSpares, CanViewSpares));
            }
        }
        public RelayCommand JobDetailsCommand
        {
            get
            {
                // Has no CanExecute check, so it is always enabled; JobDetails does nothing until
                // the work order detail and the selected task are present.
                return jobDetailsCommand ??
                    (jobDetailsCommand = new RelayCommand(JobDetails));
            }
        }
        public RelayCommand ViewReportFormCommand
        {
            get
            {
                // Always enabled; ViewReportForm returns at once while no vessel is selected.
                return _viewReportFormCommand ??
                    (_viewReportFormCommand = new RelayCommand(ViewReportForm));
            }
        }
        public RelayCommand<string> ViewHistoryCommand
        {
            get
            {
                // The string parameter from the view is passed on as the history entry id for the
                // navigation.
                return _viewHistoryCommand ??
                    (_viewHistoryCommand = new RelayCommand<string>(ViewHistory));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor that builds this viewmodel from required parameters
        /// </summary>
        public StandingWOSideDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            // IsVisible is inherited from the base details view model.
            IsVisible = isVisible;
        }
        /// <summary>
        /// Empty constructor for design
        /// </summary>
        public StandingWOSideDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// With a null entity, the loads are skipped and only the spares command is told to query
        /// CanExecute again.
        /// </summary>
        protected override async Task Refresh(TriggerStandingWorkOrderViewModel entity, CancellationToken token)
        {
            if (entity != null)
            {

                // The field is stored before the loads start, because GetRelatedJobDetails reads
                // it directly instead of taking it as a parameter.
                _selectedScheduleTask = entity;
                _jobName = entity.JobName;
                _componentName = entity.ComponentName;
                _componentId = Entity.PtrId;

                // The names are raised before the awaits, so the view shows them while the slower
                // loads are still pending.
                RaisePropertyChanged(() => JobName);
                RaisePropertyChanged(() => ComponentName);
                // Paired with RemoveIsBusy in the finally block, so the busy count drops even when
                // a load throws something other than cancellation. That exception still propagates
                // after the finally block runs.
                AddIsBusy();
                try
                {
                    // The five loads run concurrently and each writes its own fields, so their
                    // order does not matter. A cancelled load returns quietly and leaves its
                    // fields at the values Reset left, rather than failing the whole refresh.
                    var tasks = Task.WhenAll(
                        GetWorkOrderDetails(_selectedScheduleTask.PstId, token),
                        //This also has calculations for critcal parts
                        GetSpareDetails(_selectedScheduleTask.PstId, token),
                        GetWorkOrderHistory(_selectedScheduleTask.PwoId, token),
                        GetWorkOrderResponsibleRanks(_selectedScheduleTask.PstId, token),
                        GetRelatedJobDetails(token)
                        );
                    await tasks;
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Lets the view query CanViewSpares again now that the selected task may have changed;
            // if the view never read the command, there is nothing to notify.
            if (_viewSparesCommand != null)
                ViewSparesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The history and related-jobs lists are emptied in place rather than replaced. Counters,
        /// flags and names go back to zero, false or empty, and every field-backed property is
        /// raised so the view drops the old values.
        /// </summary>
        protected override void Reset()
        {
            _jobName = "";
            _componentName = "";
            if (RelatedJobsDetailList != null)
            {
                RelatedJobsDetailList.CleanupItems();
                RelatedJobsDetailList.Clear();
            }
            if (HoursDetailCollection != null)
            {
                HoursDetailCollection.CleanupItems();
                HoursDetailCollection.Cleanup();
            }
            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
            }
            if (WorkOrderDetails != null)
            {
                // Assigning through the property raises the change notification, so the view
                // clears the detail block.
                WorkOrderDetails = null;
            }
            _isSpareDetailsVisible = false;
            _isRankHoursVisible = false;
            // Reset to zero rather than null, so the total reads 0 until ranks are loaded again.
            _totalManHours = 0f;
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;
            RaisePropertyChanged(() => TotalManHours);
            RaisePropertyChanged(() => JobName);
            RaisePropertyChanged(() => ComponentName);
            RaisePropertyChanged(() => TotalRequiredSpares);
            RaisePropertyChanged(() => CritialSpares);
            RaisePropertyChanged(() => ROBLessThanReqSpares);
            RaisePropertyChanged(() => IsSpareDetailsVisible);
            RaisePropertyChanged(() => IsRankHoursVisible);
        }
        /// <summary>
        /// Does nothing until both a schedule task and a vessel are selected. The task's work
        /// order, schedule task and component ids are passed on, with this view model's ID as the
        /// parent.
        /// </summary>
        private void ViewHistory(string workOrderHistoryId)
        {
            if (_selectedScheduleTask != null && _selectedVessel != null)
            {
                var parameters = new PMSNavigationParameter
                {
                    WorkOrderId = _selectedScheduleTask.PwoId,
                    ScheduleTaskId = _selectedScheduleTask.PstId,
                    ComponentId = _selectedScheduleTask.PtrId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    WorkOrderHistoryId = workOrderHistoryId,
                    SelectedVessel = SelectedVessel
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameters);
            }
        }

        /// <summary>
        /// Does nothing until a vessel is selected. The work order fields fall back to null when
        /// details have not loaded.
        /// </summary>
        private void ViewReportForm()
        {
            if (_selectedVessel == null)
            {
                return;
            }
            // Each WorkOrderDetails field reads null, and the migration flag false, when the
            // detail has not loaded; names come from the selected task.
            var reportFormParameters = new ReportFormParameters
            {
                ParentTable = FormParentTable.WorkOrderDailyLog,
                GroupingId = WorkOrderDetails?.PjlId,      //DailyLogJob PJL_ID
                GroupTable = FormGroupTable.WorkOrder,
                IsDataMigrationRequired = WorkOrderDetails?.ReportFormDataMigrationRequired ?? false,
                VesselName = _selectedVessel.DisplayText,
                ComponentName = _selectedScheduleTask?.ComponentName,
                JobName = _selectedScheduleTask?.JobName,
                VesselId = _selectedVessel.Identifier,
                ComponentId = _componentId,
                WorkOrderId = WorkOrderDetails?.WorkOrderId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportFormParameters);
        }

        /// <summary>
        /// Opens the job description from the loaded detail entity and the task's PjbId, and does
        /// nothing before the detail has loaded.
        /// </summary>
        private void JobDetails()
        {
            if (WorkOrderDetails != null && _selectedScheduleTask != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrderJobDescription(NavigationContext, WorkOrderDetails.Entity, _selectedScheduleTask.PjbId);
            }
        }
        /// <summary>
        /// A blank id or a cancelled call leaves workOrderDetail null, so WorkOrderDetails keeps
        /// whatever value it already had instead of being cleared.
        /// </summary>
        private async Task GetWorkOrderDetails(string scheduleTaskId, CancellationToken token)
        {
            Contracts.Custom.PlannedMaintenance.WorkOrderDetail workOrderDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                {
                    workOrderDetail = await VMService.DataService.VesselServiceCoreAPI.GetStandingWorkOrderDetail(scheduleTaskId, token);
                }
            }
            catch (OperationCanceledException) { }
            if (workOrderDetail != null)
            {
                WorkOrderDetails = new WorkOrderDetailViewModel(workOrderDetail, NavigationContext);
            }
        }
        /// <summary>
        /// Gets spare details related to this work order
        /// </summary>
        private async Task GetSpareDetails(string scheduleTaskId, CancellationToken token)
        {

            // With a blank schedule task id, nothing is changed and no notifications are raised.
            if (!string.IsNullOrWhiteSpace(scheduleTaskId))
            {
                // Zeroed before the await, so an empty or cancelled response publishes zeros
                // rather than the previous task's counts.
                _totalRequiredSpares = 0;
                _critialSpares = 0;
                _robLessThanReqSpares = 0;
                List<Contracts.Custom.PlannedMaintenance.SearchPartResponse> relatedSpareDetail = null;
                try
                {
                    if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                    {
                        relatedSpareDetail = await VMService.DataService.VesselServiceCoreAPI.GetRequiredSparesDetail(scheduleTaskId, token);
                    }
                }
                catch (OperationCanceledException) { }
                if (relatedSpareDetail != null && relatedSpareDetail.Any())
                {
                    // The spare counts are derived from one list. For example, with three parts
                    // where one is critical, one has ROB 2 against 5 required, and one has no ROB
                    // value, the results are total 3, critical 1 and ROB-short 1. The part with a
                    // null ROB is not counted as short.
                    _isSpareDetailsVisible = true;
                    _totalRequiredSpares = relatedSpareDetail.Count;
                    _critialSpares = relatedSpareDetail.Count(x => x.IsCritical == true);
                    _robLessThanReqSpares = relatedSpareDetail.Count(x => x.QuantityROB != null && x.QuantityRequired != null && (x.QuantityROB < x.QuantityRequired));

                }
                // Raised whether or not any spares came back, so the zeroed counters reach the
                // view.
                RaisePropertyChanged(() => TotalRequiredSpares);
                RaisePropertyChanged(() => CritialSpares);
                RaisePropertyChanged(() => ROBLessThanReqSpares);
                RaisePropertyChanged(() => IsSpareDetailsVisible);
            }
        }
        /// <summary>
        /// Returns early when the selected task has a blank work order id, leaving
        /// RelatedJobsDetailList as it was.
        /// </summary>
        private async Task GetRelatedJobDetails(CancellationToken token)
        {
            if (_selectedScheduleTask != null && string.IsNullOrWhiteSpace(_selectedScheduleTask.PwoId))
            {
                return;
            }
            var request = new Contracts.Custom.PlannedMaintenance.RelatedJobsDetailRequest
            {
                ComponentId = _selectedScheduleTask.PtrId,
                IntervaltypeId = EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterInterval),
                VesselId = _selectedVessel?.Identifier,
                WorkOrderId = _selectedScheduleTask.PwoId,
            };
            List<Contracts.Custom.PlannedMaintenance.RelatedJobsDetailResponse> relatedJobDetail = null;
            try
            {
                // Jobs whose type description equals the Planned description skip the service
                // call, so they end with an empty related-jobs list.
                if (request != null && _selectedScheduleTask != null && _selectedScheduleTask.JobTypeDescription != EnumsHelper.GetDescription(JobType.Planned))
                {
                    relatedJobDetail = await VMService.DataService.VesselPMSService.GetRelatedJobsDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }

            // On this path the list is always replaced by a new collection, and it is empty when
            // no rows come back, rather than left null.
            if (relatedJobDetail != null && relatedJobDetail.Any())
            {
                RelatedJobsDetailList = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext, relatedJobDetail.Select(x => new RelatedJobsDetailResponseViewModel(x, NavigationContext)));
            }
            else
            {
                RelatedJobsDetailList = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// A blank work order id returns without touching WorkOrderHistoryList; otherwise it is
        /// replaced by a new collection, filled or empty.
        /// </summary>
        private async Task GetWorkOrderHistory(string workOrderId, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(workOrderId))
            {
                return;
            }
            List<Contracts.Custom.PlannedMaintenance.WorkOrderHistoryLog> data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryLog(new GetWorkOrderHistoryLogRequest
                    {
                        WorkOrderId = workOrderId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            if (data != null && data.Any())
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext, data.Select(x => new WorkOrderHistoryLogViewModel(x, NavigationContext)));
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// When no ranks come back, nothing is changed: HoursDetailCollection, TotalManHours and
        /// IsRankHoursVisible keep their current values.
        /// </summary>
        private async Task GetWorkOrderResponsibleRanks(string scheduleTaskId, CancellationToken token)
        {
            List<Contracts.Custom.PlannedMaintenance.WorkOrderRank> workOrderRanks = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                {
                    workOrderRanks = await VMService.DataService.SSMarineWorkBasketAPI.GetWorkOrderResponsibleRanks(scheduleTaskId, token);
                }
            }
            catch (OperationCanceledException) { }
            if (workOrderRanks != null && workOrderRanks.Any())
            {
                _isRankHoursVisible = true;
                HoursDetailCollection = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, workOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                // Totals the man hours of the new view models; for example, ranks with 2.5 and 4
                // hours give 6.5.
                _totalManHours = HoursDetailCollection.Sum(x => x.ManHours);
                RaisePropertyChanged(() => TotalManHours);
                RaisePropertyChanged(() => IsRankHoursVisible);
            }
        }
        private bool CanViewSpares()
        {
            return _selectedScheduleTask != null;
        }
        /// <summary>
        /// Reads _selectedScheduleTask without a null check, so it relies on the command's
        /// CanViewSpares gate.
        /// </summary>
        private void ViewSpares()
        {
            var parameters = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                ScheduleTaskId = _selectedScheduleTask.PstId,
                VesselId = _selectedVessel?.Identifier,
                ComponentId = _selectedScheduleTask.PtrId,
                WorkOrderId = _selectedScheduleTask.PwoId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrderRequiredSpares(NavigationContext, parameters);
        }
        #endregion

        /// <summary>
        /// Releases the history list, the selected task and the work order detail, nulls their
        /// fields, and then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }

            if (_selectedScheduleTask != null)
            {
                _selectedScheduleTask.Cleanup();
                _selectedScheduleTask = null;
            }
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            base.Cleanup();
        }
    }
}
