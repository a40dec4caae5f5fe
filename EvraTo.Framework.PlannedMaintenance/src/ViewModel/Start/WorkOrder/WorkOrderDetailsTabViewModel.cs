/*
 * Loads one planned-maintenance work order and builds the tabs that display it.
 * WorkOrderDetailsTabViewModel keeps the ids and flags from a NavigateWorkOrderViewModel, and on
 * Refresh runs these steps in order: fetch the work order specification, optionally migrate its
 * job layout to a report form, fetch the linked HazOcc count, then rebuild its tab collection. The
 * collection always holds a GeneralDetailsSubTabViewModel. It also gets a report form tab when the
 * work order requires one, and HSE plus safety precaution tabs when the indication type is HSE.
 * GeneralDetailsSubTabViewModel receives the loaded work order and header detail by reference, and
 * on its own Refresh picks a summary view model from the work order's CbtId. The service calls
 * wrap their awaits in AddIsBusy/RemoveIsBusy pairs and share the view model's current
 * cancellation token.
 */
using CefSharp;
using System;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;

using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Forms;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForm;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// Parent tab for one work order. It loads nothing when constructed; data arrives only when
    /// Refresh runs, and the sub-tab collection is replaced on every refresh.
    /// </summary>
    public class WorkOrderDetailsTabViewModel : TabItemViewModel
    {
        #region Fields
        private string _workOrderId;
        private string _vesselId;
        private string _scheduleTaskId;
        private string _componentId;
        private string _jobId;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private TabCollectionViewModel _items;
        private ComponentSearchResponse _componentDetail;
        string _workPlanningId;
        /// <summary>
        /// Set only when the loaded work order's indication type is HSE; RefreshHseSafetyTabs skips
        /// this tab while it is null.
        /// </summary>
        LinkHseAssessmentTabViewModel _linkHseTab;
        SafetyPrecautionsTabViewModel _safetyPrecautionsTab;
        public string _workOrderIndicationTypeId;
        string _workPlanningStatusId;


        #endregion

        #region Properties
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Handed to the summary sub-tab, which passes it on to NonCBMSummarySubTabViewModel.
        /// </summary>
        private System.Action _externalRefreshCall;

        private ReportWorkOrderViewModel _workOrderDetail;

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }
        string _vesselName;
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        #endregion
        #region CTOR
        /// <summary>
        /// Copies the navigation values into fields and sets Parameter to the work order id; the
        /// fields are read later by Refresh and the tab builders.
        /// </summary>
        public WorkOrderDetailsTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, bool isSelected, NavigateWorkOrderViewModel param)
            : base(navigtionContext, "WORK ORDER DETAILS", canChangeTabOnDirty, isSelected)
        {
            _workOrderId = param.WorkOrderId;
            _vesselId = param.VesselId;
            _jobId = param.JobId;
            _componentId = param.ComponentId;
            _scheduleTaskId = param.ScheduleTaskId;
            _headerDetails = param.HeaderDetail;
            Parameter = param.WorkOrderId;
            _vesselName = param.VesselName;
            _componentDetail = param.ComponentDetails;
            _pmsWorkOrdersCanUseRiskAssessment = param.PmsWorkOrdersCanUseRiskAssessment;
            _workPlanningId = param.WorkPlanningId;
            _workPlanningStatusId = param.WorkPlanningStatusId;
            _externalRefreshCall = param.ExternalRefreshCall;
        }
        /// <summary>
        /// Design-time constructor: sample tabs are built only when IsInDesignMode is true, so at
        /// run time Items stays null until Refresh.
        /// </summary>
        public WorkOrderDetailsTabViewModel()
            : base(NavigationContext.DesignContext(), "WORK ORDER DETAILS", false)
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = NavigationContext.DesignContext();
                Items = new TabCollectionViewModel(navigationContext, true, new GeneralDetailsSubTabViewModel(),
                    new WorkOrderAttachmentsSubTabViewModel(),
                    new FormsContainerViewModel(NavigationContext));
                    
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The order matters: every later step reads WorkOrderDetail, so it must be loaded first,
        /// and the sub-tabs are built last so they receive the loaded data. If no data comes back,
        /// WorkOrderDetail keeps its earlier value (null on the first refresh) and the tabs are
        /// still rebuilt.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetWorkOrderDetails();

            if (WorkOrderDetail != null && WorkOrderDetail.ReportFormRequired == true && WorkOrderDetail.ReportFormDataMigrationRequired)
            {
                await CheckForExistingPlannedMaintenanceReports();
            }

            if (WorkOrderDetail != null)
            {
                // GetWorkOrderDetails creates a new view model on every successful load, so these
                // values from the navigation parameter are copied onto each new instance.
                WorkOrderDetail.WorkPlanningId = _workPlanningId;
                WorkOrderDetail.WorkPlanningStatusId = _workPlanningStatusId;
                await GetLinkedHazoccReportedOnJobCount();
            }

            InitialiseSubTabs();
        }
        /// <summary>
        /// Cleans up and drops any existing collection before building a new one, so repeated
        /// refreshes do not stack old sub-tabs.
        /// </summary>
        private void InitialiseSubTabs()
        {
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items = null;
            }

            // The summary tab is created selected and gets the same WorkOrderDetail and header
            // detail instances this class holds, possibly null.
            Items = new TabCollectionViewModel(NavigationContext, true, new GeneralDetailsSubTabViewModel(this.NavigationContext, true, WorkOrderDetail, _headerDetails, _externalRefreshCall));


            if (WorkOrderDetail != null && WorkOrderDetail.ReportFormRequired == true)
            {
                // The report form tab needs a vessel; a minimal preview is built from the id and
                // name in the navigation parameter.
                var _vesselDetails = new VesselPreviewViewModel(NavigationContext, false);
                _vesselDetails.Id = _vesselId;
                _vesselDetails.Name = _vesselName;

                Items.Add(new ViewReportFormTabViewModel(NavigationContext, _vesselDetails, WorkOrderDetail.Entity, null, FormParentTable.Vsl_PMS_WorkOrderAllocation, WorkOrderDetail.PjlId, FormGroupTable.Vsl_PMS_WorkOrderSignature, isRWD: true, isCompleted: true));
           
            }
           
            // The indication type is compared as a key string, so the HSE enum is turned into its
            // key value before the match.
            if (WorkOrderDetail !=null && WorkOrderDetail.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.HSE))
            {
                _linkHseTab = new LinkHseAssessmentTabViewModel(NavigationContext) { Title = "HSE", IsSelected = false };
                Items.Add(_linkHseTab);

                _safetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext) { Title = "Safety Precautions" };
                Items.Add(_safetyPrecautionsTab);
            }

            if (Items != null)
            {
                RefreshHseSafetyTabs();
            }
        }
        /// <summary>
        /// Fetches the work order specification and wraps it in a ReportWorkOrderViewModel. A blank
        /// _workOrderId skips the call, and a cancelled call is swallowed; both leave data null.
        /// Any other exception propagates, but only after the finally block has removed the busy
        /// mark.
        /// </summary>
        private async Task GetWorkOrderDetails()
        {
            AddIsBusy();

            // Replaces the current cancellation token with a fresh one, which is then passed to
            // the service call.
            ReleaseCurrentCancelationToken();
            var _cancel = CreateCurrentCancelationToken();

            ReportWorkOrder data = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderSpecification(_workOrderId, _cancel);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                // The vessel name from navigation is written onto the returned data before it is
                // wrapped.
                data.VesselName = _vesselName;

                WorkOrderDetail = new ReportWorkOrderViewModel(data, NavigationContext);
                // The component-active flag is only set when component details were supplied;
                // otherwise the view model keeps its own default.
                if (_componentDetail != null)
                    WorkOrderDetail.IsComponentActiveWhileRWD = _componentDetail.IsActive;

                WorkOrderDetail.PmsWorkOrdersCanUseRiskAssessment = _pmsWorkOrdersCanUseRiskAssessment;
                // Called only after every flag above has been assigned on the new instance.
                WorkOrderDetail.SetStartMarkDirty();
                
            }
        }
        /// <summary>
        /// Runs only when the work order has a PjlId. It asks the service to migrate the job layout
        /// into a report form. The string result is not used, and cancellation is swallowed. Like
        /// the load step, it replaces the current cancellation token with a new one.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports()
        {
            if (WorkOrderDetail != null && !String.IsNullOrWhiteSpace(WorkOrderDetail.PjlId))
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var _cancel = CreateCurrentCancelationToken();
                
                try
                {
                    string result = await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(WorkOrderDetail.PjlId, _cancel);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Reads the token created by the previous step instead of making a new one, so this call
        /// is tied to the same cancellation as the one before it. It runs only when PMSLibraryJobId
        /// is set.
        /// </summary>
        private async Task GetLinkedHazoccReportedOnJobCount()
        {
            if (WorkOrderDetail != null && !String.IsNullOrWhiteSpace(WorkOrderDetail.PMSLibraryJobId))
            {
                AddIsBusy();
                var _cancel = GetCurrentCancellationToken();
                int result = 0;

                try
                {
                    result = await VMService.DataService.VesselHazoccService.GetLinkedHazoccReportedOnJobCount(new HazoccReportedOnJobRequest { PmsLibraryJobId = WorkOrderDetail.PMSLibraryJobId }, _cancel);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A zero result, including one left by a cancelled call, does not overwrite
                // LinkedHazoccCount, so the view model's existing value stays in place.
                if (result != 0) WorkOrderDetail.LinkedHazoccCount = result;
            }
        }

        /// <summary>
        /// Both tabs receive the same parameter object. It keys them to this job as a PMS-job risk
        /// assessment source and a job safety-precaution source, opens them in view mode, and sets
        /// SkipDefault.
        /// </summary>
        private void RefreshHseSafetyTabs()
        {
            var _param = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                SourceId = _jobId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PMSJob),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.Job),
                IsInViewMode = true,
                SkipDefault = true,
            };

            if (_linkHseTab != null)
            {
                _linkHseTab.Refresh(_param);
            }
            if (_safetyPrecautionsTab != null)
            {
                _safetyPrecautionsTab.Refresh(_param);
            }
        }

        /// <summary>
        /// Tears down the sub-tab collection (item cleanup, clear, collection cleanup) before
        /// releasing the component details and calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            if (_componentDetail != null)
                _componentDetail = null;
                       
            base.Cleanup();
        }
        #endregion   
    }
    /// <summary>
    /// Summary sub-tab. It chooses which summary view model to show based on whether the work order
    /// is condition-based and, if so, on which monitoring type its CbtId names.
    /// </summary>
    public class GeneralDetailsSubTabViewModel : TabItemViewModel
    {
        string _workOrderId;
        string _jobId;
        string _scheduleTaskId;
        string _vesselId;
        string _componentId;

        private System.Action _externalRefreshCall;

        private ReportWorkOrderViewModel _workOrderDetail;

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }
        private WorkOrderHeaderDetailViewModel _headerDetails;

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }
        /// <summary>
        /// Typed as object because it holds one of several unrelated summary view models, or null
        /// when none applies.
        /// </summary>
        private object _summary;

        public object Summary
        {
            get { return _summary; }
            set
            {
                Set(() => Summary, ref _summary, value);
            }
        }
        private string _jobTaskName;

        public string JobTaskName
        {
            get { return _jobTaskName; }
            set
            {
                Set(() => JobTaskName, ref _jobTaskName, value);
            }
        }


        #region CTOR
        /// <summary>
        /// The ids are read from the work order, so when workOrderDetail is null they all stay null
        /// and Parameter becomes null. The work order and header detail are the same instances the
        /// parent tab holds, not copies.
        /// </summary>
        public GeneralDetailsSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, ReportWorkOrderViewModel workOrderDetail, WorkOrderHeaderDetailViewModel headerDetail, System.Action externalRefreshCall)
            : base(navigtionContext, "SUMMARY", canChangeTabOnDirty, true)
        {
            WorkOrderDetail = workOrderDetail;
            if (WorkOrderDetail != null)
                SetPrivateProperties();

            HeaderDetails = headerDetail;
            _externalRefreshCall = externalRefreshCall;
            // Assigned after SetPrivateProperties because _workOrderId only gets its value there.
            Parameter = _workOrderId;
        }
        /// <summary>
        /// Design-time constructor: it builds a sample work order with a fixed CbtId to preview a
        /// CBM summary.
        /// </summary>
        public GeneralDetailsSubTabViewModel()
            : base(NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(NavigationContext.DesignContext()) { CbtId = "GLAS00000002" };
                if (String.IsNullOrWhiteSpace(WorkOrderDetail.CbtId))
                    Summary = new NonCBMSummarySubTabViewModel();
                else
                {
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.ThermographicAnalysis);
                        Summary = new ThermographicWorkOrderDetailsViewModel();
                    }

                    else if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.VibrationAnalysis);
                        Summary = new VibrationWorkOrderDetailsViewModel();
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// An empty CbtId selects the non-CBM summary and clears JobTaskName. Otherwise each known
        /// condition-monitoring key is tested in turn, and a match sets both the task name and the
        /// summary view model. For example, a CbtId equal to the VibrationAnalysis key passes only
        /// the last test and yields a VibrationWorkOrderDetailsViewModel with the vibration
        /// description. A CbtId that matches no key leaves Summary null and JobTaskName unchanged.
        /// </summary>
        public override void Refresh(object parameter)
        {
            // Cleared first so that a work order with an unknown CbtId, or none at all, shows no
            // leftover summary from an earlier refresh.
            Summary = null;

            if (WorkOrderDetail != null)
            {
                if (String.IsNullOrWhiteSpace(WorkOrderDetail.CbtId))
                {
                    JobTaskName = null;
                    Summary = new NonCBMSummarySubTabViewModel(NavigationContext, WorkOrderDetail, HeaderDetails, _externalRefreshCall);
                }
                else
                {
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.ThermographicAnalysis);
                        Summary = new ThermographicWorkOrderDetailsViewModel(NavigationContext, _jobId, _workOrderId, _scheduleTaskId, WorkOrderDetail, HeaderDetails);
                    }
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil);
                        Summary = new FuelOilWorkOrderDetailsViewModel(NavigationContext, _jobId, _workOrderId, _scheduleTaskId, WorkOrderDetail, HeaderDetails);
                    }
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.ParameterAnalysis);
                        Summary = new ParamaeterAnalysisWorkOrderDetailsVIewModel(NavigationContext, _jobId, _workOrderId, _scheduleTaskId, WorkOrderDetail, HeaderDetails);
                    }
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil);
                        Summary = new FuelOilWorkOrderDetailsViewModel(NavigationContext, _jobId, _workOrderId, _scheduleTaskId, WorkOrderDetail, HeaderDetails);
                    }
                    if (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                    {
                        JobTaskName = EnumsHelper.GetDescription(ConditionBasedMonitoringParameters.VibrationAnalysis);
                        Summary = new VibrationWorkOrderDetailsViewModel(NavigationContext, _jobId, _workOrderId, _scheduleTaskId, WorkOrderDetail, HeaderDetails);
                    }
                }                    
            }
        }

        /// <summary>
        /// Copies the work order, job, schedule task, vessel and component ids out of the work
        /// order view model; the CBM summary view models built in Refresh read these fields.
        /// </summary>
        private void SetPrivateProperties()
        {
            _workOrderId    = WorkOrderDetail.PwoId;
            _jobId          = WorkOrderDetail.PjbId;
            _scheduleTaskId = WorkOrderDetail.PstId;
            _vesselId       = WorkOrderDetail.VesId;
            _componentId    = WorkOrderDetail.PtrId;
        }
        public override void Cleanup()
        {
            CleanupObjects();
            base.Cleanup();
        }

        /// <summary>
        /// The work order and header detail cleaned here are the same objects the parent tab passed
        /// in, so after this runs the parent's instances are cleaned too.
        /// </summary>
        private void CleanupObjects()
        {
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (Summary != null)
            {
                Summary = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
