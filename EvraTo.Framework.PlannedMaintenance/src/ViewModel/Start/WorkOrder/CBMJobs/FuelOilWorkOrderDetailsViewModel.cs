/*
 * Loads and shows the details of one work order: vessel and office job descriptions, standard
 * condition values and the coloured threshold bar built from them, fluid analysis details and
 * parameters, per-vessel flags that decide whether parameters are visible, and the jobs triggered
 * on completion. The working constructor stores the ids and the supplied work order and header
 * view models, creates an empty ParametersList, and then starts RefreshDetails. RefreshDetails
 * runs five loaders at the same time under one shared cancellation token. Once they finish, it
 * builds the office description, loads supporting notes and sets parameter visibility from results
 * the loaders left in fields. A string message sent under this instance's ID token reloads only
 * the vessel description. Cleanup unregisters that message, cleans up the child view models and
 * drops the cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// ViewModel to show Job details for CBM Job type
    /// </summary>
    public class FuelOilWorkOrderDetailsViewModel : BaseViewModel
    {
        private string _workOrderId;
        /// <summary>
        /// Key for the vessel description request and for both description-update navigations; when
        /// it is blank, all three of those are skipped.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// Supporting notes are only created and refreshed when this value is not blank.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// Set by GetVesselAccessList and read by CheckParameterVisible. It stays false, which
        /// hides parameters, when the vessel has no matching attribute, the request is skipped or
        /// the request is cancelled.
        /// </summary>
        private bool _isEnableLubeOilParameter;
        private bool _isEnableFuelOilParameter;

        #region Property
        /// <summary>
        /// Starts true in the working constructor. SelectParameter sets it to false and
        /// UnSelectParameter sets it back to true.
        /// </summary>
        public bool IsConditionalTriggerSelected
        {
            get => _isConditionalTriggerSelected;
            set => Set(() => IsConditionalTriggerSelected, ref _isConditionalTriggerSelected, value);
        }
        /// <summary>
        /// Written only by CheckParameterVisible, at the end of RefreshDetails.
        /// </summary>
        public bool IsParameterVisible
        {
            get => _isParameterVisible;
            set => Set(() => IsParameterVisible, ref _isParameterVisible, value);
        }
        /// <summary>
        /// Gets or sets the description of the office job to set.
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the master-details of report task info.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the master-details of the header info.
        /// </summary>
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }
        /// <summary>
        /// Gets or sets the supporting notes of the scheduled task.
        /// </summary>
        public SupportingNotesViewModel SupportingNotes
        {
            get => _supportingNotes;
            set => Set(() => SupportingNotes, ref _supportingNotes, value);
        }
        /// <summary>
        /// Gets or sets the description of the vessel job.
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => VesselJobDescription, ref _vesselJobDescription, value); }
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the list of 'FuelOil' Task Parameter values.
        /// </summary>
        public EvraTo.Framework.PlannedMaintenance.ViewModel.Data.FuelOilSourceCollectionViewModel ParametersList
        {
            // Created empty in the constructor. GetFluidAnalysisParameters appends to it rather
            // than replacing it.
            get => _parametersList;
            set => Set(() => ParametersList, ref _parametersList, value);
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the task 'standard' condition values.
        /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            // Replaced as a whole by GetStandardThresholdValues. For FluidAnalysis and Bunker jobs
            // it is sorted ascending by FromValue, and the threshold loop relies on that order.
            get => _standardValues;
            set => Set(() => StandardValues, ref _standardValues, value);
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the computed CBMTaskMeasurement stat.
        /// </summary>
        public BaseStackMeasurementCollection StandardThresholdList
        {
            // Built only when the job's CbtId is FluidAnalysis or Bunker, so for other types it
            // stays null.
            get => _standardThresholdList;
            set => Set(() => StandardThresholdList, ref _standardThresholdList, value);
        }
        /// <summary>
        /// Gets or sets a bound property that maps to the master details of 'fluid analysis'.
        /// </summary>
        public FluidAnalysisDetailsViewModel FluidAnalysisDetail
        {
            get => _fluidAnalysisDetail;
            set => Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }
        #region public List<JobsToTriggerViewModel> JobList

        /// <summary>
        /// Sets and gets the JobList.
        /// This property is used to hold the jobs to be triggered on job completion
        /// </summary>
        public List<JobsToTriggerViewModel> JobList
        {
            // Filled by GetConditionalTriggerData. It remains null when that call returns null or
            // is cancelled.
            get => _jobList; set => Set(() => JobList, ref _jobList, value);
        }

        #endregion public List<JobsToTriggerViewModel> JobList
        #endregion

        #region Constructor
        /// <summary>
        /// The parameterless constructor fills sample data only in design mode. Outside design mode
        /// it leaves every property at its default and loads nothing.
        /// </summary>
        public FuelOilWorkOrderDetailsViewModel() : base()
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder() { ApproverRank = "Chief Engineer", OfficeApprovalRequired = true, ResponsibilityRank = "1st Officer", ResponsibleDepartment = "Deck/Navigation" }, NavigationContext.DesignContext());
                HeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail() { ComponentName = "Main Engine", MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.", JobName = "ME Performance Check", Model = "Model", Designer = "Designer", AlternateNumber = "B100A6", AlternateType = "BGN/UIN" }, NavigationContext.DesignContext());
                VesselJobDescription = "This is vessel job description";
                OfficeJobDescription = "*********This is office job description";
                ParametersList = new FuelOilSourceCollectionViewModel();
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new FluidAnalysisDetails() { AnalysedByCompany = "BMI Oiled companies", FuelOilGrade = "A Grade", FuelOilSource = "Source oil details" }, NavigationContext.DesignContext());
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FuelOilWorkOrderDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The NavigationContext to use for by the ViewModel.</param>
        /// <param name="jobId">The id of the job to list details for.</param>
        /// <param name="workOrderId">The work order id for the product to use.</param>
        /// <param name="scheduleTaskId">The id of the scheduled task.</param>
        /// <param name="workOrderDetails">The report work order to show header, job details.</param>
        /// <param name="headerDetails">The header details of the work order.</param>
        public FuelOilWorkOrderDetailsViewModel(INavigationContext context, string jobId, string workOrderId, string scheduleTaskId, ReportWorkOrderViewModel workOrderDetails, WorkOrderHeaderDetailViewModel headerDetails)
            : base(context)
        {
            // The messenger token is this instance's ID, so only messages sent with that token
            // reach this handler. The same ID is passed to the description-update navigation.
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);
            _jobId = jobId;
            _workOrderId = workOrderId;
            _scheduleTaskId = scheduleTaskId;
            // Assigned to the backing fields, so no change notification is raised. They must be
            // set before Initialise because every loader reads WorkOrderDetail.
            _workOrderDetail = workOrderDetails;
            _headerDetails = headerDetails;
            // Has to exist before Initialise, because GetFluidAnalysisParameters adds parameters
            // only when ParametersList is not null.
            ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, false, null);
            IsConditionalTriggerSelected = true;
            // Starts the asynchronous refresh, which is not awaited, so the constructor returns
            // while data is still loading. Results reach the view through the property setters.
            Initialise();
        }
        #endregion
        #region Commands
        /// <summary>
        /// Command Defined for 'Update office job description' action.
        /// </summary>
        public RelayCommand UpdateOfficeDescriptionCommand => _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription));
        /// <summary>
        /// Command Defined for the 'UpdateVesselJobDescription' action.
        /// </summary>
        public RelayCommand UpdateVesselDescriptionCommand => _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription));
        /// <summary>
        /// Command Defined for the 'ViewHSEAssessment' action.
        /// </summary>
        public RelayCommand ViewHseAssessmentCommand => _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand(ViewHseAssessment));

        /// <summary>
        /// Command Defined for 'Parameter seelected' action.
        /// </summary>
        public RelayCommand ParameterSelectedCommand => _parameterSelectedCommand ?? (_parameterSelectedCommand = new RelayCommand(SelectParameter));
        /// <summary>
        /// Command Defined for 'Parameter unseelected' action.
        /// </summary>
        public RelayCommand ParameterUnSelectedCommand => _parameterUnSelectedCommand ?? (_parameterUnSelectedCommand = new RelayCommand(UnSelectParameter));

        #endregion
        #region Object fields

        private List<JobsToTriggerViewModel> _jobList;
        private RelayCommand _updateOfficeDescriptionCommand;
        private RelayCommand _updateVesselDescriptionCommand;
        private RelayCommand _viewHseAssessmentCommand;
        private RelayCommand _parameterSelectedCommand;
        private RelayCommand _parameterUnSelectedCommand;

        private bool _isConditionalTriggerSelected;
        private bool _isParameterVisible;
        private string _officeJobDescription;
        private ReportWorkOrderViewModel _workOrderDetail;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private SupportingNotesViewModel _supportingNotes;
        private string _vesselJobDescription;
        private FuelOilSourceCollectionViewModel _parametersList;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        private BaseStackMeasurementCollection _standardThresholdList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;
        #endregion

        #region Methods
        /// <summary>
        /// Method to init settings, if any and call refresh.
        /// </summary>
        private void Initialise()
        {
            // The task returned by RefreshDetails is not awaited here.
            RefreshDetails();
        }
        private void GetUpdatedVesselJobDescription(string obj)
        {
            // The message content is ignored. Only the vessel description is fetched again, using
            // a token from CreateCurrentCancelationToken.
            AddIsBusy();
            GetVesselJobDescription(CreateCurrentCancelationToken());
            RemoveIsBusy();
        }
        private string GetOfficeJobDescription()
        {
            // The result is the guideline text, then "<br/>", then the description. For example,
            // guideline "Check filters" with description "Drain tank" gives "Check filters<br/>"
            // followed by the output of SharedFunctions for "Drain tank". A description that
            // starts with "<!DOCTYPE html", or one that is blank, is appended unchanged. A null
            // guideline adds nothing before "<br/>".
            string officeDescription = WorkOrderDetail.JobGuidelineText + "<br/>";
            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                officeDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            else
            {
                officeDescription += WorkOrderDetail.JobDescription;
            }
            return officeDescription;
        }
        private void SetSupportingNotes()
        {
            // A new notes view model is created on each call, and Refresh loads its content for
            // the scheduled task id.
            SupportingNotes = new SupportingNotesViewModel(NavigationContext, _scheduleTaskId);
            SupportingNotes.Refresh();
        }
        private void UpdateVesselDescription()
        {
            // The vessel edit opens whenever a job id is present, even with an empty description.
            // The office edit below also needs a non-blank description. The last argument is true
            // for the vessel description and false for the office description.
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, VesselJobDescription, true);
            }
        }
        private void UpdateOfficeDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(OfficeJobDescription))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, OfficeJobDescription, false);
            }
        }
        /// <summary>
        /// Refreshes the settings info and view.
        /// </summary>
        private async Task RefreshDetails()
        {
            //Get job description
            AddIsBusy();
            //We release the old token and create a new one rather than just using the same token because it may be canceled already.
            ReleaseCurrentCancelationToken();
            // All five loaders share this one token, so cancelling it stops them all. Each loader
            // catches OperationCanceledException, so WhenAll still completes normally after a
            // cancellation.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The loaders run at the same time and write to separate properties and fields.
                // Any other exception from a loader is rethrown by WhenAll after the finally
                // block, and the steps after it are then skipped.
                await Task.WhenAll(
                    GetVesselJobDescription(cancelToken),
                    GetStandardThresholdValues(cancelToken),
                    GetFluidAnalysisParameters(cancelToken),
                    GetVesselAccessList(cancelToken),
                    GetConditionalTriggerData(cancelToken)
                    );
            }
            finally
            {
                // The finally block clears the busy state even when a loader throws.
                RemoveIsBusy();
            }
            // These steps must wait for WhenAll. CheckParameterVisible needs ParametersList from
            // the fluid analysis loader and the flags from GetVesselAccessList.
            if (WorkOrderDetail != null) { OfficeJobDescription = GetOfficeJobDescription(); }
            // Get Supporting notes
            if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
            {
                SetSupportingNotes();
            }
            CheckParameterVisible();
        }

        private void CheckParameterVisible()
        {
            // A FluidAnalysis job uses the fuel oil flag, and any other CbtId uses the lube oil
            // flag. For example, a FluidAnalysis job with three parameters and the fuel oil flag
            // true is visible. An empty or null parameter list always gives false, whatever the
            // flags are.
            if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.FluidAnalysis.GetKeyValue())
            {
                IsParameterVisible = ParametersList != null && ParametersList.Any() ? _isEnableFuelOilParameter : false;
            }
            else
            {
                IsParameterVisible = ParametersList != null && ParametersList.Any() ? _isEnableLubeOilParameter : false;
            }
        }

        private async Task GetConditionalTriggerData(CancellationToken token)
        {
            List<JobsToTrigger> result = null;
            try
            {
                // Triggered jobs are looked up by the work order's PstId and PtrId.
                result = await VMService.DataService.VesselServiceCoreAPI.GetConditionalTriggeredJobs(new GetConditionalTriggeredJobsRequest() { PstId = WorkOrderDetail.PstId, PtrId = WorkOrderDetail.PtrId }, token);
            }
            catch (OperationCanceledException) { }// fail silently
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Each returned job is wrapped in its own view model, and the list replaces
                // JobList.
                JobList = result.Select(x => new JobsToTriggerViewModel(x, NavigationContext)).ToList();
            }
        }

        private async Task GetVesselAccessList(CancellationToken token)
        {
            // Both attribute types are requested in a single call.
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.LubOilParam,
                VesselSpecificAttributeType.FuelOilParam,
            };
            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                // When VesId is blank, no request is made, and both flags keep their current
                // values.
                if (!string.IsNullOrWhiteSpace(_workOrderDetail.VesId))
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = _workOrderDetail.VesId, AttributeType = permissionList }, token);
            }
            catch (OperationCanceledException) { }

            // Each flag comes from the first attribute whose VlkIdLookupCode equals that type's
            // key value. A match without AttributeDetail gives false. When there is no match, the
            // flag is left unchanged.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.LubOilParam.GetKeyValue()))
            {
                VesselSpecificAttribute VesselAttribute = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.LubOilParam.GetKeyValue());
                _isEnableLubeOilParameter = VesselAttribute != null && VesselAttribute.AttributeDetail != null ? VesselAttribute.AttributeDetail.AttributeBoolValue : false;
            }
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.FuelOilParam.GetKeyValue()))
            {
                VesselSpecificAttribute VesselAttribute = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.FuelOilParam.GetKeyValue());
                _isEnableFuelOilParameter = VesselAttribute != null && VesselAttribute.AttributeDetail != null ? VesselAttribute.AttributeDetail.AttributeBoolValue : false;
            }
        }
        /// <summary>
        /// Downloads the 'standard' values for this job if any is set.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            List<CBMTaskCondition> standardValues = null;
            try
            {
                // No request is made without a work order and a non-blank PstId, and
                // StandardValues is then left unchanged.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            // This first assignment keeps the order the service returned. Types other than
            // FluidAnalysis and Bunker keep this order.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            // Preparing Fuel Oil Standard threshold list
            if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.FluidAnalysis.GetKeyValue() || WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.Bunker.GetKeyValue())
            {
                if (standardValues != null)
                {
                    StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));
                }
                // A new threshold collection is created on each call, so older data is not carried
                // into it.
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new List<MeasurementStats>();
                if (StandardValues != null && StandardValues.Any())
                {
                    var standardCount = StandardValues.Count;
                    // The first segment has a fixed width of 10 and an empty label. Middle
                    // segments are as wide as the gap to the next FromValue and are labelled with
                    // their own FromValue plus "%". The last segment has width 10 and its own
                    // label. For example, FromValues 0, 20 and 50 give widths 10, 30 and 10 with
                    // labels "", "20%" and "50%". A single value produces only the first segment.
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "", StandardValues[i].ConditionColor, isFuelOil: true));
                        }
                        else
                        {
                            if (i < standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription,
                           Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue),
                                    Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor, isFuelOil: true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, Convert.ToInt32(StandardValues[i].FromValue) + "%",
                                  StandardValues[i].ConditionColor, isFuelOil: true));
                            }
                        }
                    }
                }
                // SetData receives all the segments, plus the one whose StatName equals the
                // description of CbmStandardCondition.Unknown, or null when no segment matches.
                StandardThresholdList.Cleanup();
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == CbmStandardCondition.Unknown.GetDescription()));
            }
        }
        /// <summary>
        /// Downloads the fluid analysis data and the parameters values for them.
        /// </summary>
        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            FluidAnalysisDetails result = null;
            try
            {
                // No request is made without a work order and a non-blank PstId.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisDetails(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException) { } //fail silently

            if (result != null)
            {
                // FluidAnalysisDetail is replaced only when the service returns a result.
                // Otherwise it keeps its previous value.
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);

                if (result.Parameters != null && result.Parameters.Any())
                {
                    // Each returned parameter is wrapped in a view model and appended to the
                    // existing list.
                    if (ParametersList != null)
                        ParametersList.AddRange(result.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));
                }
            }
        }
        /// <summary>
        /// Downloads the description for this vessel job.
        /// </summary>
        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            try
            {
                // When the job id is blank, or the request is cancelled, VesselJobDescription
                // keeps its previous value.
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    var result = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken);
                    VesselJobDescription = result;
                }
            }
            catch (OperationCanceledException) { }
        }
        private void ViewHseAssessment()
        {
            // When there is no work order, the HSE view is opened with a null pstId. The other
            // identifying arguments are always null.
            string pstId = null;
            if (WorkOrderDetail != null) { pstId = WorkOrderDetail.PstId; }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(NavigationContext, wpoId: null, pstId: pstId, jobName: null, model: null);
        }
        private void SelectParameter()
        {
            // Selecting a parameter turns the conditional trigger selection off, and
            // UnSelectParameter turns it back on.
            IsConditionalTriggerSelected = false;
        }

        private void UnSelectParameter()
        {
            IsConditionalTriggerSelected = true;
        }
        #region Destructors
        /// <summary>
        /// Called by the cleanup code the base has to dispose of un managed resources
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering first stops a late message from reloading the description while child
            // objects are being cleaned up.
            UnregisterMessengers();
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }
        private void CleanupObjects()
        {
            // Each child is cleaned up and its backing field set to null directly, so no property
            // change notifications are raised.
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
            if (_supportingNotes != null)
            {
                _supportingNotes.Cleanup();
                _supportingNotes = null;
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
            if (_jobList != null)
            {
                // Clearing JobList only empties the list. The JobsToTriggerViewModel items are not
                // cleaned up one by one.
                _jobList.Clear();
                _jobList = null;
            }
        }
        private void CleanupCommands()
        {
            // After these fields are set to null, the next read of a command property creates a
            // new command.
            if (_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }
            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }
            if (_parameterSelectedCommand != null)
            {
                _parameterSelectedCommand = null;
            }
            if (_parameterUnSelectedCommand != null)
            {
                _parameterUnSelectedCommand = null;
            }
        }
        private void UnregisterMessengers()
        {
            // This uses the same message type, token and handler as the registration in the
            // constructor, so it removes exactly that subscription.
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);
        }
        #endregion
        #endregion
    }
}
