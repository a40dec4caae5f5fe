/*
 * Loads and shows the details of a condition-based lube oil work order: the vessel and office job
 * descriptions, the task's standard condition values, the fluid analysis results and the
 * supporting notes. The main constructor stores the ids and the work order and header it is given,
 * registers for string messages sent with this instance's ID, and starts RefreshDetails without
 * awaiting it. RefreshDetails runs three service fetches at the same time under one cancellation
 * token, then builds the office description and the supporting notes. The commands open the
 * edit-description, conditional trigger and HSE dialogs through the navigation service, and any
 * string message sent with this ID fetches the vessel description again. Cleanup unregisters that
 * handler, cleans up the child view models it holds and drops the commands.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.Model;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

#endregion Using Directives

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class LubeOilWorkOrderDetailsViewModel : BaseViewModel
    {
        #region State Variables

        /// <summary>
        /// Read in GetVesselJobDescription and both Update*Description methods; while it is null or
        /// whitespace, neither fetch nor navigation happens.
        /// </summary>
        private string _workOrderId;
        private string _jobId;
        /// <summary>
        /// Passed to SupportingNotesViewModel; supporting notes are created only when this is
        /// non-blank.
        /// </summary>
        private string _scheduleTaskId;
        private string _officeJobDescription;
        private ReportWorkOrderViewModel _workOrderDetail;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private SupportingNotesViewModel _supportingNotes;
        private string _vesselJobDescription;
        private FuelOilSourceCollectionViewModel _parametersList;
        /// <summary>
        /// May be assigned twice in one refresh: once unsorted, then again sorted by FromValue for
        /// TBN/TAN work orders.
        /// </summary>
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Created only for TBN/TAN work orders, so it stays null for other condition types.
        /// </summary>
        private BaseStackMeasurementCollection _standardThresholdList;
        private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;

        private RelayCommand _updateOfficeDescriptionCommand;
        private RelayCommand _updateVesselDescriptionCommand;
        private RelayCommand _conditionalTriggerCommand;
        private RelayCommand _viewHseAssessmentCommand;

        #endregion State Variables

        #region Properties

        public string OfficeJobDescription
        {
            get => _officeJobDescription;
            set => Set(() => OfficeJobDescription, ref _officeJobDescription, value);
        }

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        public SupportingNotesViewModel SupportingNotes
        {
            get => _supportingNotes;
            set => Set(() => SupportingNotes, ref _supportingNotes, value);
        }

        public string VesselJobDescription
        {
            get => _vesselJobDescription;
            set => Set(() => VesselJobDescription, ref _vesselJobDescription, value);
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get => _parametersList;
            set => Set(() => ParametersList, ref _parametersList, value);
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> StandardValues
        {
            get => _standardValues;
            set => Set(() => StandardValues, ref _standardValues, value);
        }

        public BaseStackMeasurementCollection StandardThresholdList
        {
            get => _standardThresholdList;
            set => Set(() => StandardThresholdList, ref _standardThresholdList, value);
        }       

        public FluidAnalysisDetailsViewModel FluidAnalysisDetail 
        {
            get => _fluidAnalysisDetail;
            set => Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }        

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Only in design mode does it fill the properties with sample data, and it passes a design
        /// navigation context to the children; at run time this constructor leaves every property
        /// null.
        /// </summary>
        public LubeOilWorkOrderDetailsViewModel()
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder 
                    { 
                          ApproverRank = "Chief Engineer"
                        , OfficeApprovalRequired = true
                        , ResponsibilityRank = "1st Officer"
                        , ResponsibleDepartment = "Deck/Navigation"
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                HeaderDetails = new WorkOrderHeaderDetailViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHeaderDetail
                {
                       ComponentName = "Main Engine"
                     , MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd."
                     , JobName = "ME Performance Check"
                     , Model = "Model"
                     , Designer = "Designer"
                     , AlternateNumber = "B100A6"
                     , AlternateType = "BGN/UIN"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                VesselJobDescription = "This is vessel job description";
                OfficeJobDescription = "*********This is office job description";
                ParametersList = new FuelOilSourceCollectionViewModel();
                
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.FluidAnalysisDetails
                {
                    AnalysedByCompany = "BMI Oiled companies",
                    FuelOilGrade = "A Grade",
                    FuelOilSource = "Source oil details"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// This constructor method is used for initialising the LubeOilWorkOrderDetailsViewModel object.
        /// It takes the navigation context, job id, work order id, schedule task id, work order details,
        /// and header details as input parameters.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="workOrderId">The work order id.</param>
        /// <param name="scheduleTaskId">The schedule task id.</param>
        /// <param name="workOrderDetails">The work order details.</param>
        /// <param name="headerDetails">The header details.</param>
        public LubeOilWorkOrderDetailsViewModel(INavigationContext context, string jobId, string workOrderId, string scheduleTaskId
            , ReportWorkOrderViewModel workOrderDetails, WorkOrderHeaderDetailViewModel headerDetails)
            : base(context)
        {
            // The ID token means only messages sent with this view model's ID reach the handler;
            // the same token and handler are passed to Unregister in Cleanup.
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);
            _jobId = jobId;
            _workOrderId = workOrderId;
            _scheduleTaskId = scheduleTaskId;
            // Set through backing fields, so no property change is raised; these must be set
            // before Initialise, because the fetches read PstId and CbtId from the work order.
            _workOrderDetail = workOrderDetails;
            _headerDetails = headerDetails;
            // Created before Initialise because GetFluidAnalysisParameters appends to this
            // collection and would throw on null.
            ParametersList = new FuelOilSourceCollectionViewModel(NavigationContext, false, null);
            Initialise();
        }

        #endregion Constructor

        #region Command Properties

        public RelayCommand UpdateOfficeDescriptionCommand
        {
            get { return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription)); }
        }

        public RelayCommand UpdateVesselDescriptionCommand
        {
            get { return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription)); }
        }

        public RelayCommand ConditionalTriggerCommand
        {
            get { return _conditionalTriggerCommand ?? (_conditionalTriggerCommand = new RelayCommand(ConditionalTrigger)); }
        }
        public RelayCommand ViewHseAssessmentCommand
        {
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand(ViewHseAssessment)); }
        }
        #endregion Command Properties

        #region Common Methods

        /// <summary>
        /// Initialises the view model.
        /// </summary>
        private void Initialise()
        {
            // The task is discarded, so the constructor returns before any data arrives, and
            // failures other than cancellation are not observed here.
            _ = RefreshDetails();
        }        

        /// <summary>
        /// Gets the updated vessel job description.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void GetUpdatedVesselJobDescription(string obj)
        {
            // The fetch is discarded rather than awaited, so RemoveIsBusy runs once the call
            // reaches its first await, and VesselJobDescription is assigned later.
            AddIsBusy();
            _= GetVesselJobDescription(CreateCurrentCancelationToken());
            RemoveIsBusy();
        }

        /// <summary>
        /// Retrieves the office job description.
        /// </summary>
        private string GetOfficeJobDescription()
        {
            // Guideline text comes first, then a <br/> break, then the job description. A
            // non-blank description that does not already start with "<!DOCTYPE html" is converted
            // by GetJobDescriptionInHtmlFormat; otherwise it is appended unchanged, and a null
            // description adds nothing. For example, guideline "Check oil" and description "Drain
            // sump" give "Check oil<br/>" plus the converted "Drain sump". StartsWith here is
            // case-sensitive, so a lowercase doctype also goes through the conversion.
            string description = WorkOrderDetail.JobGuidelineText + "<br/>";
            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                description += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            else
            {
                description += WorkOrderDetail.JobDescription;
            }
            return description;
        }

        /// <summary>
        /// Sets the supporting notes.
        /// </summary>
        private void SetSupportingNotes()
        {
            // A new notes view model is made on each refresh for the current schedule task id, and
            // Refresh loads its content.
            SupportingNotes = new SupportingNotesViewModel(NavigationContext, _scheduleTaskId);
            SupportingNotes.Refresh();
        }

        /// <summary>
        /// Updates the vessel description.
        /// </summary>
        private void UpdateVesselDescription()
        {
            // Only a job id is needed; the vessel description may be empty. The final true marks
            // this as the vessel description, and false below marks the office one.
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, VesselJobDescription, true);
            }
        }

        /// <summary>
        /// Updates the description of the office.
        /// </summary>
        private void UpdateOfficeDescription()
        {
            // Unlike the vessel edit, this also needs a non-blank office description.
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(OfficeJobDescription))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, OfficeJobDescription, false);
            }
        }
        
        /// <summary>
        /// Handles the conditional trigger navigation to open the conditional dailogue.
        /// </summary>
        private void ConditionalTrigger()
        {
            // Both PtrId and PstId must be present, because the dialog is opened with the two of
            // them.
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PtrId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId)) 
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateConditionalTriggerDailogue(NavigationContext, ID, WorkOrderDetail.PtrId, WorkOrderDetail.PstId);
            }

        }
        #endregion Common Methods

        #region Data Methods

        /// <summary>
        /// Refreshes the details.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // All three fetches below share this single token.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The three fetches run at the same time, and each one swallows
                // OperationCanceledException itself. Any other exception leaves WhenAll, the
                // finally block still clears the busy state, and the office description and
                // supporting-notes steps below are then skipped.
                await Task.WhenAll(GetVesselJobDescription(cancelToken), GetStandardThresholdValues(cancelToken), GetFluidAnalysisParameters(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
           
            // Built from the work order passed to the constructor, so no service call is needed;
            // it runs after the fetches finish.
            if (WorkOrderDetail != null)
            {
                OfficeJobDescription = GetOfficeJobDescription();
            }

            if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
            {
                SetSupportingNotes();
            }
        }

        /// <summary>
        /// Loads the condition bands for the task's PstId and, for TBN or TAN work orders, turns
        /// them into segments of a stacked threshold bar.
        /// </summary>
        private async Task GetStandardThresholdValues(CancellationToken cancelToken)
        {
            // Stays null when there is no PstId or the call was cancelled, and then neither block
            // below runs.
            List<CBMTaskCondition> standardValues = null;
            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // This unsorted collection is used for all condition types, and only when at least one
            // value came back.
            if (standardValues != null && standardValues.Any())
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext
                , standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }

            // This block runs even when an empty list came back; StandardValues then becomes an
            // empty collection and SetData receives no stats.
            if (WorkOrderDetail != null && standardValues != null
                && (WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.TBN)
                || WorkOrderDetail.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.TAN)))
            {
                StandardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(
                    NavigationContext, standardValues.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)).OrderBy(y => y.FromValue));
                StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                List<MeasurementStats> stats = new();
                if (StandardValues != null && StandardValues.Any())
                {
                    int standardCount = StandardValues.Count;
                    // Segment widths come from the sorted FromValues: the first segment has a
                    // fixed width of 10 and no label, each middle segment has the next FromValue
                    // minus its own, and the last has a fixed width of 10. Sorted values 0, 30, 60
                    // and 90 give widths 10, 30, 30 and 10 with labels "", "30%", "60%" and "90%".
                    // A single value gives one segment of width 10.
                    for (int i = 0; i < standardCount; i++)
                    {
                        if (i == 0)
                        {
                            stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, "",  StandardValues[i].ConditionColor));
                            
                        }
                        else
                        {
                            if(i < standardCount-1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, Convert.ToInt32(StandardValues[i + 1].FromValue) - Convert.ToInt32(StandardValues[i].FromValue), Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(StandardValues[i].TcmDescription, 10, Convert.ToInt32(StandardValues[i].FromValue) + "%", StandardValues[i].ConditionColor));
                            }
                        }
                    }
                }
                // The collection is cleaned up before the new stats are set.
                StandardThresholdList.Cleanup();
                // The selected stat is the one named after the ConditionZero description, or null
                // when no band has that name.
                StandardThresholdList.SetData(stats, stats.FirstOrDefault(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.ConditionZero)));
            }
        }

        private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
        {
            // Stays null when there is no PstId or the call was cancelled, and then
            // FluidAnalysisDetail and ParametersList are left unchanged.
            FluidAnalysisDetails result = null;

            try
            {
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisDetails(WorkOrderDetail.PstId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (result != null)
            {
                FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, NavigationContext);
                if (result.Parameters != null && result.Parameters.Any())
                {
                    // The parameters are appended to the collection created in the constructor;
                    // nothing here clears entries added earlier.
                    ParametersList.AddRange(result.Parameters.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext)));                    
                }
            }
        }

        /// <summary>
        /// Retrieves the vessel job description.
        /// </summary>
        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    // On cancellation the assignment is skipped, so the earlier description stays
                    // in place.
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Navigation always happens; pstId is null when there is no work order, and the second
        /// argument is always null.
        /// </summary>
        private void ViewHseAssessment()
        {
            string pstId = null;
            if (WorkOrderDetail != null)
            {
                pstId = WorkOrderDetail.PstId;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(NavigationContext, null, pstId );
        }
        #endregion Data Methods

        #region Clean Up Methods

        /// <summary>
        /// The messenger is unregistered first, so no refetch can start while the children are torn
        /// down; base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        /// <summary>
        /// Each child is cleaned up and then nulled through its backing field, so no property
        /// change notification is raised during teardown.
        /// </summary>
        private void CleanupObjects()
        {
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
        }



        /// <summary>
        /// The fields are only nulled; reading a command property later would create a new command
        /// through its lazy getter.
        /// </summary>
        private void CleanupCommands()
        {
            if (_updateOfficeDescriptionCommand != null)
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
            _viewHseAssessmentCommand = null;
        }

        private void UnregisterMessengers()
        {
            // The type argument, ID token and handler must match the Register call in the
            // constructor for the registration to be removed.
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);
        }

        #endregion Clean Up Methods
    }
}
