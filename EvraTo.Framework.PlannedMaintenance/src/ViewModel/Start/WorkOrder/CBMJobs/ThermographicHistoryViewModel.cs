/*
 * Backs a history view for one work order: the ranks assigned to it with their total man-hours,
 * the thermographic readings recorded against it, and the jobs it triggered. The constructor
 * copies the ranks and sums their man-hours right away. It then starts RefreshDetails without
 * waiting, and that runs three service loads in parallel under one shared cancellation token. One
 * of those loads sets a vessel-configuration flag that later decides which HSE assessment screen
 * ViewRWDHseAssessment opens, so that command gives a different result before and after the
 * refresh completes. Cleanup releases the nested view models and collections and drops the cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Holds the loaded history state. Every collection is replaced as a whole rather than edited
    /// in place.
    /// </summary>
    public class ThermographicHistoryViewModel : BaseViewModel
    {
        #region Private Members
        /// <summary>
        /// Set once by the constructor. Its Identifier keys the vessel configuration lookup, and
        /// the same instance is handed to every triggered-job row.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Starts false. It becomes true only after GetVesselConfigurationDetails gets back a
        /// configuration that allows risk assessment. It stays false when no vessel is selected,
        /// the configuration is null, or the load is cancelled.
        /// </summary>
        private Boolean _pmsWorkOrdersCanUseRiskAssessment;

        #endregion

        #region Public Properties

        private ReportWorkOrderViewModel _workOrderDetail;
        /// <summary>
        /// Source of every id used for loading and navigation (PwoId, PwhId, PstId, VesId, PtrId).
        /// This view model cleans it up in CleanupObjects.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        /// <summary>
        /// Stays null unless the work order has at least one rank, so bindings must tolerate a null
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set { Set(() => RankDetails, ref _rankDetails, value); }
        }

        private SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> _thermographicHistoricalData;
        /// <summary>
        /// Assigned a new collection after each load, so bindings see a single property change.
        /// After a completed or cancelled load it holds an empty collection rather than null.
        /// </summary>
        public SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> ThermographicHistoricalData
        {
            get { return _thermographicHistoricalData; }
            set { Set(() => ThermographicHistoricalData, ref _thermographicHistoricalData, value); }
        }

        private Nullable<float> _totalManHours;
        /// <summary>
        /// Null when the work order has no ranks. Otherwise it is the sum of each rank's ManHours;
        /// for example, ranks of 1.5 and 2 hours give 3.5.
        /// </summary>
        public Nullable<float> TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }

        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get { return _triggeredJobs; }
            set { Set(() => TriggeredJobs, ref _triggeredJobs, value); }
        }

        private RelayCommand _rescheduleWorkOrderCommand;
        public RelayCommand RescheduleWorkOrderCommand
        {
            // Created lazily on first read. It is enabled only while CanNavigateRescheduleHistory
            // returns true.
            get { return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory)); }
        }

        private RelayCommand _viewRWDHseAssessmentCommand;

        /// <summary>
        /// Gets the View RWD Hse Assessment Command.
        /// </summary>
        public RelayCommand ViewRWDHseAssessmentCommand
        {
            get
            {
                // Has no can-execute check. The null check and the choice of screen both happen
                // inside ViewRWDHseAssessment.
                return _viewRWDHseAssessmentCommand ?? (_viewRWDHseAssessmentCommand = new RelayCommand(ViewRWDHseAssessment));
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ThermographicHistoryViewModel() : base()
        {
            // Design-time sample data only. No service is called on this path.
            if (base.IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(context);
                ThermographicHistoricalDataViewModel x = new ThermographicHistoricalDataViewModel(new ThermographicHistoricalData() { Remarks = "Remark is good", TcmColor = "#000000", TcmDescription = "Description" }, context);
                ThermographicHistoricalData.Add(x);
                JobsToTriggerViewModel yx = new JobsToTriggerViewModel(new JobsToTrigger() { ConditionColor = "#ABABAB", ConditionDescription = "Description", IntervalName = "N", IntervalValue = 30, JobClassShortCode = "CBM", JobName = "Job name", JobClass = "Class" }, context);
            }
        }

        public ThermographicHistoryViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context)
        {
            WorkOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;
            // Each step of the chain is checked, so a work order without ranks leaves RankDetails
            // and TotalManHours null instead of throwing.
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
            {
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
                TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
            }

            // Called last, so the loads see WorkOrderDetail and _selectedVessel already assigned.
            Initialise();
        }

        #endregion

        #region Methods
        //Initialise the view model.
        private void Initialise()
        {
            // The constructor cannot await, so the task is discarded. Each loader catches its own
            // OperationCanceledException.
            _ = RefreshDetails();
        }

        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A single token is shared by all three loads started below.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The three loads do not depend on each other and run concurrently. Because each
                // one swallows cancellation, WhenAll faults only on other exceptions.
                await Task.WhenAll(GetHistoricalThermographicAnalysisData(cancelToken), GetTriggeredWorkOrderDetail(cancelToken), GetVesselConfigurationDetails(cancelToken));
            }
            finally
            {
                // Decrements the busy count even when a load throws.
                RemoveIsBusy();
            }
        }

        private async Task GetHistoricalThermographicAnalysisData(CancellationToken cancelToken)
        {
            List<ThermographicHistoricalData> result = null;

            try
            {
                // Without a PwoId no request is sent, and the collection ends up empty. PwhId is
                // sent as it is, even when blank.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    GetThermographicHistoricalDataRequest request = new GetThermographicHistoricalDataRequest()
                    {
                        PwoId = WorkOrderDetail.PwoId,
                        PwhId = WorkOrderDetail.PwhId
                    };

                    result = await VMService.DataService.VesselServiceCoreAPI.GetThermographicHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // A null result, an empty result or a cancelled load all lead to the empty branch.
            if (result != null && result.Any())
            {
                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(NavigationContext, result.Select(x => new ThermographicHistoricalDataViewModel(x, NavigationContext)));
            }
            else
            {
                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(NavigationContext);
            }
        }

        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;

            try
            {
                // Unlike the thermographic load, this one needs both PwhId and PwoId to be
                // non-blank.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (jobsData != null && jobsData.Any())
            {
                // Each row receives the same selected vessel instance.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext, jobsData.Select(x => new JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        private Boolean CanNavigateRescheduleHistory()
        {
            // Returns false when WorkOrderDetail is null. NavigateRescheduleHistory relies on this
            // check before it dereferences WorkOrderDetail.
            return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            // Work orders due by operating hours, running hours or condition open the reschedule
            // detail with isReadOnly true. Any other interval type opens it with isReadOnly false.
            Boolean isReadOnly = WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.OperatingHours) ||
                                 WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) ||
                                 WorkOrderDetail.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Conditional);
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, workOrderId: WorkOrderDetail.PwoId, pwhId: WorkOrderDetail.PwhId, isFromReport: false, isReadOnly: isReadOnly);
        }

        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            try
            {
                // With no selected vessel, or a blank Identifier, the flag keeps its previous
                // value.
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    VesselConfigurationDetails vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_selectedVessel.Identifier, cancellationToken);
                    _pmsWorkOrdersCanUseRiskAssessment = vesselConfiguration != null && vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
                }
            }
            catch (OperationCanceledException) { }
        }

        private void ViewRWDHseAssessment()
        {
            // Nothing is opened without a work order.
            if (WorkOrderDetail == null)
            {
                return;
            }
            else if (_pmsWorkOrdersCanUseRiskAssessment)
            {
                // When the vessel allows risk assessment, the linked HSE assessment opens in view
                // mode. It is keyed by the history record PwhId with RWDHistory source types.
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwhId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.RWDHistory),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.RWDHistory),
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, navigationParameters);
            }
            else
            {
                // Otherwise the planned-maintenance HSE view opens, keyed by the work order ids
                // and with this view model's ID as parent, and it has no source type.
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = this.ID,
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(this.NavigationContext, navigationParameters);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanup the memory
        /// </summary>
        public override void Cleanup()
        {
            // Objects are released first, then commands, and the base cleanup runs last.
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup the object
        /// </summary>
        private void CleanupObjects()
        {
            if (_workOrderDetail != null)
            {
                // The work order passed into the constructor is cleaned up here, so the caller
                // must not use it after this view model is cleaned up.
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;

            }

            if (_rankDetails != null)
            {
                _rankDetails.Cleanup();
                _rankDetails = null;
            }

            if (_thermographicHistoricalData != null)
            {
                _thermographicHistoricalData.Cleanup();
                _thermographicHistoricalData = null;
            }

            if (_triggeredJobs != null)
            {
                _triggeredJobs.Cleanup();
                _triggeredJobs = null;
            }

            if (_selectedVessel != null)
            {
                // The vessel reference is only dropped; it is not cleaned up.
                _selectedVessel = null;
            }
        }

        /// <summary>
        /// Cleanup the command
        /// </summary>
        private void CleanupCommands()
        {
            // Commands are only set to null. The lazy getters would build new ones if they were
            // read again.
            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }

            if (_viewRWDHseAssessmentCommand != null)
            {
                _viewRWDHseAssessmentCommand = null;
            }

        }
        #endregion
    }
}
