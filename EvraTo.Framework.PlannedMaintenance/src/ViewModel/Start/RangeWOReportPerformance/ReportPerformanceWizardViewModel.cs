/*
 * Runs the range work order "Report Performance" wizard, where five steps edit one shared
 * ReportPerformanceRangeWODetailViewModel held in SharedData. RefreshAsync reads a parameter
 * dictionary into private fields and sets the title. It then loads data in three stages: vessel
 * header, top parent component and vessel attributes in parallel; then header, component and
 * actual details in parallel; then associated jobs, revisit history and any saved report, one
 * after another. Later stages read fields that earlier stages fill, so the order matters. Finish
 * acknowledges, closes, or validates and saves, and SaveAsDraft saves as a draft. The result of a
 * save comes back through the SaveExecuted event, whose handler broadcasts messenger
 * notifications, uploads attachments and closes the wizard.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    /// <summary>
    /// The generic argument is the type of SharedData, the one object that every step created in
    /// CreateItems reads and writes.
    /// </summary>
    public class ReportPerformanceWizardViewModel : WizardViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region Properties
        /// <summary>
        /// Read from the "PercentageValue" parameter, or 0 when that key is absent. It is copied
        /// into SharedData.MaxCounterExtentionPercentage and into the step parameters.
        /// </summary>
        private int _maximumPercentageValue;
        /// <summary>
        /// Read from the "MonthValue" parameter, or 0 when absent. It goes to
        /// SharedData.MaximumExtensionMonths and to the step parameters as MaxExtensionMonths.
        /// </summary>
        private int _maximumExtendedMonths;
        /// <summary>
        /// When true, Next moves forward without validating the step and skips the attachment
        /// check. It also selects the view-only branches in RefreshAsync and
        /// GetRescheduleDetailsForEdit.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Filled by GetRevisitHistory. The first entry's RevisitComment is copied onto a saved
        /// report loaded for editing, and the whole list goes to the steps.
        /// </summary>
        private List<ReviseRescheduleHistory> _reviseRescheduleHistory;

        /// <summary>
        /// Starts as the "WorkOrderId" parameter. GetAssociatedJobs can replace it with the PwoId
        /// of a selected job, while _selectedWorkOrderId keeps the passed id. Header and actual
        /// details load before that replacement; the edit lookup, the new SharedData and
        /// AcknowledgeAsync use the replaced value.
        /// </summary>
        private string _workOrderId;
        private string _selectedWorkOrderId;
        /// <summary>
        /// Null when the "RescheduleStatus" key is missing, and also when it is New,
        /// Reschedule_Review_Rejected or Reschedule_Review_Returned. A null value means a report is
        /// started from scratch.
        /// </summary>
        private string _rescheduleStatusId;
        private string _vesselId;
        /// <summary>
        /// Used as a messenger token, so the wizard can tell whoever opened it that a save or an
        /// acknowledgement succeeded.
        /// </summary>
        private string _parentId;
        private string _systemAreaId;
        private DateTime _dueDate;
        private string _scheduleTaskId;
        /// <summary>
        /// Optional "PorId" parameter. GetRescheduleDetailsForEdit uses it as both PorId and
        /// PorRequestId when the header details carry none.
        /// </summary>
        private string _porId;
        private string _componentId;
        /// <summary>
        /// Top parent of _componentId, set by GetParentComponent in the first loading stage.
        /// Component details, the hierarchy and the associated job request all use it.
        /// </summary>
        private string _parentComponentId;
        private string _parentSystemAreaId;
        private string _frequencyTypeId;
        /// <summary>
        /// Upper end of the range. It is sent as IntervalToValue in the associated job request and
        /// as IntervalValue in the step parameters.
        /// </summary>
        private int? _frequencyValue;
        /// <summary>
        /// Lower end of the range. It is sent as IntervalValue in the associated job request.
        /// </summary>
        private int? _fromFrequencyValue;
        /// <summary>
        /// Acknowledge mode changes the title, makes Finish call AcknowledgeAsync, and is passed to
        /// the summary step.
        /// </summary>
        private bool _isAcknowledged;
        /// <summary>
        /// Jobs returned by GetAssociatedJobsToReschedule, with their requested and new to-values
        /// reset to the originals. The list is handed to the detail step.
        /// </summary>
        private List<RescheduleMappedWODetail> _jobs;

        /// <summary>
        /// Built in RefreshAsync only when the report has no saved risk assessment rows.
        /// CreateItems then puts it on the risk assessment step.
        /// </summary>
        private RiskAssessmentViewModel _defaultRiskAssessment;
        /// <summary>
        /// Kept in a field so SaveAsDraft can push the risk assessment data into SharedData even
        /// when another step is current.
        /// </summary>
        private ReportPerformanceRAWizardStepViewModel _riskAssessmentStep;
        /// <summary>
        /// Maximum-reschedule-attempt settings for the vessel. GetAssociatedJobs uses them to limit
        /// which job can be selected.
        /// </summary>
        private List<VesselAttributeSpecificValue> _vesselSpecificAttributes;

        #endregion

        /// <summary>
        /// Holds the header of the top parent component (loaded with _parentComponentId), not the
        /// header of the component that was passed in. Set raises a change notification only when
        /// the value differs.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        /// <summary>
        /// GetHeaderDetails always assigns a view model, an empty one if loading fails, so
        /// HeaderDetails is non-null once the second loading stage ends.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }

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

        /// <summary>
        /// Ordered by descending Index, or null when the service returns nothing.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        /// <summary>
        /// Like HeaderDetails, always assigned after the second loading stage, falling back to an
        /// empty view model.
        /// </summary>
        public RescheduleActualDetailsViewModel ActualDetails
        {
            get
            {
                return _actualDetails;
            }
            set
            {
                Set(() => ActualDetails, ref _actualDetails, value);
            }
        }

        #region Commands

        private RelayCommand _saveAsDraftCommand;
        /// <summary>
        /// Created lazily with no CanExecute predicate, so it can always run. SaveAsDraft does its
        /// own validation.
        /// </summary>
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                return _saveAsDraftCommand
                    ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft));
            }
        }

        /// <summary>
        /// Backing fields for the properties above. Cleanup calls Cleanup on each of them and sets
        /// it to null.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private RescheduleActualDetailsViewModel _actualDetails;
        #endregion

        /// <summary>
        /// The title and description given here are replaced in RefreshAsync once the parameters
        /// are known.
        /// </summary>
        public ReportPerformanceWizardViewModel() : base("Report Performance (Range WO)", "Report Performance (Range WO)", new Common.Model.Icons.ResourceIcon("RescheduleWorkOrderGeometry"))
        {
        }

        #region Methods
        #region Overridden Methods
        /// <summary>
        /// Moves forward when the current step validates, or always in view mode. Leaving the
        /// attachments step outside view mode also needs at least one attachment. A null SharedData
        /// or a null attachment collection skips that check and lets the wizard move on.
        /// </summary>
        protected override void Next()
        {
            if ((CurrentStep != null && CurrentStep.Validate()) || _isViewMode)
            {
                if (CurrentStep.GetType() == typeof(ReportPerformanceAttachmentsWizardStepViewModel) && !_isViewMode)
                {
                    if (SharedData != null && SharedData.Attachments != null && !SharedData.Attachments.Any())
                    {
                        VMService.DialogService.Alert("Equipment condition report is mandatory in Report Performance range work order process.");
                    }
                    else
                    {
                        base.Next();
                    }
                }
                else
                {
                    base.Next();
                }
            }
        }

        /// <summary>
        /// Clears the dirty flags on SharedData, on its attachment, supporting work order and job
        /// history collections and each of their items, on the wizard itself and on the navigation
        /// context, and only then calls the base method. The acknowledge and save paths call this
        /// just before CloseAfterSave.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();
                if (SharedData.Attachments != null)
                {
                    SharedData.Attachments.ClearIsDirty();
                    if (SharedData.Attachments.Any())
                    {
                        // ToList gives a List so ForEach can be used to clear each item's flag.
                        SharedData.Attachments.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.SupportingWorkOrders != null)
                {
                    SharedData.SupportingWorkOrders.ClearIsDirty();
                    if (SharedData.SupportingWorkOrders.Any())
                    {
                        SharedData.SupportingWorkOrders.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.ComponentJobHistoryList != null)
                {
                    SharedData.ComponentJobHistoryList.ClearIsDirty();
                    if (SharedData.ComponentJobHistoryList.Any())
                    {
                        SharedData.ComponentJobHistoryList.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
            }
            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            base.PrepareCancel();
        }

        /// <summary>
        /// A refresh rebuilds everything: it disposes the old SharedData, reloads all data and
        /// recreates every step, so it can run again with new parameters.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }
            ExtractParameters(parameter);
            if (_isAcknowledged)
            {
                Description = Title = "Acknowledge Performance Report";
            }
            else
            {
                // The title is "Process Performance" when a status is set that is neither Draft
                // nor Reschedule_Review_Approved, unless that status is
                // Reschedule_Review_Requested in view mode. For example,
                // Reschedule_Review_Requested in edit mode gives "Process", the same status in
                // view mode gives "Report", and a null status gives "Report".
                if ((!string.IsNullOrWhiteSpace(_rescheduleStatusId) && _rescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft) &&
                     _rescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Approved) &&
                    (!((!string.IsNullOrWhiteSpace(_rescheduleStatusId)) && _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Requested))
                    || !_isViewMode)))
                {
                    Description = Title = "Process Performance (Range WO)";
                }
                else
                {
                    Description = Title = "Report Performance (Range WO)";
                }
            }

            ReleaseCurrentCancelationToken();
            // Every loader in this refresh gets this one token; a cancelled call is caught inside
            // each loader and leaves its result unset.
            var token = CreateCurrentCancelationToken();
            // First stage: these loads don't depend on each other. GetComponentDetails in the next
            // stage needs _parentComponentId from GetParentComponent.
            var tasks = new List<Task>()
            {
                GetVesselHeaderDetail(),
                GetParentComponent(token),
                 GetVesselSpecificAttributes(token)
            };
            await Task.WhenAll(tasks);
            // Second stage: header, component and actual details, loaded in parallel once the top
            // parent component is known.
            var asyncCalls = new List<Task>()
            {
                GetHeaderDetails(token),
                GetComponentDetails(token) ,
                GetRescheduleActualDetails(token)
            };
            await Task.WhenAll(asyncCalls);
            // These run in order. GetAssociatedJobs reads the header's RescheduleCount and the
            // vessel attributes and may change _workOrderId. The edit lookup then uses that id and
            // the revisit history.
            await GetAssociatedJobs(token);
            await GetRevisitHistory(token);
            await GetRescheduleDetailsForEdit(token);
            // A fresh report is created only when there is no status and
            // GetRescheduleDetailsForEdit did not build one. A non-empty status always makes that
            // method assign SharedData, so SharedData is set from here on.
            if (string.IsNullOrWhiteSpace(_rescheduleStatusId) && SharedData == null)
            {
                // The new report starts with the schedule task id and the header's interval range,
                // and the requested interval defaults to the original lower interval.
                var data = new ReportPerformanceRangeWODetailViewModel(
                new RescheduleWorkOrderDetail()
                {
                    PstId = _scheduleTaskId,
                    OriginalInterval = HeaderDetails?.IntervalValue,
                    OriginalToInterval = HeaderDetails?.IntervalToValue
                }, NavigationContext, false)
                {
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselId = _vesselId,
                    VesselName = _vesselHeaderDetail?.VesselDetail?.Name,
                    RequestedInterval = HeaderDetails?.IntervalValue,
                    PjiId = _frequencyTypeId,
                    PwoId = _workOrderId,
                    ParentComponentId = ComponentDetails?.ComponentId,
                    ParentSystemAreaId = ComponentDetails?.SystemAreaId,
                    IsViewMode = _isViewMode
                };
                SharedData = data;
            }
            // Reviewing a reschedule request in view mode marks it, and Finish then just closes
            // the wizard.
            if (_isViewMode && _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Requested))
            {
                SharedData.IsRescheduleRequest = true;
            }
            // The extension limits are stored before the two Calculate calls, which are given the
            // header's upper interval.
            SharedData.MaxCounterExtentionPercentage = _maximumPercentageValue;
            SharedData.MaximumExtensionMonths = _maximumExtendedMonths;
            SharedData.CalculateMaximumIntervalDays(HeaderDetails?.IntervalToValue);
            SharedData.CalculateMaximumCounterExtension(HeaderDetails?.IntervalToValue);
            // Completion of SharedData.Save is reported through this event, not through the
            // awaited task.
            SharedData.SaveExecuted += SharedData_SaveExecuted;
            SharedData.SetStartMarkDirty();
            // A default risk assessment is loaded for a report that has never been saved, or for a
            // saved report that has no risk assessment rows. Any _defaultRiskAssessment from an
            // earlier refresh is dropped first.
            _defaultRiskAssessment = null;
            if (string.IsNullOrWhiteSpace(SharedData.PorRequestId) || (!string.IsNullOrWhiteSpace(SharedData.PorRequestId) && (SharedData.Entity.RiskAssessment == null || (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any() == false))))
            {
                // Creates a risk assessment for the vessel with source Risk_Assessment, using
                // SharedData.GetCriticalRA. It is refreshed before the steps are built so
                // CreateItems can give it to the risk assessment step.
                _defaultRiskAssessment = new RiskAssessmentViewModel(NavigationContext, SharedData.VesselId, null, EnumsHelper.GetKeyValue(RiskAssessmentSource.Risk_Assessment), SharedData.GetCriticalRA);
                await _defaultRiskAssessment.Refresh();
            }
            // Old steps are cleaned up before the new ones replace them. CreateItems returns no
            // steps if SharedData is null.
            Steps.CleanupItems();
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));

            RaisePropertyChanged(() => Steps);
            // The first step, the detail step, is selected and command states are refreshed for
            // it.
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks for two vessel attributes: the maximum reschedule attempts for calendar-based and
        /// for running-hour-based work orders. If the call is cancelled, _vesselSpecificAttributes
        /// is not assigned.
        /// </summary>
        private async Task GetVesselSpecificAttributes(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<string> vlkIds = new List<string>()
            {
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Maximum_Reschedule_Attempts_For_Calendar_Spec_WO),
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Maximum_Reschedule_Attempts_For_RH_Spec_WO)
            };
            try
            {
                _vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new Common.Model.VesselDetails.GetVesselSpecificAttributeValuesRequest()
                {
                    VesselId = _vesselId,
                    VlkIds = vlkIds
                }, token);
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
        /// Builds the five steps in order: detail, supporting jobs, risk assessment, attachments
        /// and summary. Every step gets the same SharedData, the RaiseCommandChanges callback and
        /// one shared parameters object, so changes made in one step show in the others.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>> CreateItems(INavigationContext navigationContext)
        {
            if (SharedData != null)
            {
                // Bundles the loaded header data, hierarchy, interval settings, revisit history
                // and limits that every step reads.
                var parameters = new RescheduleWorkOrderParameters()
                {
                    ComponentDetails = ComponentDetails,
                    ComponentHierarchy = ComponentHierarchy,
                    HeaderDetails = HeaderDetails,
                    VesselHeaderDetail = VesselHeaderDetail,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    IntervalTypeId = _frequencyTypeId,
                    IntervalValue = _frequencyValue,
                    ReviseRescheduleHistory = _reviseRescheduleHistory,
                    SelectedWorkOrderId = _selectedWorkOrderId,
                    MaxExtensionMonths = _maximumExtendedMonths,
                    MaxExtensionPercentage = _maximumPercentageValue,
                    ActualWorkOrderDetails = ActualDetails,
                };
                // The risk assessment step is stored in _riskAssessmentStep for SaveAsDraft. If a
                // default risk assessment was prepared, it replaces the step's own one.
                _riskAssessmentStep = new ReportPerformanceRAWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, parameters);
                if (_defaultRiskAssessment != null)
                {
                    _riskAssessmentStep.RiskAssessment = _defaultRiskAssessment;
                }

                var items = new List<WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>>() {
            new ReportPerformanceDetailWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, parameters,_jobs),
            new ReportPerformanceSupportingJobsWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, parameters),
            _riskAssessmentStep,
            new ReportPerformanceAttachmentsWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, parameters),
            new ReportPerformanceSummaryWizardStepViewModel(NavigationContext, SharedData,RaiseCommandChanges, parameters,_isAcknowledged)
            };
                return items;
            }
            else
            {
                return new List<WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>>() { };
            }
        }

        /// <summary>
        /// Takes one of three paths. A reschedule request in view mode only closes the wizard.
        /// Acknowledge mode sends an acknowledgement. Otherwise the report is validated and saved
        /// through RequestReschedule, and the save result arrives through SharedData_SaveExecuted.
        /// </summary>
        protected async override Task Finish()
        {

            if (SharedData.IsRescheduleRequest && SharedData.IsViewMode)
            {
                Close();
            }
            else
            {
                if (_isAcknowledged)
                {
                    // The acknowledgement is sent only when the current step is the summary step
                    // and its IsAcknowledged box is ticked. Otherwise an info alert asks the user
                    // to acknowledge.
                    if (CurrentStep != null && CurrentStep is ReportPerformanceSummaryWizardStepViewModel &&
                        (CurrentStep as ReportPerformanceSummaryWizardStepViewModel).IsAcknowledged)
                    {
                        await AcknowledgeAsync();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Kindly acknowledge the work order.");
                    }
                }
                else
                {
                    if (SharedData != null && SharedData.Validate())
                    {
                        // When the shared data is flagged as a reschedule request, the status
                        // becomes Reschedule_Review_Requested before saving. Otherwise the
                        // existing status is kept.
                        if (SharedData.IsRescheduleRequest)
                        {
                            SharedData.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Requested);
                        }
                        await RequestReschedule();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the acknowledgement with IsRangeWO set, using the possibly replaced _workOrderId.
        /// A cancelled call leaves response null, so no message is sent and the wizard stays open.
        /// </summary>
        private async Task AcknowledgeAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.UpdateResponse<RescheduleWorkOrderDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.AcknowledgeWorkOrderRescheduleRequest(new RescheduleRequest()
                {
                    IntervalTypeId = SharedData.PjiId,
                    IntervalValue = SharedData.Interval,
                    PorId = SharedData.PorId,
                    PorRequestId = SharedData.PorRequestId,
                    RescheduleStatus = SharedData.RescheduleStatusId,
                    VesselId = _vesselId,
                    WorkOrderId = _workOrderId,
                    IsRangeWO=true
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // After a successful acknowledgement, the parent (through the _parentId token), the
            // pending reviews and the reschedule work order listeners are notified. Then dirty
            // flags are cleared and the wizard closes.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Reschedule request acknowledged successfully.");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, _parentId);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshPendingReviews");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RescheduleWorkOrderToken");
                PrepareCancel();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// The save-as-draft command is notified only after it has been created, since its getter
        /// creates it on first use.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveAsDraftCommand != null)
            {
                _saveAsDraftCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Data Methods

        /// <summary>
        /// Loads the revisit history only when the header has both a PorRequestId and a PwoId.
        /// </summary>
        private async Task GetRevisitHistory(System.Threading.CancellationToken cancelToken)
        {
            if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.PorRequestId) && !string.IsNullOrWhiteSpace(HeaderDetails.PwoId))
            {
                AddIsBusy();
                try
                {
                    _reviseRescheduleHistory = await VMService.DataService.VesselPMSService.GetReviseRescheduleHistory(HeaderDetails.PorRequestId, HeaderDetails.PwoId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Clears any earlier job list and fetches jobs only for a fresh, Draft or
        /// Reschedule_Review_Approved report. It then picks the first eligible job and makes it the
        /// work order for the rest of the refresh.
        /// </summary>
        private async Task GetAssociatedJobs(System.Threading.CancellationToken token)
        {
            if (_jobs != null)
            {
                _jobs.Clear();
                _jobs = null;
            }
            if ((string.IsNullOrWhiteSpace(_rescheduleStatusId))
                   || (_rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft))
                   || _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Approved))
            {
                AddIsBusy();
                var request = GetAssociatedJobRequest();
                try
                {
                    _jobs = await VMService.DataService.VesselServiceCoreAPI.GetAssociatedJobsToReschedule(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Each job starts with its requested and new to-values equal to its original
            // to-due-date and to-interval.
            if (_jobs != null && _jobs.Any())
            {
                _jobs.ForEach(x =>
                {
                    x.RequestedToDueDate = x.OriginalToDueDate;
                    x.NewToDueDate = x.OriginalToDueDate;
                    x.RequestedToInterval = x.OriginalToInterval;
                    x.RescheduledToInterval = x.OriginalToInterval;
                });
                // The maximum reschedule count defaults to 1. Days, RunningHours and Hours
                // intervals read the running-hour attribute, and Months and Weeks read the
                // calendar attribute. The vessel-specific value is used when present, otherwise
                // the global value. TryParse writes its result into the count.
                int _maxResheduleCount = 1;
                if (!string.IsNullOrWhiteSpace(_frequencyTypeId) && _vesselSpecificAttributes != null && _vesselSpecificAttributes.Any())
                {
                    if (_frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Days) ||
                        _frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) ||
                        _frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours))
                    {
                        var vesselAttributeCalenderRescheduleMaxCount = _vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Maximum_Reschedule_Attempts_For_RH_Spec_WO));
                        if (vesselAttributeCalenderRescheduleMaxCount != null)
                        {
                            Int32.TryParse(vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue == null ? vesselAttributeCalenderRescheduleMaxCount.GlobalValue : vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue, out _maxResheduleCount);
                        }
                    }
                    else if (_frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Months) ||
                    _frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Weeks))
                    {
                        var vesselAttributeCalenderRescheduleMaxCount = _vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Maximum_Reschedule_Attempts_For_Calendar_Spec_WO));
                        if (vesselAttributeCalenderRescheduleMaxCount != null)
                        {
                            Int32.TryParse(vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue == null ? vesselAttributeCalenderRescheduleMaxCount.GlobalValue : vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue, out _maxResheduleCount);
                        }
                    }
                }
                // A job is eligible when it is not both Complete and Reschedule_Review_Requested,
                // has been rescheduled fewer times than the maximum, and has a non-empty
                // PorRequestId equal to its PorId. For example, with a maximum of 1, a job with
                // RescheduleCount 0 qualifies and one with 1 does not.
                var selectedJob = _jobs.FirstOrDefault(x => (x.WorkOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.Complete) ||
                        x.RescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Requested)) &&
                        !(x.RescheduleCount >= _maxResheduleCount)
                        && (!string.IsNullOrWhiteSpace(x.PorRequestId) && x.PorId == x.PorRequestId));

                // When no job qualifies, _workOrderId keeps the id that was passed in.
                if (selectedJob != null)
                {
                    _workOrderId = selectedJob.PwoId;
                }
            }
        }

        /// <summary>
        /// The vessel id comes from the loaded vessel header, and the interval range is given as
        /// _fromFrequencyValue to _frequencyValue. A missing header or a null RescheduleCount sends
        /// 0.
        /// </summary>
        private RescheduleAssociatedJobRequest GetAssociatedJobRequest()
        {
            var data = new RescheduleAssociatedJobRequest()
            {
                VesselId = _vesselHeaderDetail?.VesselDetail?.Id,
                ParentComponentId = _parentComponentId,
                IntervalTypeId = _frequencyTypeId,
                IntervalValue = _fromFrequencyValue,
                IntervalToValue = _frequencyValue,
                IsRangeWO = true
            };
            if (_headerDetails != null)
            {
                data.RescheduleCount = _headerDetails.RescheduleCount.GetValueOrDefault();
            }
            return data;
        }

        /// <summary>
        /// Handles the result of SharedData.Save. On success it notifies the parent, the pending
        /// reviews, and the "WorkOrderRefreshToken" listeners with JobStatus.Complete. If an
        /// attachment collection exists, SaveAttachments finishes and closes the wizard; otherwise
        /// the wizard closes here. A failed or null result only releases the busy state, and the
        /// wizard stays open.
        /// </summary>
        private void SharedData_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(eventArgs.Data, _parentId);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshPendingReviews");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<JobStatus?>(JobStatus.Complete, "WorkOrderRefreshToken");
                if (SharedData != null && SharedData.Attachments != null)
                {
                    // The upload is started without waiting for it. SaveAttachments calls
                    // PrepareCancel and CloseAfterSave itself.
                    var task = SaveAttachments(SharedData.PorRequestId, SharedData.Attachments);
                }
                else
                {
                    RemoveIsBusy();
                    PrepareCancel();
                    CloseAfterSave();
                }
            }
            else
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uploads under the Performance_Report category only when there are attachments and both
        /// the vessel id and the request id are set. Any error other than cancellation shows an
        /// alert. In every case the wizard is then prepared and closed, even after a failed upload.
        /// </summary>
        private async Task SaveAttachments(string requestId, DocumentDetailCollectionViewModel attachments)
        {
            AddIsBusy();
            try
            {
                if (attachments != null && attachments.Any() && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(requestId))
                {
                    await attachments.UploadAttachments(_vesselId, requestId, DocumentCategory.Performance_Report);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                VMService.DialogService.Alert("Failed to upload the attachments.");
            }
            finally
            {
                RemoveIsBusy();
            }
            PrepareCancel();
            CloseAfterSave();
        }

        /// <summary>
        /// Saves the report as a Draft. The current detail or risk assessment step first pushes its
        /// edits into SharedData. If the report has no saved risk assessment rows, the risk
        /// assessment step also pushes its data, whichever step is current. The save is started
        /// without waiting, and its result arrives through SaveExecuted.
        /// </summary>
        private void SaveAsDraft()
        {
            if (SharedData != null && SharedData.Validate())
            {
                if (CurrentStep is ReportPerformanceDetailWizardStepViewModel detailStep)
                {
                    detailStep.UpdateSharedObject();
                }
                if (CurrentStep is ReportPerformanceRAWizardStepViewModel riskAssessmentStep)
                {
                    riskAssessmentStep.UpdateSharedObject();
                }

                SharedData.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft);
                if (string.IsNullOrWhiteSpace(SharedData.PorRequestId) || (!string.IsNullOrWhiteSpace(SharedData.PorRequestId) && (SharedData.Entity.RiskAssessment == null || (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any() == false))))
                {
                    _riskAssessmentStep.UpdateSharedObject();
                }
                var task = RequestReschedule();
            }
        }

        /// <summary>
        /// Copies the view-model collections into the entity before saving. Mapped work orders come
        /// from the job history list and supporting work orders from their collection. Each entity
        /// list is cleared and refilled only when its source has items; an empty source leaves the
        /// entity list as it was.
        /// </summary>
        private async Task RequestReschedule()
        {
            if (SharedData != null)
            {
                if (SharedData.Entity != null && SharedData.ComponentJobHistoryList != null && SharedData.ComponentJobHistoryList.Any())
                {
                    if (SharedData.Entity.MappedWorkOrder == null)
                    {
                        SharedData.Entity.MappedWorkOrder = new List<RescheduleLinkedWorkOrder>();
                    }
                    SharedData.Entity.MappedWorkOrder.Clear();
                    SharedData.Entity.MappedWorkOrder.AddRange(SharedData.ComponentJobHistoryList.Select(x => x.Entity).ToList());
                }
                if (SharedData.Entity != null && SharedData.SupportingWorkOrders != null && SharedData.SupportingWorkOrders.Any())
                {
                    if (SharedData.Entity.SupportingWorkOrders == null)
                    {
                        SharedData.Entity.SupportingWorkOrders = new List<UnplannedWorkOrderDetail>();
                    }

                    SharedData.Entity.SupportingWorkOrders.Clear();
                    DateTime? estMaxRescDate = null;
                    if (SharedData.IsApprove)
                    {
                        // On approval, the latest NewDueDate across the work orders to reschedule
                        // is the end date that recurring supporting work orders are counted up to.
                        // With no such work orders it is null.
                        estMaxRescDate = (SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any()) ? SharedData.Entity.WorkOrdersToReschedule.Select(x => x.NewDueDate).Max() : null;
                        SharedData.SupportingWorkOrders.ToList().ForEach(x =>
                        {
                            if (x.IsRecurrence)
                            {
                                // Days per recurrence unit: 7 for Weeks, 30 for Months, and 1 for
                                // any other interval id.
                                int itemType = x.RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) ? 7 : x.RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.Months) ? 30 : 1;
                                // Number of repeats that fit before the latest rescheduled date.
                                // For example, a 40-day gap with a 2-week recurrence gives 40 / 14
                                // = 2, because integer division drops the remainder. A null
                                // estMaxRescDate or a recurrence value of zero gives 0.
                                x.NoOfWorkOrderToCreate = (estMaxRescDate.HasValue && x.RecurrenceValue > 0) ? (estMaxRescDate - x.DueDate).Value.Days / (x.RecurrenceValue * itemType) : 0;
                            }
                        });
                    }
                    // The counts are set on the view models above before the entities are copied
                    // into the list.
                    SharedData.Entity.SupportingWorkOrders.AddRange(SharedData.SupportingWorkOrders.Select(x => x.Entity).ToList());
                    if (SharedData.Entity.SupportingWorkOrders != null && SharedData.Entity.SupportingWorkOrders.Any())
                    {
                        // Supporting work order ids that start with "TempSWOId_" are set to null
                        // before the save; all other ids are kept.
                        SharedData.Entity.SupportingWorkOrders.Where(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_")).ToList().ForEach(
                            y => y.WorkOrderId = null
                            );
                    }
                }
                await SharedData.Save();
            }
        }

        /// <summary>
        /// Finds the top parent of _componentId on the vessel. The other loaders use this id in
        /// place of the passed component id.
        /// </summary>
        private async Task GetParentComponent(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _parentComponentId = await VMService.DataService.VesselServiceCoreAPI.GetTopParentComponent(new Common.Model.VesselSharedService.GetTopParentComponentRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId
                }, token);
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
        /// Runs only when a component id was passed, and loads the header of the top parent
        /// component. On success it sets ComponentDetails and the parent system area, then loads
        /// the hierarchy, which manages its own busy state.
        /// </summary>
        private async Task GetComponentDetails(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_parentComponentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _parentSystemAreaId = componentDetail.SystemAreaId;
                await GetComponentHierarchy(cancelToken);
            }
        }

        /// <summary>
        /// Loads a saved report when one of three cases holds: there is no status but the header
        /// has a PorRequestId, a PorId and a RescheduleStatusId; or a status is set; or view or
        /// acknowledge mode is on with a PorId. Because &amp;&amp; binds tighter than ||, the last
        /// case needs the PorId, while a set status alone is enough. If loading fails or is
        /// cancelled, a fresh report is built in its place.
        /// </summary>
        private async Task GetRescheduleDetailsForEdit(System.Threading.CancellationToken cancelToken)
        {
            if ((string.IsNullOrWhiteSpace(_rescheduleStatusId) && ((_headerDetails != null) && (!string.IsNullOrWhiteSpace(_headerDetails.PorRequestId) &&
                    !string.IsNullOrWhiteSpace(_headerDetails.PorId) && !string.IsNullOrWhiteSpace(_headerDetails.RescheduleStatusId)))) ||
                    ((!string.IsNullOrWhiteSpace(_rescheduleStatusId)) || (_isViewMode == true || _isAcknowledged == true) && !string.IsNullOrWhiteSpace(_porId)))
            {
                RescheduleWorkOrderDetail response = null;
                try
                {
                    // Header values are preferred and _porId is the fallback for both ids. The
                    // passed status wins over the header's status.
                    response = await VMService.DataService.VesselPMSService.GetRescheduleWorkOrderForEdit(new RescheduleRequest()
                    {
                        PorId = !string.IsNullOrWhiteSpace(_headerDetails?.PorId) ? _headerDetails.PorId : _porId,
                        PorRequestId = !string.IsNullOrWhiteSpace(_headerDetails?.PorRequestId) ? _headerDetails.PorRequestId : _porId,
                        RescheduleStatus = (_rescheduleStatusId != null) ? _rescheduleStatusId : !string.IsNullOrWhiteSpace(_headerDetails?.RescheduleStatusId) ? _headerDetails.RescheduleStatusId : null,
                        VesselId = _vesselId,
                        WorkOrderId = _workOrderId,
                        IsRangeWO = true,
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (_reviseRescheduleHistory != null && _reviseRescheduleHistory.Any() && response != null)
                {
                    response.RevisitComment = _reviseRescheduleHistory.FirstOrDefault().RevisitComment;
                }

                if (response != null)
                {
                    // Month-based extensions are turned into days before the view model is built,
                    // for example ExtendedBy 2 becomes 60.
                    ConvertedMonthsToDays(response);
                    SharedData = new ReportPerformanceRangeWODetailViewModel(response, NavigationContext, false)
                    {
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId,
                        VesselName = _vesselHeaderDetail?.VesselDetail?.Name,
                        ParentComponentId = ComponentDetails?.ComponentId,
                        ParentSystemAreaId = ComponentDetails?.SystemAreaId,
                        IsViewMode = _isViewMode
                    };
                }
                else
                {
                    // With no saved report, a fresh one is built like the one in RefreshAsync, but
                    // with only the original lower interval.
                    RescheduleWorkOrderDetail data = new RescheduleWorkOrderDetail()
                    {
                        PstId = _scheduleTaskId,
                        OriginalInterval = HeaderDetails?.IntervalValue
                    };

                    SharedData = new ReportPerformanceRangeWODetailViewModel(data, NavigationContext, false)
                    {
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId,
                        VesselId = _vesselId,
                        VesselName = _vesselHeaderDetail?.VesselDetail?.Name,
                        RequestedInterval = HeaderDetails?.IntervalValue,
                        PjiId = _frequencyTypeId,
                        PwoId = _workOrderId,
                        ParentComponentId = ComponentDetails?.ComponentId,
                        ParentSystemAreaId = ComponentDetails?.SystemAreaId,
                        IsViewMode = _isViewMode
                    };
                }
            }
        }

        /// <summary>
        /// Only for a Months interval, multiplies ExtendedBy and ApprovedExtendedBy by 30, so 3
        /// becomes 90. Null values stay null, and other interval types are left unchanged.
        /// </summary>
        private void ConvertedMonthsToDays(RescheduleWorkOrderDetail response)
        {
            int itemType = 30;
            if (response != null && !string.IsNullOrWhiteSpace(response.PjiId) && response.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Months))
            {
                response.ExtendedBy = response.ExtendedBy != null ? response.ExtendedBy * itemType : null;
                response.ApprovedExtendedBy = response.ApprovedExtendedBy != null ? response.ApprovedExtendedBy * itemType : null;
            }
        }

        /// <summary>
        /// Requests the hierarchy of the top parent component with no system area. The result is
        /// ordered by descending Index, so indexes 0, 1, 2 are listed as 2, 1, 0. A missing ids, an
        /// empty result or a cancelled call sets ComponentHierarchy to null.
        /// </summary>
        private async Task GetComponentHierarchy(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_parentComponentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Common.Model.VesselDetails.GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _parentComponentId,
                        SystemAreaId = null,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Loads the header using the work order id that was passed in and trims the interval type
        /// short name. Without an id, or if the call is cancelled, an empty header view model is
        /// assigned, so HeaderDetails is never null afterwards.
        /// </summary>
        private async Task GetHeaderDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (headerDetails != null)
            {
                if(!string.IsNullOrWhiteSpace(headerDetails.IntervalTypeShortName))
                {
                    headerDetails.IntervalTypeShortName = headerDetails.IntervalTypeShortName.Trim();
                }
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext, false);
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext, false);
            }
        }

        #endregion

        #region Initial data fill methods

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. WorkOrderId,
        /// ParentId, DueDate, ScheduleTaskId and VesselId are read without a key check, so a
        /// missing one throws KeyNotFoundException. The other keys fall back to null, false or 0.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            var dictionaryElements = parameter as Dictionary<string, object>;
            if (dictionaryElements != null)
            {
                _workOrderId = _selectedWorkOrderId = (string)dictionaryElements["WorkOrderId"];
                _parentId = (string)dictionaryElements["ParentId"];
                _dueDate = Convert.ToDateTime(dictionaryElements["DueDate"]);
                _scheduleTaskId = (string)dictionaryElements["ScheduleTaskId"];
                _porId = dictionaryElements.ContainsKey("PorId") ? (string)dictionaryElements["PorId"] : null;
                _vesselId = (string)dictionaryElements["VesselId"];
                _componentId = dictionaryElements.ContainsKey("ComponentId") ? (string)dictionaryElements["ComponentId"] : null;
                _systemAreaId = dictionaryElements.ContainsKey("SystemAreaKey") ? (string)dictionaryElements["SystemAreaKey"] : null;
                _rescheduleStatusId = dictionaryElements.ContainsKey("RescheduleStatus") ? (string)dictionaryElements["RescheduleStatus"] : null;
                // New, Rejected and Returned statuses are reset to null, so a new report is
                // started instead of an existing one being opened.
                if (_rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.New) ||
                    _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Rejected) ||
                    _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule_Review_Returned)
                    )
                {
                    _rescheduleStatusId = null;
                }
                _frequencyTypeId = dictionaryElements.ContainsKey("FrequencyTypeId") ? (string)dictionaryElements["FrequencyTypeId"] : null;
                // The (int?) cast unboxes a boxed int or null. PercentageValue and MonthValue go
                // through Convert.ToInt32, which also accepts other numeric types and numeric
                // strings.
                _frequencyValue = dictionaryElements.ContainsKey("FrequencyValue") ? (int?)dictionaryElements["FrequencyValue"] : null;
                _fromFrequencyValue = dictionaryElements.ContainsKey("FromFrequencyValue") ? (int?)dictionaryElements["FromFrequencyValue"] : null;
                _isAcknowledged = dictionaryElements.ContainsKey("IsAcknowledged") ? (bool)dictionaryElements["IsAcknowledged"] : false;
                _isViewMode = dictionaryElements.ContainsKey("IsViewMode") ? (bool)dictionaryElements["IsViewMode"] : false;
                _maximumPercentageValue = dictionaryElements.ContainsKey("PercentageValue") ? Convert.ToInt32(dictionaryElements["PercentageValue"]) : 0;
                _maximumExtendedMonths = dictionaryElements.ContainsKey("MonthValue") ? Convert.ToInt32(dictionaryElements["MonthValue"]) : 0;
            }
        }
        /// <summary>
        /// The vessel header view model is created once and reused on later refreshes. Only its
        /// vessel id is updated before RefreshDetail is awaited.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Same pattern as GetHeaderDetails: the details come from the passed work order id, and an
        /// empty view model is the fallback.
        /// </summary>
        private async Task GetRescheduleActualDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            RescheduleActualDetails details = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    details = await VMService.DataService.VesselPMSService.GetWORescheduleActualDetails(_workOrderId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (details != null)
            {
                ActualDetails = new RescheduleActualDetailsViewModel(details, NavigationContext);
            }
            else
            {
                ActualDetails = new RescheduleActualDetailsViewModel( NavigationContext);
            }
        }
        #endregion

        /// <summary>
        /// Unhooks SaveExecuted before disposing SharedData, then cleans up and releases every
        /// loaded view model and list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedData != null)
            {
                SharedData.SaveExecuted -= SharedData_SaveExecuted;
                SharedData.Cleanup();
                SharedData = null;
            }
            if (_reviseRescheduleHistory != null)
            {
                _reviseRescheduleHistory.Clear();
                _reviseRescheduleHistory = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_jobs != null)
            {
                _jobs.Clear();
                _jobs = null;
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_defaultRiskAssessment != null)
            {
                _defaultRiskAssessment.Cleanup();
                _defaultRiskAssessment = null;
            }

            if (_actualDetails != null)
            {
                _actualDetails.Cleanup();
                _actualDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
