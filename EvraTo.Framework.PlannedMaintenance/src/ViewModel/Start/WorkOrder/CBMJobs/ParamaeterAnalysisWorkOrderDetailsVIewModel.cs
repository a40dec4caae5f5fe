/*
 * Loads and shows one condition-based-monitoring parameter analysis work order. The work order and
 * header arrive from the caller. RefreshDetails then fetches, in parallel from
 * VesselServiceCoreAPI, the vessel job description, the schedule task's standard condition values
 * and the fluid analysis details, and builds the office description from the work order's own
 * text. All three fetches share one cancellation token, and a canceled fetch leaves its properties
 * unchanged. Commands hand off to the navigation services for editing descriptions, conditional
 * triggers and HSE assessments. Cleanup unregisters the message handler, cleans up each child view
 * model and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class ParamaeterAnalysisWorkOrderDetailsVIewModel : BaseViewModel
    {
        #region Private
        private string _workOrderId;
        /// <summary>
        /// Job identifier used to fetch the vessel job description and to open both description
        /// editors. When it is blank, that fetch is skipped and both description commands do
        /// nothing.
        /// </summary>
        private string _jobId;
        private string _scheduleTaskId;
        private string _officeJobDescription;
        /// <summary>
        /// Work order supplied by the caller. Most loading steps read PstId, CbtId, PtrId and the
        /// description text from it, and skip their work when it is null.
        /// </summary>
        private ReportWorkOrderViewModel _workOrderDetail;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private string _vesselJobDescription;
        /// <summary>
        /// Created empty by the full constructor and filled in place by GetFluidAnalysisParameters
        /// with one CBMTaskParameterValueViewModel per returned parameter.
        /// </summary>
        private FuelOilSourceCollectionViewModel _parametersList;
        /// <summary>
        /// Condition bands for the schedule task. They are sorted by FromValue only when the work
        /// order's CbtId is one of the three graph parameter types.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Stacked-bar data derived from StandardValues. It is built only for the Tbn, Visocity and
        /// DielectricConstant parameter types and stays null for every other type.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;

        #endregion Private
        #region Public Properties

        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }
        /// <summary>
        /// Represents the details of the header
        /// </summary>
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }
        /// <summary>
        /// Represents the job description provided by the vessel
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => VesselJobDescription, ref _vesselJobDescription, value); }
        }
        /// <summary>
        /// Gets all the parmeter values
        /// </summary>
        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set { Set(() => ParametersList, ref _parametersList, value); }
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get { return _standardValues; }
            set { Set(() => StandardValues, ref _standardValues, value); }
        }

        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => StandardThresholdList, ref _standardThresholdList, value); }
        }

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get { return _fluidAnalysisDetail; }
            set { Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value); }
        }

        #endregion Public Properties

        #region "Constructor"

        /// <summary>
        /// Constructor to interpret view from design fores
        /// </summary>
        public ParamaeterAnalysisWorkOrderDetailsVIewModel()
        {
            // Sample data for the designer only. At run time this constructor sets no properties,
            // registers no message handler and starts no loading.
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(
                    new ReportWorkOrder()
                    {
                        ApproverRank = "Chief Engineer",
                        OfficeApprovalRequired = true,
                        ResponsibilityRank = "1st Officer",
                        ResponsibleDepartment = "Deck/Navigation",
                    }, NavigationContext.DesignContext());
                HeaderDetails = new WorkOrderHeaderDetailViewModel(new Contracts.Custom.PlannedMaintenance.WorkOrderHeaderDetail()
                {
                    ComponentName = "Main Engine",
                    MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.",
                    JobName = "ME Performance Check",
                    Model = "Model",
                    Designer = "Designer",
                    AlternateNumber = "B100A6",
                    AlternateType = "BGN/UIN"
                }, NavigationContext.DesignContext());
                VesselJobDescription = "This is vessel job description";
                OfficeJobDescription = "*********This is office job description";
                ParametersList = new FuelOilSourceCollectionViewModel();
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new Contracts.Custom.PlannedMaintenance.FluidAnalysisDetails()
                {
                    AnalysedByCompany = "BMI Oiled companies",
                    FuelOilGrade = "A Grade",
                    FuelOilSource = "Source oil details"
                }, NavigationContext.DesignContext());
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        public ParamaeterAnalysisWorkOrderDetailsVIewModel(INavigationContext context, string jobId, string workOrderId, string scheduleTaskId,
            ReportWorkOrderViewModel workOrderDetails, WorkOrderHeaderDetailViewModel headerDetails) : base(context)
        {
            //To get new vessel job description, registering this message from perfomance parameter work detail view
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);

            // The identifiers are stored before Initialise runs, because GetVesselJobDescription
            // reads _jobId as soon as loading starts.
            _jobId = jobId;
            _workOrderId = workOrderId;
            _scheduleTaskId = scheduleTaskId;

            WorkOrderDetail = workOrderDetails;
            // Written straight to the field, so no property-changed notification is raised for
            // HeaderDetails here.
            _headerDetails = headerDetails;

            // ParametersList must exist before Initialise runs. GetFluidAnalysisParameters appends
            // to it and skips the parameters when it is null.
            ParametersList = new FuelOilSourceCollectionViewModel(base.NavigationContext, false, null);

            Initialise();
        }

        #endregion "Constructor"

        #region "Commands"
        /// <summary>
        /// Each command is created on first read and cached in its field. Cleanup nulls these
        /// fields, so a later read would build a new instance.
        /// </summary>
        private RelayCommand _updateOfficeDescriptionCommand;
        public RelayCommand UpdateOfficeDescriptionCommand
        {
            get { return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription)); }
        }

        private RelayCommand _updateVesselDescriptionCommand;
        public RelayCommand UpdateVesselDescriptionCommand
        {
            get { return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription)); }
        }

        private RelayCommand _conditionalTriggerCommand;
        public RelayCommand ConditionalTriggerCommand
        {
            get { return _conditionalTriggerCommand ?? (_conditionalTriggerCommand = new RelayCommand(ConditionalTrigger)); }
        }

        private RelayCommand _viewHseAssessmentCommand;
        public RelayCommand ViewHseAssessmentCommand
        {
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand(ViewHseAssessment)); }
        }
        #endregion

        #region "Private functions"

        /// <summary>
        /// Initialise
        /// </summary>
        /// <returns></returns>
        private void Initialise()
        {
            // The returned task is held only in a local and not awaited. The constructor therefore
            // returns while the three fetches are still running, and the bound properties fill in
            // as each one finishes.
            var taskRefresh = RefreshDetails();
        }

        /// <summary>
        /// Runs for string messages sent under this view model's ID. It reloads only the vessel job
        /// description, and it does so with a freshly created cancellation token instead of going
        /// through RefreshDetails.
        /// </summary>
        private void GetUpdatedVesselJobDescription(string obj)
        {
            AddIsBusy();

            var taskWo = GetVesselJobDescription(CreateCurrentCancelationToken());

            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the office text as the job guideline, then a line break, then the job
        /// description. For example, guideline "Drain sample" and description "Take 200 ml" give
        /// "Drain sample&lt;br/&gt;" followed by the HTML that
        /// SharedFunctions.GetJobDescriptionInHtmlFormat produces for "Take 200 ml". A description
        /// that already begins with "&lt;!DOCTYPE html" is appended as is, and a null one adds
        /// nothing after the break. WorkOrderDetail must not be null; RefreshDetails checks this
        /// before calling.
        /// </summary>
        private string GetOfficeJobDescription()
        {
            string result = WorkOrderDetail.JobGuidelineText + "<br/>";

            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                result += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            else
            {
                result += WorkOrderDetail.JobDescription;
            }

            return result;
        }

        /// <summary>
        /// Opens the description editor in vessel mode (last argument true) for _jobId with the
        /// current vessel text, which may be blank. base.ID is the same token under which the
        /// constructor registered for string messages.
        /// </summary>
        private void UpdateVesselDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, base.ID, _jobId, VesselJobDescription, true);
            }
        }

        /// <summary>
        /// Office mode (last argument false) also needs a non-blank office text. Nothing opens
        /// until OfficeJobDescription has been set, normally at the end of RefreshDetails.
        /// </summary>
        private void UpdateOfficeDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(OfficeJobDescription))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, base.ID, _jobId, OfficeJobDescription, false);
            }
        }

        /// <summary>
        /// Both PtrId and PstId must be non-blank; otherwise the command does nothing and gives no
        /// feedback.
        /// </summary>
        private void ConditionalTrigger()
        {
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PtrId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateConditionalTriggerDailogue(NavigationContext, base.ID, WorkOrderDetail.PtrId, WorkOrderDetail.PstId);
            }
        }

        private async Task RefreshDetails()
        {
            AddIsBusy();

            // Any previous token is released before a new one is created, so the three fetches
            // below all observe the same new token.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The fetches run concurrently, and each one catches its own
                // OperationCanceledException, so cancellation does not fault WhenAll. Any other
                // exception is rethrown here once all three have finished. The finally block still
                // clears the busy state, but the office description is then not set.
                await Task.WhenAll(new List<Task>() { GetVesselJobDescription(cancelToken), GetStandardThresholdValues(cancelToken), GetFluidAnalysisParameters(cancelToken) });
            }
            finally
            {
                RemoveIsBusy();
            }

            // The office text depends only on WorkOrderDetail, which is not fetched here. It is
            // built once the awaited fetches have finished.
            if (WorkOrderDetail != null)
            {
                OfficeJobDescription = GetOfficeJobDescription();
            }
        }

        /// <summary>
        /// Get Standard thresold values
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            // Stays null when WorkOrderDetail or its PstId is missing or when the request is
            // canceled. Every later step checks for null, so nothing is assigned in those cases.
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A non-empty result replaces StandardValues in the order the service returned it.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext,
                    standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            //This following check is for appropriating data in graph for Tbn, Visocity and dielectric constant
            if (WorkOrderDetail != null && standardValues != null &&
                ((WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Tbn)) ||
                (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Visocity)) || 
                (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.DielectricConstant))))
            {
                // For these three parameter types, the collection is rebuilt sorted ascending by
                // FromValue and replaces the one assigned above. If the service returned an empty
                // list, an empty collection is assigned here.
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(
                    x=>new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y=>y.FromValue));

                this.StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new List<MeasurementStats>();
                if (StandardValues != null && StandardValues.Any())
                {
                    int standardCount = StandardValues.Count;
                    // Each band becomes one stacked segment. The first and last bands get a fixed
                    // size of 10. A middle band's size is the next band's FromValue minus its own,
                    // both passed through Convert.ToInt32. Example with FromValues 0, 30 and 70:
                    // band 0 gets size 10 and label ""; band 1 gets size 40 and label "30%"; band
                    // 2 gets size 10 and label "70%". With a single band, only the first branch
                    // runs.
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "",
                                StandardValues[i].ConditionColor, false, true));
                        }
                        else if (i < standardCount - 1)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue),
                                   Convert.ToInt32(StandardValues[i].FromValue) + "%",
                                   StandardValues[i].ConditionColor, false, true));
                        }
                        else if (i == standardCount - 1)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10,
                                   Convert.ToInt32(StandardValues[i].FromValue) + "%",
                                   StandardValues[i].ConditionColor, false, true));
                        }
                    }
                }
                this.StandardThresholdList.Cleanup();
                // The second argument is the entry whose StatName equals the description of
                // CbmStandardCondition.Normal. It is null when no band has that name, and it is
                // always null when stats is empty.
                this.StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Normal)));
            }
        }

        /// <summary>
        /// Get fluid analysis parameters
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            // Unlike the threshold fetch, a canceled request here returns at once.
            FluidAnalysisDetails parameterInformation = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    parameterInformation = await VMService.DataService.VesselServiceCoreAPI.
                        GetFluidAnalysisDetails(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (parameterInformation != null)
            {
                // FluidAnalysisDetail is replaced whenever details come back, even when they carry
                // no parameters.
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(parameterInformation, NavigationContext);
                if (parameterInformation.Parameters != null && parameterInformation.Parameters.Any())
                {
                    if (ParametersList != null)
                    {
                        // Rows are appended to the list created in the constructor rather than
                        // replacing its contents.
                        ParametersList.AddRange(parameterInformation.Parameters.Select(
                            x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                    }
                }
            }
        }

        /// <summary>
        /// Get vessel job description
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            try
            {
                // No request is made for a blank _jobId, so VesselJobDescription keeps its
                // previous value. Otherwise the returned string replaces it, whatever that string
                // is.
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.
                           GetVesselJobDescription(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        /// <summary>
        /// Open HSE Assessment
        /// </summary>
        private void ViewHseAssessment()
        {
            if (WorkOrderDetail == null)
            {
                return;
            }
            // The PmsWorkOrdersCanUseRiskAssessment flag chooses the route. When set, the common
            // linked-assessment view opens with PwoId as the source, the ScheduleTask source type
            // and the Default safety-precaution source. Otherwise the PlannedMaintenance HSE view
            // opens with this view model's ID as parent. Both routes open read-only through
            // IsInViewMode.
            if (WorkOrderDetail.PmsWorkOrdersCanUseRiskAssessment) //PMS chk 
            {
                PMSNavigationParameter pmsRecord = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwoId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.ScheduleTask),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.Default),
                    IsInViewMode = true
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(base.NavigationContext, pmsRecord);
            }
            else //Normal flow
            {
                PMSNavigationParameter pmsRecord = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = base.ID,
                    IsInViewMode = true
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(base.NavigationContext, pmsRecord);
            }
        }

        #endregion "Private functions"

        #region "Navigation"

        public override void Cleanup()
        {
            // Unregistering comes first, so a string message arriving during teardown cannot start
            // a fetch while the children are being released. Each child is then cleaned up and its
            // field nulled, the cached commands are dropped, and base.Cleanup runs last.
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);

            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_parametersList != null)
            {
                _parametersList.Cleanup();
                _parametersList = null;
            }

            if (_standardValues != null)
            {
                _standardValues.Cleanup();
                _standardValues = null;
            }

            if (_standardThresholdList != null)
            {
                _standardThresholdList.Cleanup();
                _standardThresholdList = null;
            }
            if (_fluidAnalysisDetail != null)
            {
                _fluidAnalysisDetail.Cleanup();
                _fluidAnalysisDetail = null;
            }

            if(_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }
            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }
            if (_conditionalTriggerCommand != null)
            {
                _conditionalTriggerCommand = null;
            }
            if (_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
