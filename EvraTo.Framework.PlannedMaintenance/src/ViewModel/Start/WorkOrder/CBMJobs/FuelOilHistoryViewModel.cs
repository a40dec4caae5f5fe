/*
 * Loads and presents a reported work order together with the jobs it triggers and its landed
 * fluid-analysis items. The constructor takes the work order and selected vessel and builds rank
 * view models from the order's ranks. It copies the work-done and due dates into their report
 * fields, then starts a background refresh without waiting for it. The refresh fetches triggered
 * jobs first and landing details second, sharing one cancellation token, and the bound properties
 * fill in as each call returns. A command opens the reschedule history, and Cleanup releases child
 * view models and drops references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;
using LandingFormItemDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormItemDetail;
using LandingFormDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LandingFormDetailViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class FuelOilHistoryViewModel : BaseViewModel
    {
        /// <summary>
        /// Held only so that each triggered-job view model can be given the same vessel; it is not
        /// exposed as a property.
        /// </summary>
        private UserMenuItem _selectedVessel;
        #region Private Fields
        private List<LandingFormItemDetail> _mappedLandingItems;
        private ReportWorkOrderViewModel _workOrderDetail;
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        #endregion

        #region Public Properties

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            // Every property setter goes through Set with the backing field, so bound views are
            // notified when the value is replaced.
            set => this.Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }

        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get => _rankDetails;
            set => this.Set(() => RankDetails, ref _rankDetails, value);
        }
        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get => _triggeredJobs;
            set => this.Set(() => TriggeredJobs, ref _triggeredJobs, value);
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get => _fluidAnalysisDetail;
            set => this.Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }

        private LandingFormDetailViewModel _landingDetails;
        public LandingFormDetailViewModel LandingDetails
        {
            get => _landingDetails;
            set => this.Set(() => LandingDetails, ref _landingDetails, value);
        }
        #endregion

        #region OnProperty Change Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _rescheduleWorkOrderCommand;
        /// <summary>
        /// The command is created on first access and cached; its can-execute check allows it only
        /// for an order that has been rescheduled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand RescheduleWorkOrderCommand =>
            _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
        #endregion

        #region Constructor
        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads no data.
        /// </summary>
        public FuelOilHistoryViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        /// <summary>
        /// The work order and vessel are written to fields rather than properties, so no change
        /// notification is raised for them. RankDetails is built only when the order has at least
        /// one rank; otherwise it stays null.
        /// </summary>
        public FuelOilHistoryViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context)
        {
            _workOrderDetail = workOrderDetail;
            _selectedVessel = selectedVessel;
            if (WorkOrderDetail != null && WorkOrderDetail.Entity != null && WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
            {
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));
            }
            // Must follow the field assignments above, because Initialise reads WorkOrderDetail.
            Initialise();
        }

        #endregion

        #region Private Methods

        private void Initialise()
        {
            // default(DateTime) serves as "not set": a WorkDoneDate of DateTime.MinValue leaves
            // ReportWorkDoneDate unchanged, while any other date is copied across.
            if (WorkOrderDetail != null && WorkOrderDetail.WorkDoneDate != default(DateTime))
            {
                WorkOrderDetail.ReportWorkDoneDate = WorkOrderDetail.WorkDoneDate;
            }

            if (WorkOrderDetail != null && WorkOrderDetail.DueDate != default(DateTime))
            {
                WorkOrderDetail.RWDDueDate = WorkOrderDetail.DueDate;
            }

            // The task is not awaited, so the constructor returns before any data arrives; the
            // collections and landing details appear later through property notifications.
            var t = RefreshDetails();
        }
        async System.Threading.Tasks.Task RefreshDetails()
        {
            // The busy marker added here is removed in the finally block, so the busy state clears
            // whether the fetches finish, are cancelled or fail.
            AddIsBusy();

            // Any previous token is released before a new one is created, so both fetches below
            // run under this refresh's token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The calls run one after the other. Each one catches its own cancellation, so a
                // cancelled triggered-job fetch still lets the landing fetch start.
                await GetTriggeredWorkOrderDetail(cancelToken);
                await GetLandingFormDetail(cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async System.Threading.Tasks.Task GetLandingFormDetail(System.Threading.CancellationToken token)
        {
            LandingFormDetail detail = null;
            try
            {
                // The service is called only when both VesId and PwhId are non-blank; otherwise
                // detail stays null.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.VesId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId))
                {
                    var request = new FluidAnalysisLandedItemsDetailRequest
                    {
                        VesId = WorkOrderDetail.VesId,
                        PwhId = WorkOrderDetail.PwhId
                    };
                    detail = await VMService.DataService.SSMarineWorkBasketAPI.GetFluidAnalysisLandedItemDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            // A null detail, whether from missing ids, cancellation or an empty service result,
            // sets LandingDetails to null so no earlier landing data remains shown.
            if (detail != null)
            {
                LandingDetails = new LandingFormDetailViewModel(detail, NavigationContext);
            }
            else
            {
                LandingDetails = null;
            }
        }

        private async System.Threading.Tasks.Task GetTriggeredWorkOrderDetail(System.Threading.CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.JobsToTrigger> jobsData = null;
            try
            {
                // Both PwhId and PwoId must be non-blank for the service call; if either is
                // missing, jobsData stays null.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) 
                    && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            // A null or empty result yields an empty collection rather than null, so TriggeredJobs
            // always holds a list after a refresh.
            if (jobsData != null && jobsData.Any())
            {
                // Every job view model receives the vessel passed to the constructor.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext, jobsData.Select((x) => new JobsToTriggerViewModel(x, NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }
        }

        private bool CanNavigateRescheduleHistory()
        {
            return WorkOrderDetail != null && WorkOrderDetail.HasRescheduled;
        }
        private void NavigateRescheduleHistory()
        {
            // Any of the three interval types (RunningHours, OperatingHours or ODOMETER) sets the
            // flag to true; any other interval type id gives false. The flag is passed as the last
            // navigation argument.
            bool isOperatingHours = WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHours)
                || WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.JobIntervalType.OperatingHours)
                || WorkOrderDetail.DueDateIntervalTypeId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Vessel.JobIntervalType.ODOMETER);
            // This relies on the can-execute check having ensured that WorkOrderDetail is not
            // null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, WorkOrderDetail.PwoId, WorkOrderDetail.PwhId, false, isOperatingHours);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Owned objects are released first, then commands, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        private void CleanupObjects()
        {
            // The work order, ranks, triggered jobs and fluid-analysis detail each get their own
            // Cleanup before being nulled. The vessel and landing details further down are only
            // dereferenced.
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_rankDetails != null)
            {
                _rankDetails.Cleanup();
                _rankDetails = null;
            }

            if (_triggeredJobs != null)
            {
                _triggeredJobs.Cleanup();
                _triggeredJobs = null;
            }

            if (_fluidAnalysisDetail != null)
            {
                _fluidAnalysisDetail.Cleanup();
                _fluidAnalysisDetail = null;
            }
       
            if( _selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if(_landingDetails != null)
            {
                _landingDetails = null;
            }
        }
        private void CleanupCommands()
        {
            // Nulling the cached command means a later read of RescheduleWorkOrderCommand would
            // build a new one.
            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }
        }

        #endregion
    }
}
