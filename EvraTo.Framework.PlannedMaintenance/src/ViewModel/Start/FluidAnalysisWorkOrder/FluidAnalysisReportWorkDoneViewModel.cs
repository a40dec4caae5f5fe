/*
 * Drives the "Report Work Done" screen for a fluid-analysis work order, either for a new report or
 * for an existing history record. RefreshAsync reads the navigation parameter, then loads the
 * vessel header, component, hierarchy and work order in parallel, builds the office job
 * description and attaches the attachment list. Choosing a work done date loads counter readings
 * into the Present, Most Recent and Previous rows of each counter list. Mapping a landing form
 * fills LandingDetails, which must be set before Validate passes. SaveCommand syncs landing links
 * into the work order, saves it, then uploads attachments, sends refresh messages and closes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.LandingForm;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;
using LandingFormDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LandingFormDetailViewModel;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.FluidAnalysisWorkOrder
{
    /// <summary>
    /// Holds the navigation ids and child view models for one report, and re-evaluates its commands
    /// whenever the work order, landing form or attachments change.
    /// </summary>
    public class FluidAnalysisReportWorkDoneViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set from the navigation parameter and used as the Messenger token after a save, so
        /// whoever registered on it can refresh.
        /// </summary>
        private String _parentId;

        /// <summary>
        /// Copied from the selected vessel's Identifier; it is null when no vessel came with the
        /// navigation parameter, and the guarded loads then skip their calls.
        /// </summary>
        private String _vesselId;

        /// <summary>
        /// Used to load the work order only when no history id is present, and passed on to the
        /// landing-item mapping wizard.
        /// </summary>
        private String _workOrderId;

        /// <summary>
        /// A non-blank value means an existing history record is being opened; it sets
        /// IsInEditMode, decides whether WorkDoneDate is copied, and becomes the attachment
        /// SourceId.
        /// </summary>
        private String _workOrderHistoryId;

        private String _componentId;

        /// <summary>
        /// Filled only when the component header lookup returns data; NavigateComponentDetail does
        /// nothing while it is blank.
        /// </summary>
        private String _systemAreaId;

        /// <summary>
        /// Kept whole because the component and landing-map navigations need the full vessel item,
        /// not just its id.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private ComponentSearchResponseViewModel _componentDetails;

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        private FluidAnalysisReportWorkOrderViewModel _workOrderDetails;

        private Boolean _isInEditMode;

        /// <summary>
        /// The raw work order response, kept so SetOfficeJobDescription can read the guideline and
        /// description text after loading.
        /// </summary>
        private ReportWorkOrder _jobDetails;

        private LandingFormDetailViewModel _landingDetails;

        private DocumentDetailCollectionViewModel _attachments;

        private String _officeJobDescription;

        /// <summary>
        /// Mirrors whether LandingDetails is non-null; only the LandingDetails setter changes it,
        /// and Validate rejects the save while it is false.
        /// </summary>
        private Boolean _isLandingFormLinked;

        /// <summary>
        /// Starts false for each new work done date and becomes true only after the counter reading
        /// request returns rows.
        /// </summary>
        private Boolean _isReadingAvailable;

        /// <summary>
        /// The three counter lists are rebuilt by GetComponentCounterReadings each time the work
        /// done date changes in a new report.
        /// </summary>
        private CounterReadingCollectionViewModel _hoursList;

        private CounterReadingCollectionViewModel _revolutionList;

        private CounterReadingCollectionViewModel _eventsList;

        /// <summary>
        /// Commands are created lazily by their getters, so RaiseCommandChanges checks for null
        /// before raising on each one.
        /// </summary>
        private RelayCommand _saveCommand;

        private RelayCommand _navigateComponentDetailCommand;

        private RelayCommand _mapLandingFormItemCommand;

        private RelayCommand _unmapLandingFormItemCommand;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public FluidAnalysisReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        public Boolean IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public ReportWorkOrder JobDetails
        {
            get { return _jobDetails; }
            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        /// <summary>
        /// The mapped landing form with its items; SetSave turns its items into work order link
        /// records.
        /// </summary>
        public LandingFormDetailViewModel LandingDetails
        {
            get { return _landingDetails; }
            set
            {
                // Set returns true only when the reference actually changes, so the linked flag
                // and command states are updated once per real change; a null value disables Unmap
                // and makes Validate fail.
                if (Set(() => LandingDetails, ref _landingDetails, value))
                {
                    IsLandingFormLinked = _landingDetails != null;
                    RaiseCommandChanges();
                }
            }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public String OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public Boolean IsLandingFormLinked
        {
            get { return _isLandingFormLinked; }
            set { Set(() => IsLandingFormLinked, ref _isLandingFormLinked, value); }
        }

        public Boolean IsReadingAvailable
        {
            get { return _isReadingAvailable; }
            set { Set(() => IsReadingAvailable, ref _isReadingAvailable, value); }
        }

        public CounterReadingCollectionViewModel HoursList
        {
            get { return _hoursList; }
            set { Set(() => HoursList, ref _hoursList, value); }
        }

        public CounterReadingCollectionViewModel RevolutionList
        {
            get { return _revolutionList; }
            set { Set(() => RevolutionList, ref _revolutionList, value); }
        }

        public CounterReadingCollectionViewModel EventsList
        {
            get { return _eventsList; }
            set { Set(() => EventsList, ref _eventsList, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the same title twice to the base navigation view model; no loading happens here,
        /// it waits for RefreshAsync.
        /// </summary>
        public FluidAnalysisReportWorkDoneViewModel()
            : base("Report Work Done", "Report Work Done", null)
        {
            // Stops here in the designer so no services are touched.
            if (IsInDesignMode) { return; }
        }

        #endregion

        #region Command

        /// <summary>
        /// Enabled only while the navigation context is dirty, for example after a landing form was
        /// mapped.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        /// <summary>
        /// Always enabled; the handler itself checks that the ids it needs are present.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand
                       ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// Enabled once a work order view model exists, which GetWorkOrderDetails ensures even when
        /// no data came back.
        /// </summary>
        public RelayCommand MapLandingFormItemCommand
        {
            get
            {
                return _mapLandingFormItemCommand
                       ?? (_mapLandingFormItemCommand = new RelayCommand(MapLandingFormItem, CanMapLandingFormItem));
            }
        }

        /// <summary>
        /// Enabled only while a landing form is mapped.
        /// </summary>
        public RelayCommand UnmapLandingFormItemCommand
        {
            get
            {
                return _unmapLandingFormItemCommand
                       ?? (_unmapLandingFormItemCommand = new RelayCommand(UnmapLandingFormItem, CanUnmapLandingFormItem));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads everything the screen needs for the given navigation parameter; it may run again,
        /// and each run reads the parameter afresh.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Edit mode depends only on the history id: non-blank opens a saved record, blank
            // starts a new report.
            IsInEditMode = !String.IsNullOrWhiteSpace(_workOrderHistoryId);

            AddIsBusy();
            // Swaps in a fresh cancellation token before the loads, so each load gets the token of
            // this refresh.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The four loads run side by side; each catches its own cancellation, so WhenAll
                // normally completes and the busy count is always restored in finally.
                var task1 = GetVesselHeaderDetail();
                var task2 = GetComponentDetails(cancelToken);
                var task3 = GetComponentHierarchy(cancelToken);
                var task4 = GetWorkOrderDetails(cancelToken);
                await Task.WhenAll(task1, task2, task3, task4);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Must follow the loads because it reads JobDetails, which GetWorkOrderDetails sets.
            SetOfficeJobDescription();

            // The attachment list is created on the first refresh, or again after Cleanup, and its
            // change event is hooked once so the Save state follows document edits.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            if (Attachments != null && Attachments.Parameters != null)
            {
                // SourceId is the history id, which is blank for a new report; new uploads later
                // use the id returned by the save.
                Attachments.Parameters.VesselId = _vesselId;
                Attachments.Parameters.SourceId = _workOrderHistoryId;
                Attachments.Parameters.DocumentSubModule = SubModule.FluidAnalysisWorkOrder;
                Attachments.Parameters.Category = DocumentCategory.FluidAnalysisAttachment;
                Attachments.Parameters.EtxId = "GLAS00000086";
            }
            // Reloads the attachment list with the parameters set just above.
            Attachments.Refresh();
        }

        /// <summary>
        /// Re-evaluates each command that has already been created, then lets the base class raise
        /// its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapLandingFormItemCommand != null) { _mapLandingFormItemCommand.RaiseCanExecuteChanged(); }
            if (_unmapLandingFormItemCommand != null) { _unmapLandingFormItemCommand.RaiseCanExecuteChanged(); }
            if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Expects WorkOrderDetails to be set, which ReportWorkDone checks before calling here;
        /// every enabled counter needs a non-negative reading that fits the known readings around
        /// it.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            // The only check here that shows a message; the counter checks just lower the result.
            if (!IsLandingFormLinked) { isValid = false; VMService.DialogService.AlertOnUI(MessageType.Information, "Kindly link landing form"); }

            // Running hours: a reading is required, and when previous or most recent readings
            // exist it must lie between them and stay within the daily growth limit of
            // IsValidHourReading.
            if (WorkOrderDetails.ShowCounterRunningHours)
            {
                // A failure in an earlier check carries through, because each step is ANDed with
                // isValid.
                isValid = isValid && WorkOrderDetails.CounterReading != null && WorkOrderDetails.CounterReading >= 0;
                if (isValid && (WorkOrderDetails.MostRecentReading != null || WorkOrderDetails.PreviousReading != null))
                {
                    isValid = isValid && IsBetweenBounds(WorkOrderDetails.CounterReading, WorkOrderDetails.PreviousReading, WorkOrderDetails.MostRecentReading) && IsValidHourReading();
                }
            }

            // Revolutions: only previous set means reading >= previous; both set means previous <=
            // reading <= most recent; only most recent set means reading <= most recent. For
            // example, previous 500 and most recent 800 accept 650 and reject 900.
            if (WorkOrderDetails.ShowCounterRevolutions)
            {
                isValid = isValid && WorkOrderDetails.CounterRevolutionsReading != null && WorkOrderDetails.CounterRevolutionsReading >= 0;
                if (isValid && (WorkOrderDetails.MostRecentRevolutionReading != null || WorkOrderDetails.PreviousRevolutionReading != null))
                    isValid = isValid && ((WorkOrderDetails.MostRecentRevolutionReading == null && WorkOrderDetails.PreviousRevolutionReading != null && WorkOrderDetails.CounterRevolutionsReading >= WorkOrderDetails.PreviousRevolutionReading) || (WorkOrderDetails.MostRecentRevolutionReading != null && WorkOrderDetails.PreviousRevolutionReading != null && WorkOrderDetails.CounterRevolutionsReading <= WorkOrderDetails.MostRecentRevolutionReading && WorkOrderDetails.CounterRevolutionsReading >= WorkOrderDetails.PreviousRevolutionReading) || (WorkOrderDetails.MostRecentRevolutionReading != null && WorkOrderDetails.PreviousRevolutionReading == null && WorkOrderDetails.CounterRevolutionsReading <= WorkOrderDetails.MostRecentRevolutionReading));
            }

            // Events follow the same three cases as revolutions, using the event readings.
            if (WorkOrderDetails.ShowCounterEvents)
            {
                isValid = isValid && WorkOrderDetails.CounterEventsReading != null && WorkOrderDetails.CounterEventsReading >= 0;
                if (isValid && (WorkOrderDetails.MostRecentEventReading != null || WorkOrderDetails.PreviousEventReading != null))
                    isValid = isValid && ((WorkOrderDetails.MostRecentEventReading == null && WorkOrderDetails.PreviousEventReading != null && WorkOrderDetails.CounterEventsReading >= WorkOrderDetails.PreviousEventReading) || (WorkOrderDetails.MostRecentEventReading != null && WorkOrderDetails.PreviousEventReading != null && WorkOrderDetails.CounterEventsReading <= WorkOrderDetails.MostRecentEventReading && WorkOrderDetails.CounterEventsReading >= WorkOrderDetails.PreviousEventReading) || (WorkOrderDetails.MostRecentEventReading != null && WorkOrderDetails.PreviousEventReading == null && WorkOrderDetails.CounterEventsReading <= WorkOrderDetails.MostRecentEventReading));
            }

            // base.Validate runs first and always, so its own checks take place even when isValid
            // is already false.
            return base.Validate() && isValid;
        }

        #region Initial Loading

        /// <summary>
        /// Any parameter that is not a PMSNavigationParameter leaves every id from the previous
        /// navigation unchanged.
        /// </summary>
        private void ExtractParameters(Object parameter)
        {
            var navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _selectedVessel = navigationParameter.SelectedVessel;
                _parentId = navigationParameter.ParentId;
                _workOrderId = navigationParameter.WorkOrderId;
                _componentId = navigationParameter.ComponentId;
                _workOrderHistoryId = navigationParameter.WorkOrderHistoryId;
                // The null-conditional leaves the vessel id null when no vessel was passed.
                _vesselId = _selectedVessel?.Identifier;
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes; it takes no
        /// cancellation token and adds its own busy count inside the one RefreshAsync holds.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            //Vessel Header Details
            if (VesselHeaderDetail == null) { VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID); }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Skips the call when no component id is set; a cancelled or empty result leaves
        /// ComponentDetails and _systemAreaId as they were.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
            // Component Detail
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail =
                        await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                // Stored so NavigateComponentDetail has the system area the component belongs to.
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }

        /// <summary>
        /// Needs both vessel and component ids; system area is sent as null, so the lookup is by
        /// component alone.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            // An empty or missing response sets ComponentHierarchy to null rather than to an empty
            // list.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                // Sorted by Index in descending order, so the entry with the highest Index comes
                // first.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// A history id wins over a work order id; with neither set, or after cancellation, data
        /// stays null.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {

            // Report Work Order Detail
            ReportWorkOrder data = null;
            try
            {
                // When opening work order from history
                if (!String.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    // For a saved report the work order comes nested inside the history detail
                    // response.
                    var reportWorkDoneData = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(_workOrderHistoryId, cancelToken);
                    if (reportWorkDoneData != null) { data = reportWorkDoneData.WorkOrderDetail; }
                }
                // For onboard report work order part (ex - Fluid Analysis)
                else if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Set even when null, so SetOfficeJobDescription skips the text for a missing work
            // order.
            JobDetails = data;
            if (data != null)
            {
                var workOrderDetails = TransformRwdObject(data);
                // The response is mapped into the fluid-analysis model first; see
                // TransformRwdObject for which fields carry over.
                WorkOrderDetails = new FluidAnalysisReportWorkOrderViewModel(workOrderDetails, NavigationContext);
                // Hooks date changes so picking a work done date loads counter readings.
                WorkOrderDetails.OnWorkDoneDateChangedAction = OnWorkDoneDateChanged;
                // One day after the last completion at midnight: completed 10 March 14:30 gives 11
                // March 00:00; MapLandingFormItem uses it as the wizard's FromDate.
                WorkOrderDetails.LastCompletedDate = data.LastCompletedDate?.Date.AddDays(1);
            }
            else
            {
                // An empty view model is created when no data came back, so later code that uses
                // WorkOrderDetails always finds an object.
                WorkOrderDetails = new FluidAnalysisReportWorkOrderViewModel(NavigationContext);
            }

            // Any property change on the work order re-evaluates the commands; the anonymous
            // delegate cannot be removed later.
            WorkOrderDetails.PropertyChanged += delegate { RaiseCommandChanges(); };
            // When the work order save reports success, attachments are uploaded against the new
            // history id.
            WorkOrderDetails.SaveExecuted += WorkOrderDetails_SaveExecuted;
            // Updates Map and Save now that WorkOrderDetails exists.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reloads counter readings only for a new report with at least one counter shown; in edit
        /// mode the saved readings stay as loaded.
        /// </summary>
        private void OnWorkDoneDateChanged()
        {
            if (WorkOrderDetails != null)
            {
                if (!IsInEditMode)
                {
                    if (WorkOrderDetails.ShowCounterRunningHours || WorkOrderDetails.ShowCounterRevolutions || WorkOrderDetails.ShowCounterEvents)
                    {
                        // Started without awaiting; the method handles its own busy state and
                        // results.
                        var task = GetComponentCounterReadings();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the fields the fluid-analysis work order view model needs; a null input gives an
        /// empty model.
        /// </summary>
        private FluidAnalysisReportWorkOrder TransformRwdObject(ReportWorkOrder data)
        {
            var fluidAnalysisWorkOrder = new FluidAnalysisReportWorkOrder();
            if (data != null)
            {
                fluidAnalysisWorkOrder.VesId = _vesselId;
                fluidAnalysisWorkOrder.PwoId = data.PwoId;
                fluidAnalysisWorkOrder.PstId = data.PstId;
                // The work done date is copied only when opening history, so a new report starts
                // without a date and the user's choice triggers the counter reading load.
                fluidAnalysisWorkOrder.WorkDoneDate = String.IsNullOrWhiteSpace(_workOrderHistoryId) ? null : data.WorkDoneDate;
                fluidAnalysisWorkOrder.DueDate = data.DueDate;
                fluidAnalysisWorkOrder.DueInterval = data.DueInterval;
                fluidAnalysisWorkOrder.PtrId = data.PtrId;
                fluidAnalysisWorkOrder.JobIntervalId = data.JobIntervalId;
                fluidAnalysisWorkOrder.HasRunningHoursCounter = data.HasRunningHoursCounter;
                fluidAnalysisWorkOrder.HasEventCounter = data.HasEventCounter;
                fluidAnalysisWorkOrder.HasRevolutionCounter = data.HasRevolutionCounter;
                fluidAnalysisWorkOrder.DueDateIntervalTypeId = data.DueDateIntervalTypeId;
                fluidAnalysisWorkOrder.IsCalenderBased = data.IsCalenderBased;
                fluidAnalysisWorkOrder.MeterMode = data.MeterMode;

                // Interval values are copied one by one into the model type; when the source is
                // null or empty the list keeps the model's default.
                if (data.JobIntervalValues != null && data.JobIntervalValues.Any())
                {
                    fluidAnalysisWorkOrder.JobIntervalValues = new List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue>();
                    data.JobIntervalValues.ForEach(x =>
                    {
                        fluidAnalysisWorkOrder.JobIntervalValues.Add(new EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue
                        {
                            PtvId = x.PtvId,
                            PstId = x.PstId,
                            PjiId = x.PjiId,
                            IntervalValue = x.IntervalValue,
                            IntervalToValue = x.IntervalToValue,
                            EventDescription = x.EventDescription,
                            IsDeleted = x.IsDeleted,
                            IntervalType = x.IntervalType,
                            IsCalenderBased = x.IsCalenderBased
                        });
                    });
                }
            }
            return fluidAnalysisWorkOrder;
        }

        /// <summary>
        /// Builds the guideline text, a line break, then the description; for example guideline
        /// "Check oil" and description "Drain sump" give "Check oil&lt;br/&gt;" followed by the
        /// converted description.
        /// </summary>
        private void SetOfficeJobDescription()
        {
            if (JobDetails == null) { return; }
            // A null guideline text interpolates as empty, so the result then starts with the
            // break tag.
            var jobDescription = $"{JobDetails.JobGuidelineText}<br/>";
            // Text that already starts as a full HTML document, or is blank, is appended as is;
            // anything else goes through the shared HTML conversion.
            if (!String.IsNullOrWhiteSpace(JobDetails.JobDescription) &&
                                    !JobDetails.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                jobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(JobDetails.JobDescription);
            }
            else
            {
                jobDescription += JobDetails.JobDescription;
            }

            OfficeJobDescription = jobDescription;
        }
        #endregion

        #region Basic Details

        /// <summary>
        /// Raised by the work order view model after its save; only a true result goes on to the
        /// attachment upload.
        /// </summary>
        private void WorkOrderDetails_SaveExecuted(object sender, EventArgs<Boolean> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                // Started without awaiting; the upload, messages and closing all happen inside
                // SaveAttachments.
                var task = SaveAttachments(WorkOrderDetails.WorkOrderHistoryId, Attachments);
            }
        }

        /// <summary>
        /// Uploads pending attachments under the saved history id, then notifies other views and
        /// closes the screen.
        /// </summary>
        private async Task SaveAttachments(String requestId, DocumentDetailCollectionViewModel attachments)
        {
            AddIsBusy();
            try
            {
                // Skips the upload when there are no attachments or when the vessel or request id
                // is blank; the messages below are sent either way.
                if (attachments != null && attachments.Any() && !String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(requestId))
                {
                    await attachments.UploadAttachments(_vesselId, requestId, DocumentCategory.FluidAnalysisAttachment);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            //Message Send
            Messenger.Default.Send(true, _parentId);
            // Beside the parent token, the pending-reviews list is told to refresh and the work
            // order list gets a WorkDone status on its refresh token.
            Messenger.Default.Send(true, "RefreshPendingReviews");
            Messenger.Default.Send<JobStatus?>(JobStatus.WorkDone, "WorkOrderRefreshToken");
            // Closing comes last, after the upload and every message have been sent.
            CloseAfterSave();
        }

        /// <summary>
        /// Opens the component editor only when system area, component and vessel are all known,
        /// which needs a successful component lookup.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!String.IsNullOrWhiteSpace(_systemAreaId) && !String.IsNullOrWhiteSpace(_componentId) && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, _selectedVessel);
            }
        }

        /// <summary>
        /// Save stays disabled until something marks the navigation context dirty, for example
        /// SetLandingFormDetails.
        /// </summary>
        private Boolean CanReportWorkDone() { return NavigationContext != null && NavigationContext.IsDirty; }

        /// <summary>
        /// Both the work order's own checks and this view model's Validate must pass before the
        /// landing links are synced and the save starts.
        /// </summary>
        private void ReportWorkDone()
        {
            if (WorkOrderDetails != null && WorkOrderDetails.Validate() && Validate())
            {
                // Must run before the save so the link list it builds is part of the saved entity.
                SetSave();
                var task = ReportWorkDoneAsync();
            }
        }

        /// <summary>
        /// Awaits the work order save; the follow-up work runs from the SaveExecuted handler, not
        /// here.
        /// </summary>
        private async Task ReportWorkDoneAsync()
        {
            AddIsBusy();
            try
            {
                await WorkOrderDetails.Save();
            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Syncs the work order's link list with the mapped landing items; when there are no
        /// landing items the list is left untouched.
        /// </summary>
        private void SetSave()
        {
            if (WorkOrderDetails != null && WorkOrderDetails.Entity != null && LandingDetails != null && LandingDetails.Entity != null && LandingDetails.Entity.LandingItems != null && LandingDetails.Entity.LandingItems.Any())
            {
                // The link list is created on first use so the loop below can add to it.
                if (WorkOrderDetails.Entity.LinkDetailList == null) { WorkOrderDetails.Entity.LinkDetailList = new List<VesModuleAssociationDetail>(); }

                // Each landing item gets one link: an existing link with the same RelatedId is
                // reused and revived, otherwise a new one is added, so repeated saves create no
                // duplicates.
                LandingDetails.Entity.LandingItems.ForEach(x =>
                {
                    var detail = WorkOrderDetails.Entity.LinkDetailList.FirstOrDefault(l => l.RelatedId == x.LfiId);
                    if (detail == null)
                    {
                        detail = new VesModuleAssociationDetail();
                        WorkOrderDetails.Entity.LinkDetailList.Add(detail);
                    }
                    detail.VesId = _vesselId;
                    detail.RelatedId = x.LfiId;
                    detail.IsDeleted = false;
                });

                // Links whose item is no longer mapped are flagged as deleted instead of removed;
                // with items A and B mapped and old links for A and C, A stays, B is added and C
                // is flagged.
                WorkOrderDetails.Entity.LinkDetailList.ForEach(x =>
                {
                    if (!LandingDetails.Entity.LandingItems.Any(m => m.LfiId == x.RelatedId))
                    {
                        x.IsDeleted = true;
                    }
                });
            }
        }
        #endregion

        #region Landing Form Item Mapping

        private Boolean CanMapLandingFormItem()
        {
            return WorkOrderDetails != null;
        }

        /// <summary>
        /// Opens the landing-item mapping wizard limited to under-utilisation forms from the day
        /// after the last completion up to today.
        /// </summary>
        private void MapLandingFormItem()
        {
            // When LastCompletedDate is null, for example for an empty work order, the wizard
            // receives no start date.
            var parameter = new CommonViewNavigationParameter
            {
                FromDate = WorkOrderDetails.LastCompletedDate,
                ToDate = System.DateTime.Today,
                VesselId = _vesselId,
                SelectedVessel = _selectedVessel,
                ComponentId = _componentId,
                WorkOrderId = _workOrderId,
                SystemAreaId = _systemAreaId,
                PopupOrigin = "WorkBasket",
                StatusIds = new List<string> { EnumsHelper.GetKeyValue(LandingFormStatus.UnderUtilisation) },
                OnDataSaveAction = SetLandingFormDetails
            };
            // The wizard calls SetLandingFormDetails with its selection when the user saves it.
            VMService.ModuleNavigationService.Common.NavigateToCommonMapLandingItemWizardView(NavigationContext, parameter);
        }

        /// <summary>
        /// Marks the screen dirty first, so Save becomes available even if the selection cannot be
        /// read.
        /// </summary>
        private void SetLandingFormDetails(Object details)
        {
            // Dirty state is what CanReportWorkDone checks.
            AddIsDirty();

            var landingFormDetail = details as CommonMapLandingItemSharedData;
            if (landingFormDetail != null)
            {
                var lfdId = landingFormDetail.LfdId;
                var lfiIds = landingFormDetail.LfiIds;

                // Started without awaiting; GetLandingFormDetail sets LandingDetails when it
                // finishes.
                var task = GetLandingFormDetail(lfdId, lfiIds);
            }
        }
        /// <summary>
        /// Fetches the chosen landing form with the selected item ids and puts it into
        /// LandingDetails.
        /// </summary>
        private async Task GetLandingFormDetail(String lfdId, List<String> lfiIds)
        {
            AddIsBusy();
            // Releases the current token before reading the one to use for this request.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            LandingFormDetail result = null;
            try
            {
                // Without vessel or landing form id no call is made and result stays null.
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(lfdId))
                {
                    var request = new FluidAnalysisLandedItemsDetailRequest
                    {
                        VesId = _vesselId,
                        LfdId = lfdId,
                        LfiIds = lfiIds
                    };

                    result = await VMService.DataService.SSMarineWorkBasketAPI.GetFluidAnalysisLandedItemDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null result clears LandingDetails, which in turn clears IsLandingFormLinked
            // through the setter.
            if (result != null)
            {
                LandingDetails = new LandingFormDetailViewModel(result, NavigationContext);
            }
            else
            {
                LandingDetails = null;
            }
        }

        /// <summary>
        /// Unmapping only makes sense while a landing form is set.
        /// </summary>
        private Boolean CanUnmapLandingFormItem()
        {
            return LandingDetails != null;
        }

        /// <summary>
        /// Asks for confirmation; only an explicit Yes clears the mapping, while No or closing the
        /// dialog leaves it.
        /// </summary>
        private void UnmapLandingFormItem()
        {
            VMService.DialogService.Confirm(
                new DialogParameters
                {
                    Content = "Are you sure you want to unmap selected landing item ?",
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Closed = delegate (Boolean? value)
                    {
                        // Equals handles the nullable result, so null and false are both treated
                        // as No.
                        if (Equals(value, true))
                        {

                            // The old view model's dirty state is cleared and it is cleaned up
                            // before the reference is dropped.
                            if (LandingDetails != null) { LandingDetails.ClearIsDirty(); LandingDetails.Cleanup(); }
                            // Going through the setter also clears IsLandingFormLinked and
                            // disables Unmap.
                            LandingDetails = null;
                        }
                    }
                });
        }

        #endregion

        #region Component Counter

        /// <summary>
        /// Clears all counter values and lists, fetches readings around the chosen work done date
        /// and sorts them into Most Recent (after), Present (same day) and Previous (before) rows.
        /// </summary>
        private async Task GetComponentCounterReadings()
        {
            // Resetting first keeps readings from an earlier date from lingering, and leaves
            // required counters empty so Validate fails until new values arrive.
            WorkOrderDetails.PreviousDate = null;
            WorkOrderDetails.PreviousReading = null;
            WorkOrderDetails.MostRecentDate = null;
            WorkOrderDetails.MostRecentReading = null;
            WorkOrderDetails.CounterReading = null;

            WorkOrderDetails.PreviousRevolutionReadingDate = null;
            WorkOrderDetails.PreviousRevolutionReading = null;
            WorkOrderDetails.MostRecentRevolutionReadingDate = null;
            WorkOrderDetails.MostRecentRevolutionReading = null;
            WorkOrderDetails.CounterRevolutionsReading = null;

            WorkOrderDetails.PreviousEventReadingDate = null;
            WorkOrderDetails.PreviousEventReading = null;
            WorkOrderDetails.MostRecentEventReadingDate = null;
            WorkOrderDetails.MostRecentEventReading = null;
            WorkOrderDetails.CounterEventsReading = null;

            if (HoursList != null) { HoursList.Clear(); }
            if (RevolutionList != null) { RevolutionList.Clear(); }
            if (EventsList != null) { EventsList.Clear(); }
            // Stays false unless the request below returns rows.
            IsReadingAvailable = false;

            // A fresh cancellation token is used for each date change.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The request is built before the null check; it is sent only when a work done date is
            // set.
            var request = new ComponentRunningHoursReadingRequest
            {
                WorkDoneDate = Convert.ToDateTime(WorkOrderDetails.WorkDoneDate),
                ComponentId = WorkOrderDetails.PtrId,
                HasRunningHours = WorkOrderDetails.ShowCounterRunningHours,
                HasRevolutions = WorkOrderDetails.ShowCounterRevolutions,
                HasEvents = WorkOrderDetails.ShowCounterEvents
            };
            List<ComponentRunningHoursReadingResponse> result = null;

            try
            {
                if (WorkOrderDetails.WorkDoneDate != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunningHrsReading(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // With no rows, or after cancellation or with no date, the work done date is cleared
            // in the else branch.
            if (result != null && result.Any())
            {

                // True here, since this method only runs when at least one counter is shown.
                IsReadingAvailable = WorkOrderDetails.ShowCounterRunningHours || WorkOrderDetails.ShowCounterRevolutions || WorkOrderDetails.ShowCounterEvents;
                List<ComponentReadingViewModel> runningHoursData = null;
                List<ComponentReadingViewModel> revolutionsData = null;
                List<ComponentReadingViewModel> eventsData = null;

                // Each shown counter starts with one editable Present row for the work done date;
                // edits go back through UpdateReading.
                if (WorkOrderDetails != null && WorkOrderDetails.ShowCounterRunningHours)
                    runningHoursData = new List<ComponentReadingViewModel>{ new ComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Running),
                        ReadingDate = WorkOrderDetails.WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    } };

                if (WorkOrderDetails != null && WorkOrderDetails.ShowCounterRevolutions)
                    revolutionsData = new List<ComponentReadingViewModel> { new ComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                        ReadingDate = WorkOrderDetails.WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    } };

                if (WorkOrderDetails != null && WorkOrderDetails.ShowCounterEvents)
                    eventsData = new List<ComponentReadingViewModel> { new ComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                        ReadingDate = WorkOrderDetails.WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    } };

                // Rows are grouped by the day of RunDate against the work done date; a blank
                // interval type counts as running hours.
                foreach (var item in result)
                {
                    if (item != null)
                    {
                        // Later readings become Most Recent rows with SortOrder 1; each matching
                        // row also overwrites the work order's most recent value, so the last such
                        // row in the response sets it.
                        if (item.RunDate.Date > WorkOrderDetails.WorkDoneDate)
                        {
                            // Counters that are not shown have a null list, so their rows update
                            // the work order values but add no list entry.
                            if (String.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Running))
                            {
                                WorkOrderDetails.MostRecentReading = item.RunningHours;
                                WorkOrderDetails.MostRecentDate = item.RunDate;
                                var mostRecentdata = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Running),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 1,
                                };
                                if (runningHoursData != null) { runningHoursData.Add(mostRecentdata); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                            {
                                WorkOrderDetails.MostRecentRevolutionReading = item.RunningHours;
                                WorkOrderDetails.MostRecentRevolutionReadingDate = item.RunDate;
                                var mostRecentdata = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 1,
                                };
                                if (revolutionsData != null) { revolutionsData.Add(mostRecentdata); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                            {
                                WorkOrderDetails.MostRecentEventReading = item.RunningHours;
                                WorkOrderDetails.MostRecentEventReadingDate = item.RunDate;
                                var mostRecentdata = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 1,
                                };
                                if (eventsData != null) { eventsData.Add(mostRecentdata); }
                            }
                        }
                        else if (item.RunDate.Date == WorkOrderDetails.WorkDoneDate)
                        {
                            // A reading already recorded on the work done day fills the Present
                            // row and locks it, so the user cannot enter a second value for that
                            // day.
                            if (String.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Running))
                            {
                                if (runningHoursData != null && runningHoursData.Any(x => x.Category.Equals("Present")))
                                {
                                    var data = runningHoursData.FirstOrDefault(x => x.Category.Equals("Present"));
                                    if (data != null)
                                    {
                                        data.Reading = item.RunningHours;
                                        data.MeterReading = item.TotalMeterReading;
                                        // The work order's counter value is taken from the
                                        // recorded reading so Validate sees it.
                                        data.IsReadingEditable = false;
                                    }
                                    WorkOrderDetails.CounterReading = item.RunningHours;
                                }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                            {
                                if (revolutionsData != null && revolutionsData.Any(x => x.Category.Equals("Present")))
                                {
                                    var data = revolutionsData.FirstOrDefault(x => x.Category.Equals("Present"));
                                    if (data != null)
                                    {
                                        data.Reading = item.RunningHours;
                                        data.MeterReading = item.TotalMeterReading;
                                        data.IsReadingEditable = false;
                                    }
                                    WorkOrderDetails.CounterRevolutionsReading = item.RunningHours;
                                }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                            {
                                if (eventsData != null && eventsData.Any(x => x.Category.Equals("Present")))
                                {
                                    var data = eventsData.FirstOrDefault(x => x.Category.Equals("Present"));
                                    if (data != null)
                                    {
                                        data.Reading = item.RunningHours;
                                        data.MeterReading = item.TotalMeterReading;
                                        data.IsReadingEditable = false;
                                    }
                                    WorkOrderDetails.CounterEventsReading = item.RunningHours;
                                }
                            }
                        }
                        else if (item.RunDate.Date < WorkOrderDetails.WorkDoneDate)
                        {
                            // Earlier readings become Previous rows with SortOrder 3 and set the
                            // work order's previous reading and date used by the bound checks.
                            if (String.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Running))
                            {
                                WorkOrderDetails.PreviousReading = item.RunningHours;
                                WorkOrderDetails.PreviousDate = item.RunDate;
                                var previousData = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Running),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 3,
                                };
                                if (runningHoursData != null) { runningHoursData.Add(previousData); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                            {
                                WorkOrderDetails.PreviousRevolutionReading = item.RunningHours;
                                WorkOrderDetails.PreviousRevolutionReadingDate = item.RunDate;
                                var previousData = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 3,
                                };
                                if (revolutionsData != null) { revolutionsData.Add(previousData); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                            {
                                WorkOrderDetails.PreviousEventReading = item.RunningHours;
                                WorkOrderDetails.PreviousEventReadingDate = item.RunDate;
                                var previousData = new ComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    MeterReading = item.TotalMeterReading,
                                    SortOrder = 3,
                                };
                                if (eventsData != null) { eventsData.Add(previousData); }
                            }
                        }
                    }
                }

                // Sorting by SortOrder gives Most Recent, Present, Previous; when there are
                // several rows with the same SortOrder they keep the response order.
                if (runningHoursData != null && runningHoursData.Any())
                {
                    HoursList = new CounterReadingCollectionViewModel(NavigationContext, runningHoursData.OrderBy(x => x.SortOrder).ToList());
                    if (HoursList != null)
                    {
                        ComponentReadingViewModel item = null;
                        // The Present row gets copies of the first Most Recent and first Previous
                        // readings so it can show its neighbours.
                        if (HoursList.Any(x => x.Category.Equals("Present"))) item = HoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (item != null)
                        {
                            if (HoursList.Any(x => x.Category.Equals("Most Recent")))
                            {
                                var mostRecentReading = HoursList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                                if (mostRecentReading != null)
                                {
                                    item.MostRecentReading = mostRecentReading.Reading;
                                    item.MostRecentMeterReading = mostRecentReading.MeterReading;
                                }

                            }
                            if (HoursList.Any(x => x.Category.Equals("Previous")))
                            {
                                var previousReading = HoursList.FirstOrDefault(x => x.Category.Equals("Previous"));
                                if (previousReading != null)
                                {
                                    item.PreviousReading = previousReading.Reading;
                                    item.PreviousMeterReading = previousReading.MeterReading;
                                    item.PreviousDate = previousReading.ReadingDate;
                                }

                            }
                        }
                    }
                }

                // Revolutions are arranged the same way as running hours.
                if (revolutionsData != null && revolutionsData.Any())
                {
                    RevolutionList = new CounterReadingCollectionViewModel(NavigationContext, revolutionsData.OrderBy(x => x.SortOrder).ToList());
                    if (RevolutionList != null)
                    {
                        ComponentReadingViewModel item = null;
                        if (RevolutionList.Any(x => x.Category.Equals("Present"))) item = RevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (item != null)
                        {
                            if (RevolutionList.Any(x => x.Category.Equals("Most Recent")))
                            {
                                var mostRecentReading = RevolutionList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                                if (mostRecentReading != null)
                                {
                                    item.MostRecentReading = mostRecentReading.Reading;
                                    item.MostRecentMeterReading = mostRecentReading.MeterReading;
                                }

                            }
                            if (RevolutionList.Any(x => x.Category.Equals("Previous")))
                            {
                                var previousReading = RevolutionList.FirstOrDefault(x => x.Category.Equals("Previous"));
                                if (previousReading != null)
                                {
                                    item.PreviousReading = previousReading.Reading;
                                    item.PreviousMeterReading = previousReading.MeterReading;
                                    item.PreviousDate = previousReading.ReadingDate;
                                }

                            }
                        }
                    }
                }

                // Events are arranged the same way as running hours.
                if (eventsData != null && eventsData.Any())
                {
                    EventsList = new CounterReadingCollectionViewModel(NavigationContext, eventsData.OrderBy(x => x.SortOrder).ToList());
                    if (EventsList != null)
                    {
                        ComponentReadingViewModel item = null;
                        if (EventsList.Any(x => x.Category.Equals("Present"))) item = EventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (item != null)
                        {
                            if (EventsList.Any(x => x.Category.Equals("Most Recent")))
                            {
                                var mostRecentReading = EventsList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                                if (mostRecentReading != null)
                                {
                                    item.MostRecentReading = mostRecentReading.Reading;
                                    item.MostRecentMeterReading = mostRecentReading.MeterReading;
                                }

                            }
                            if (EventsList.Any(x => x.Category.Equals("Previous")))
                            {
                                var previousReading = EventsList.FirstOrDefault(x => x.Category.Equals("Previous"));
                                if (previousReading != null)
                                {
                                    item.PreviousReading = previousReading.Reading;
                                    item.PreviousMeterReading = previousReading.MeterReading;
                                    item.PreviousDate = previousReading.ReadingDate;
                                }

                            }
                        }
                    }
                }
            }
            else
            {
                // Clearing the date when no readings came back means the user has to pick a date
                // again.
                WorkOrderDetails.WorkDoneDate = null;
            }
        }

        /// <summary>
        /// Called when a Present row's reading changes; it copies the reading and meter reading
        /// into the matching work order counter.
        /// </summary>
        private void UpdateReading(ComponentReadingViewModel item)
        {
            // Rows without an interval type, or with a category other than Present, change no work
            // order value.
            if (item != null && !String.IsNullOrWhiteSpace(item.IntervalTypeId))
            {
                if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Running)))
                {
                    if (WorkOrderDetails != null && !String.IsNullOrWhiteSpace(item.Category) && item.Category.Equals("Present"))
                    {
                        WorkOrderDetails.CounterReading = item.Reading;
                        WorkOrderDetails.RunningHoursMeterReading = item.MeterReading;
                    }
                }
                else if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)))
                {
                    if (WorkOrderDetails != null && !String.IsNullOrWhiteSpace(item.Category) && item.Category.Equals("Present"))
                    {
                        WorkOrderDetails.CounterRevolutionsReading = item.Reading;
                        WorkOrderDetails.RevolutionsMeterReading = item.MeterReading;
                    }
                }
                else if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Events)))
                {
                    if (WorkOrderDetails != null && !String.IsNullOrWhiteSpace(item.Category) && item.Category.Equals("Present"))
                    {
                        WorkOrderDetails.CounterEventsReading = item.Reading;
                        WorkOrderDetails.EventsMeterReading = item.MeterReading;
                    }
                }
            }
            // Runs for every call so Save re-checks after any reading edit.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Without a previous reading any value passes; otherwise the reading must be at least the
        /// previous one and, if a most recent one exists, at most that. Previous 100, most recent
        /// 300: 250 passes, 90 and 310 fail.
        /// </summary>
        private Boolean IsBetweenBounds(int? currentReading, int? previousReading, int? mostRecentReading)
        {
            Boolean isValid = true;
            if (previousReading != null)
            {
                isValid = currentReading >= previousReading;
                if (mostRecentReading != null)
                    isValid = isValid && currentReading <= mostRecentReading;
            }
            return isValid;
        }

        /// <summary>
        /// Limits how far running hours can grow since the previous reading; without a previous
        /// reading and date there is no limit.
        /// </summary>
        private Boolean IsValidHourReading()
        {
            if (WorkOrderDetails.PreviousReading != null && WorkOrderDetails.PreviousDate != null)
            {
                // Growth since the previous reading, for example 1080 - 1000 = 80.
                var init = WorkOrderDetails.CounterReading - WorkOrderDetails.PreviousReading;
                // The limit is 25 times the whole days between the previous date and the work done
                // date; four days give 100, so 80 passes and 120 fails.
                var x = 25 * (WorkOrderDetails.WorkDoneDate - WorkOrderDetails.PreviousDate).Value.Days;
                return init <= x;
            }
            return true;
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Cleans up each child view model it owns and drops the references, then lets the base
        /// class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null) { _selectedVessel = null; }
            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; }
            if (_componentDetails != null) { _componentDetails.Cleanup(); _componentDetails = null; }
            if (_componentHierarchy != null) { _componentHierarchy.ForEach(x => x.Cleanup()); _componentHierarchy.Clear(); _componentHierarchy = null; }
            // The date-changed callback is detached before cleanup so the old work order cannot
            // call back into this view model.
            if (_workOrderDetails != null) { _workOrderDetails.OnWorkDoneDateChangedAction -= OnWorkDoneDateChanged; _workOrderDetails.Cleanup(); _workOrderDetails = null; }
            if (_jobDetails != null) { _jobDetails = null; }
            if (_landingDetails != null) { _landingDetails.Cleanup(); _landingDetails = null; }
            if (_attachments != null) { _attachments.Cleanup(); _attachments = null; }
            if (_hoursList != null) { _hoursList.Cleanup(); _hoursList = null; }
            if (_eventsList != null) { _eventsList.Cleanup(); _eventsList = null; }
            if (_revolutionList != null) { _revolutionList.Cleanup(); _revolutionList = null; }

            // Clearing the command fields makes the getters build new commands if the view model
            // is refreshed again.
            _saveCommand = null;
            _navigateComponentDetailCommand = null;
            _mapLandingFormItemCommand = null;
            _unmapLandingFormItemCommand = null;

            // Base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

        #endregion
        #endregion
    }
}
