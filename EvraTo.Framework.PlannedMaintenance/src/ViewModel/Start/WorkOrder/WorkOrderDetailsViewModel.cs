/*
 * Loads and shows one work order's reported details, its related jobs, its linked work-planning
 * permits and a history tab chosen by the condition-based monitoring type. The constructor only
 * stores identifiers; a caller then runs RefreshLastReportWorkDoneDetails (lookup by work order
 * id) or RefreshWorkOrderDetails (lookup by history record id). Each refresh first loads the
 * vessel currency if none is cached, then the work order detail, then the work-planning detail,
 * and finally rebuilds History from _cbtId. The detail loaders share fields: the last-report path
 * overwrites _workOrderHistoryId, which the work-planning request then reads, so that loader must
 * run first. Cleanup releases the child view models and clears cached state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs;
using EvraTo.Framework.Resource.Globalization;
using CbmEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// Holds the identifiers given at construction and exposes the loaded detail, related jobs and
    /// history tab for binding; all loaded values are replaced on each refresh.
    /// </summary>
    public class WorkOrderDetailsViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Work order key used only by the last-report lookup and the work-planning request.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// History record key; the history lookup reads it, and the last-report lookup overwrites
        /// it with the PwhId of the detail it loaded.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// Copied from the selected vessel's Identifier and left null when no vessel is given; the
        /// work-planning lookup is skipped while it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// A blank value marks an unplanned work order, which switches both loaders to the
        /// unplanned service calls.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// Compared against the condition-based monitoring enum keys to decide which history view
        /// model History receives; blank means a non-CBM job.
        /// </summary>
        private string _cbtId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Filled lazily by GetVesselCurrency and passed only to the non-CBM history tab; it stays
        /// blank, and is fetched again on the next refresh, when the vessel detail lookup returns
        /// nothing.
        /// </summary>
        private string _currencyId;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// Cleared at the start of every work-planning load, so it never carries a previous work
        /// order's header into a new history tab.
        /// </summary>
        private WorkPlanningDetailForWorkOrderResponse _workPlanningWODetails;
        private bool _showReportForms;

        #endregion

        #region Properties

        /// <summary>
        /// Starts true through its backing field and is switched off only when the view model is
        /// built for a previous work order.
        /// </summary>
        public bool IsOrderQuantityVisible
        {
            get { return _isOrderQuantityVisible; }
            set { Set(() => IsOrderQuantityVisible, ref _isOrderQuantityVisible, value); }
        }

        /// <summary>
        /// Has no setter; the constructor writes the field and raises the change notification
        /// itself.
        /// </summary>
        public bool ShowReportForms
        {
            get { return _showReportForms; }
        }

        /// <summary>
        /// Replaced only when a loader returns at least one related job; an empty or null result
        /// keeps the earlier collection.
        /// </summary>
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs;
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        private bool _isPlannedWorkOrder;
        /// <summary>
        /// True exactly when a schedule task id was supplied to the constructor.
        /// </summary>
        public bool IsPlannedWorkOrder
        {
            get { return _isPlannedWorkOrder; }
            set { Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value); }
        }
        
        private ReportWorkOrderViewModel _workOrderDetail;
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Typed as object because it holds whichever history tab view model matches _cbtId; it is
        /// null when no branch matches or no detail was loaded.
        /// </summary>
        private object _history;
        public object History
        {
            get { return _history; }
            set { Set(() => History, ref _history, value); }
        }

        /// <summary>
        /// The enum description of the monitoring type, null for non-CBM jobs, and the literal
        /// "FluidAnalysisHistory" when RefreshWorkOrderDetails handles lube or fuel oil.
        /// </summary>
        private string _jobTaskName;
        public string JobTaskName
        {
            get { return _jobTaskName; }
            set { Set(() => JobTaskName, ref _jobTaskName, value); }
        }
        private bool _isOrderQuantityVisible = true;

        /// <summary>
        /// Read only when RefreshWorkOrderDetails builds the fluid analysis tab, so it must be set
        /// before that call to reach the tab.
        /// </summary>
        private CbmReportParameter _cbmExternalReportParameters;
        public CbmReportParameter CbmExternalReportParameters
        {
            get { return _cbmExternalReportParameters; }
            set { Set(() => CbmExternalReportParameters, ref _cbmExternalReportParameters, value); }
        }
        #endregion

        #region Commands

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;
        /// <summary>
        /// Created on first access and reused afterwards; Cleanup drops it so a later access
        /// creates a fresh one.
        /// </summary>
        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the identifiers without loading anything; one of the refresh methods must be
        /// awaited afterwards to populate the view.
        /// </summary>
        public WorkOrderDetailsViewModel(INavigationContext context, string workOrderId,string workOrderHistoryId, UserMenuItem selectedVessel, string scheduleTaskId, string cbtId
            , bool showReportForms, bool isPrevoiusWorkOrder = false, bool pmsWorkOrdersCanUseRiskAssessment = false)
            : base(context)
        {
            _workOrderId = workOrderId;
            _workOrderHistoryId = workOrderHistoryId;

            _selectedVessel = selectedVessel;
            if (_selectedVessel != null)
                _vesselId = _selectedVessel.Identifier;

            _scheduleTaskId = scheduleTaskId;
            _cbtId = cbtId;
            // Uses the same blank test as the loaders so the planned flag and the choice of
            // service call agree.
            IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(_scheduleTaskId);
            _showReportForms = showReportForms;
            // Needed because ShowReportForms has no setter that would notify the binding.
            RaisePropertyChanged(() => ShowReportForms);

            // A previous work order hides the order quantity; otherwise the field keeps its
            // default of true.
            if (isPrevoiusWorkOrder)
                IsOrderQuantityVisible = false;

            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
        }

        /// <summary>
        /// Design-time constructor that fills sample values only when IsInDesignMode is true; at
        /// runtime it leaves every property at its default.
        /// </summary>
        public WorkOrderDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsPlannedWorkOrder = true;

                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetail = new ReportWorkOrderViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder
                {
                    WorkDoneDate = DateTime.Now,
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    AfterCondition = "Excellent",
                    BeforeCondition = "Good",
                    Symptom = "Vibration",
                    Reason = "Dry Dock",
                    CommentForReason = "Dry dock.",
                    CounterReading = 200,
                    WorkOrderRanks = new List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderRank>() {
                        new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderRank{ RankDescription = "1st Engineer", ManHours = 10 }
                    },
                    Risks = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk>() {
                        new EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk {
                            RiskDate = DateTime.Now,
                            VesselTaskRiskHazard = "Accidental start of main engine.",
                            ImpactId = "HSETYPE00001",
                            Impact = "Low",
                            LikelehoodId = "HSETYPE00001",
                            Likelihood = "Low",
                            VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                            RnkId = "",
                            Rank = "2ND ENG"
                        }
                    },
                    PartsUsed = new List<SearchPartResponse>
                    {
                      new SearchPartResponse{ PartName="Balancing Cylinder", MakerReferenceNumber = "42",DrawingPosition = "9900", PendingOrderCount=2, QuantityROB=4, Location = "Location1", QuantityRequired = 1, QuantityUsed = 1, Condition="New"}
                    }
                }, context);
                RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context, new List<RelatedJobsDetailResponseViewModel>(){
                    new RelatedJobsDetailResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.RelatedJobsDetailResponse{
                         JobName = "Check of Fan",
                         Interval = 1260,
                         IntervalType = "hours",
                         DueDate = DateTime.Now.AddDays(3),
                         IsJobCompleted = true,
                         ReportFormRequired = true,
                         HSEAssessmentRequired = true,
                         JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                    }, context)
                });

                // This constructor never assigns _cbtId, so it is null here and the non-CBM sample
                // tab is the one created.
                if (string.IsNullOrWhiteSpace(_cbtId))
                {
                    JobTaskName = null;
                    History = new NonCBMHistoryTabViewModel();
                }                    
                else if(_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Thermography))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Thermography);
                    History = new ThermographicHistoryViewModel();
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Vibration))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Vibration);
                    History = new VibrationHistoryViewModel();
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.LubeOil))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.LubeOil);
                    History = new LubeOilHistoryViewModel();
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.FuelOil))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.FuelOil);
                    History = new FuelOilHistoryViewModel();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the latest reported work done for _workOrderId, then its work-planning detail,
        /// then rebuilds History; compared with RefreshWorkOrderDetails it passes false as the
        /// non-CBM tab's fifth argument and sends lube oil and fuel oil both to the fuel oil tab.
        /// </summary>
        public async Task RefreshLastReportWorkDoneDetails()
        {
            // The currency lookup runs before the busy marker is added because it adds and removes
            // its own marker.
            if (string.IsNullOrWhiteSpace(_currencyId))
                await GetVesselCurrency();

            AddIsBusy();
            try
            {
                // Must precede the work-planning load, since it sets _workOrderHistoryId and the
                // planning request is skipped while that id is blank.
                await GetLastReportWorkDoneDetails();
                await GetWorkPlanningWorkOrderDetails();
            }
            finally
            {
                // Removes the busy marker even when a loader throws something other than a
                // cancellation, which then leaves this method before History is rebuilt.
                RemoveIsBusy();
            }

            // Cleared first so that an unmatched _cbtId or a missing detail leaves no tab from an
            // earlier refresh.
            History = null;
            if (WorkOrderDetail != null)
            {
                if (string.IsNullOrWhiteSpace(_cbtId))
                {
                    JobTaskName = null;
                    History = new NonCBMHistoryTabViewModel(NavigationContext, WorkOrderDetail, RelatedJobs, _currencyId, false, true, _pmsWorkOrdersCanUseRiskAssessment)
                    {
                        WorkPlanningHeaderDetail = _workPlanningWODetails
                    };
                }                    
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Thermography))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Thermography);
                    History = new ThermographicHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Vibration))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Vibration);
                    History = new VibrationHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.LubeOil) || _cbtId == EnumsHelper.GetKeyValue(CbmEnum.FuelOil))
                {
                    // Both lube oil and fuel oil keys show the fuel oil description and tab in
                    // this path.
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.FuelOil);
                    History = new FuelOilHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }                
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.ParameterAnalysis))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.ParameterAnalysis);
                    History = new ParameterAnalysisHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
            }
        }

        /// <summary>
        /// Loads the detail of the stored history record, then its work-planning detail, then
        /// rebuilds History; unlike the last-report path it never changes _workOrderHistoryId.
        /// </summary>
        public async Task RefreshWorkOrderDetails()
        {
            if(string.IsNullOrWhiteSpace(_currencyId))
                await GetVesselCurrency();

            AddIsBusy();
            try
            {
                // Always sets WorkOrderDetail, to an empty view model when nothing is found, so
                // the tab selection below still runs.
                await GetWorkOrderHistoryDetails();
                await GetWorkPlanningWorkOrderDetails();

            }
            finally
            {
                RemoveIsBusy();
            }

            // Cleared first so an unmatched _cbtId or a missing detail leaves no stale tab.
            History = null;
            if (WorkOrderDetail != null)
            {
                if (string.IsNullOrWhiteSpace(_cbtId))
                {
                    JobTaskName = null;
                    History = new NonCBMHistoryTabViewModel(NavigationContext, WorkOrderDetail, RelatedJobs, _currencyId, true, showRemarks: true, pmsWorkOrdersCanUseRiskAssessment: _pmsWorkOrdersCanUseRiskAssessment)
                    {
                        WorkPlanningHeaderDetail = _workPlanningWODetails
                    };
                }                    
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Thermography))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Thermography);
                    History = new ThermographicHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.Vibration))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.Vibration);
                    History = new VibrationHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.LubeOil) || _cbtId == EnumsHelper.GetKeyValue(CbmEnum.FuelOil))
                {
                    // Lube oil and fuel oil share one fluid analysis tab here, which also receives
                    // the external report parameters set on this view model.
                    JobTaskName = "FluidAnalysisHistory";
                    History = new FluidAnalysisHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel) { CbmExternalReportParameters = _cbmExternalReportParameters };
                }    
                else if (_cbtId == EnumsHelper.GetKeyValue(CbmEnum.ParameterAnalysis))
                {
                    JobTaskName = EnumsHelper.GetDescription(CbmEnum.ParameterAnalysis);
                    History = new ParameterAnalysisHistoryViewModel(NavigationContext, WorkOrderDetail, _selectedVessel);
                }
            }
        }

        /// <summary>
        /// Returns the transfer-to-office status only in vessel view; elsewhere, or when the call
        /// is cancelled, it returns null.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(System.Threading.CancellationToken token)
        {
            int? status = null;
            
            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return status;
        }

        /// <summary>
        /// A null related job passes a null pst id to the HSE assessment navigation.
        /// </summary>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel relatedJob)
        {
            string pstId = null;
            if (relatedJob != null)
                pstId = relatedJob.PstId;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(NavigationContext, null, pstId);
        }

        /// <summary>
        /// Fetches the stored history record named by _workOrderHistoryId, using the unplanned
        /// service when no schedule task id exists and the planned one otherwise.
        /// </summary>
        private async Task GetWorkOrderHistoryDetails()
        {
            if (string.IsNullOrWhiteSpace(_currencyId))
                await GetVesselCurrency();

            Contracts.Custom.PlannedMaintenance.WorkOrderHistoryDetail data = null;
            // A token built with new CancellationToken() can never be cancelled, so these calls
            // run to completion.
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            try
            {
                // With a blank history id no call is made and data stays null, which leads to the
                // empty detail below.
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    if (string.IsNullOrWhiteSpace(_scheduleTaskId))
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHistoryDetail(_workOrderHistoryId, token);
                    else
                        data = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(_workOrderHistoryId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Unlike the last-report loader this accepts a record whose WorkOrderDetail is null
            // and hands it to the view model as is.
            if (data != null)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(data.WorkOrderDetail, NavigationContext, true, true);
                SetRelatedJobs(data.RelatedJobs);
            }
            else
                WorkOrderDetail = new ReportWorkOrderViewModel(NavigationContext);
        }

        /// <summary>
        /// Fetches the most recent reported work done for _workOrderId, choosing the unplanned or
        /// planned service by the schedule task id.
        /// </summary>
        private async Task GetLastReportWorkDoneDetails()
        {
            Contracts.Custom.PlannedMaintenance.WorkOrderHistoryDetail data = null;
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    if (string.IsNullOrWhiteSpace(_scheduleTaskId))
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWOHistoryDetail(_workOrderId, token);
                    else 
                        data = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryDetails(_workOrderId, token);
                }

            }
            catch (OperationCanceledException)
            {
            }

            // Both the response and its inner detail must exist; otherwise an empty detail view
            // model is created so later steps have an object to work with.
            if (data != null && data.WorkOrderDetail != null)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(data.WorkOrderDetail, NavigationContext, true, true);
                // Updates the shared history id so the work-planning request that follows targets
                // this report.
                _workOrderHistoryId = WorkOrderDetail.PwhId;
                SetRelatedJobs(data.RelatedJobs);
            }                
            else
                WorkOrderDetail = new ReportWorkOrderViewModel(NavigationContext);
        }


        /// <summary>
        /// Builds a new collection from the fetched jobs, each created with the vessel id and
        /// risk-assessment flag and marked as having its HSE assessment added; a null or empty list
        /// leaves RelatedJobs unchanged.
        /// </summary>
        private void SetRelatedJobs(List<Contracts.Custom.PlannedMaintenance.RelatedJobsDetailResponse> relatedJobs)
        {
            if (relatedJobs != null && relatedJobs.Any())
            {
                RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext,
                    relatedJobs.Select(x => new RelatedJobsDetailResponseViewModel(x, NavigationContext, true, _pmsWorkOrdersCanUseRiskAssessment, _vesselId)
                    {
                        HseAssessmentAdded = true
                    }));
            }
        }

        /// <summary>
        /// Creates a temporary vessel header view model for _vesselId, refreshes it and keeps only
        /// its currency; a cancellation is swallowed and leaves _currencyId unchanged.
        /// </summary>
        private async Task GetVesselCurrency()
        {
            AddIsBusy();
            try
            {
                var vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID) { VesselId = _vesselId };
                await vesselHeaderDetails.RefreshDetail();
                if (vesselHeaderDetails != null && vesselHeaderDetails.VesselDetail != null)
                {
                    _currencyId = vesselHeaderDetails.VesselDetail.VesselCurrency;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        
        /// <summary>
        /// Loads the work-planning header for this work order and, when it names a planning record,
        /// the permits linked to it; the header stays null when the vessel id or history id is
        /// blank.
        /// </summary>
        private async Task GetWorkPlanningWorkOrderDetails()
        {
            _workPlanningWODetails = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Cannot be cancelled; the OperationCanceledException handler only covers
            // cancellations raised inside the service calls.
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            var request = new WorkPlanningDetailForWorkOrderRequest
            {
                VesselId = _vesselId,
                WorkOrderHistoryId = _workOrderHistoryId,
                WorkOrderId = _workOrderId
            };

            try
            {
                if(request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.WorkOrderHistoryId))
                {
                    _workPlanningWODetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForWorkOrder(request, token);

                    // Permits are looked up only when the header carries a PpwId and a detail view
                    // model exists to receive them.
                    if(_workPlanningWODetails != null && !string.IsNullOrWhiteSpace(_workPlanningWODetails.PpwId) && WorkOrderDetail!=null)
                    {

                        var cowLinkedPermits = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId,_workPlanningWODetails.PpwId,token);
                        if (cowLinkedPermits != null && cowLinkedPermits.Any())
                        {
                            int counter = 0;
                            // The List constructor enumerates the Select at once, so the
                            // pre-increment numbers permits in order; three permits get the scopes
                            // PermitDetail1, PermitDetail2 and PermitDetail3.
                            WorkOrderDetail.CowLinkedPermits = new List<LinkedWorkPlanningEPermitResponseViewModel>(cowLinkedPermits.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext) { WorkPlanningSharedSizeScope = "PermitDetail"+ ++counter}));
                        }
                        else
                        {
                            // An empty or null permit result clears any permits left on the
                            // detail.
                            WorkOrderDetail.CowLinkedPermits = null;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Balances the AddIsBusy above whether the calls finish, are cancelled or throw.
                RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Calls Cleanup on the detail and related jobs before dropping them, clears the remaining
        /// references and cached header, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (RelatedJobs != null)
            {
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }
            if (_viewHseAssessmentCommand != null)
                _viewHseAssessmentCommand = null;
            if (History != null)
                History = null;
            if (_selectedVessel != null)
                _selectedVessel = null;
            if (_cbmExternalReportParameters != null)
            {
                _cbmExternalReportParameters = null;
            }
            _workPlanningWODetails = null;
            base.Cleanup();
        }
    }
}
