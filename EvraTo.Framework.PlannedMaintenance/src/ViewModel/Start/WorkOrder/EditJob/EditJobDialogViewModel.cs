/*
 * Backs a dialog where a user asks for a change to a maintenance job on a work order. RefreshAsync
 * reads the IDs from the navigation parameter and reads the interval permission. It then loads the
 * edit request, the header panels and the drop-down lists in parallel under one cancellation
 * token. After every load finishes, two job types are removed and the lists are handed to
 * JobDetails before it initialises itself. New values start as copies of the Old ones, so Validate
 * can refuse a request that changes nothing. Sending validates, copies the edits into the request
 * entity, marks it Pending and saves it through the core service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using ScheduleJobIntervalType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.EditJob
{
    /// <summary>
    /// Acts as the owner of the Request and JobDetails child view models. Both get
    /// RaiseCommandChanges as their ExternalChanges callback, so edits made in either one
    /// re-evaluate whether SendRequestCommand can run.
    /// </summary>
    public class EditJobDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Component, vessel, work order, schedule task and job IDs are filled only by
        /// ExtractParameters. Every service call and navigation reads them, so they must be set
        /// before GetDetailsAsync runs.
        /// </summary>
        private string _componentId;
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// When empty, the work order header is loaded as unplanned work; otherwise the core
        /// service is used. The value is also passed to JobDetails as PstId.
        /// </summary>
        private string _scheduleTaskId;
        private string _workOrderId;
        private string _jobId;

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private EditWorkOrderRequestViewModel _jobDetails;
        private PMSRequestViewModel _request;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// Nothing in this class assigns or reads this list apart from its own property; Cleanup
        /// does not touch it.
        /// </summary>
        private List<string> _otherComponents;
        /// <summary>
        /// Set from a module security key on each refresh. It has no setter, so RefreshAsync raises
        /// the change notification by hand.
        /// </summary>
        private bool _canUpdateJobInterval;
        #endregion Private Members

        #region Public Members
        /// <summary>
        /// The data-bound properties below use the MvvmLight Set helper. Set raises PropertyChanged
        /// only when the new value differs from the old one. Cleanup clears the backing fields
        /// directly, so it raises no notifications.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }

            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }

            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }

            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }

            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public EditWorkOrderRequestViewModel JobDetails
        {
            get { return _jobDetails; }

            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        public PMSRequestViewModel Request
        {
            get { return _request; }

            set { Set(() => Request, ref _request, value); }
        }

        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set { Set(() => JobTypeList, ref _jobTypeList, value); }
        }

        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public List<string> OtherComponents
        {
            get { return _otherComponents; }
            set { Set(() => OtherComponents, ref _otherComponents, value); }
        }

        /// <summary>
        /// Read-only for bindings: it reflects the permission read in RefreshAsync and cannot be
        /// changed from the view.
        /// </summary>
        public bool CanUpdateJobInterval
        {
            get
            {
                return _canUpdateJobInterval;
            }
        }
        #endregion Public Members

        #region Commands
        private RelayCommand _sendRequestCommand;
        /// <summary>
        /// Created lazily on first access. Its enabled state comes from CanSendRequest, which is
        /// re-queried whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SendRequestCommand
        {
            get
            {
                // RaiseCommandChanges checks the backing field for null, so a command that no view
                // has read yet is not created just to notify it.
                return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRequest, CanSendRequest));
            }
        }

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion Commands

        #region Constructor
        /// <summary>
        /// The two strings are handed to the base navigation view model; the third base argument is
        /// null. In the designer the constructor returns early, and at runtime it does no work
        /// either: all loading happens in RefreshAsync.
        /// </summary>
        public EditJobDialogViewModel() : base("Request WO Edit", "Request WO Edit Dialogue", null)
        {
            if (IsInDesignMode)
            {
                return;
            }
        }
        #endregion Constructor

        #region Overriden Methods
        /// <summary>
        /// Order matters here. ExtractParameters must run first because the permission notification
        /// and GetDetailsAsync depend on nothing else, but every fetch inside GetDetailsAsync reads
        /// the extracted IDs. Any exception other than cancellation thrown by a fetch reaches the
        /// caller through the awaited task.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // The module name and key are passed as they stand. Only the Permission flag of the
            // returned key is kept.
            _canUpdateJobInterval = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5D7D13C3-3A0D-46BD-B8A5-104018951703").Permission;
            RaisePropertyChanged(() => CanUpdateJobInterval);
            await GetDetailsAsync();
        }

        /// <summary>
        /// Passed to both child view models as ExternalChanges and called on every Request property
        /// change. It refreshes SendRequestCommand and then lets the base class refresh its own
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_sendRequestCommand != null)
            {
                SendRequestCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Collects two kinds of failure: invalid content, and an edit that differs in nothing.
        /// Each failure shows its own error alert, so both can appear at once. base.Validate is
        /// evaluated as the left operand, so it runs even when the local checks have already
        /// failed.
        /// </summary>
        public override bool Validate()
        {
            bool isJobDescValid = true;

            if (_jobDetails != null)
            {
                // Delegates field-level checks to the job editor. Any alerts it raises are its
                // own.
                isJobDescValid = _jobDetails.Validate();
            }

            // A missing Request skips this check rather than failing it.
            if (_request != null && !_request.CheckIfNewJobDescriptionIsValid())
            {
                isJobDescValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Suggested job description cannot be blank.");
            }

            // True only when JobDetails exists and none of these hold: name, interval or type
            // flagged as updatable; Old and New description differ; an enabled other component is
            // selected. Example: only the description is edited, so Old differs from New, the
            // fourth term is false, and the request passes. If JobDetails is null the whole value
            // is false and no "modify at least one" alert is shown.
            bool isAnyFieldChanged = _jobDetails != null
                                     && !_jobDetails.CanUpdateName
                                     && !_jobDetails.CanUpdateInterval
                                     && !_jobDetails.CanUpdateType
                                     && (_request == null || _request.OldJobDescription == _request.NewJobDescription)
                                     && (_jobDetails.OtherComponents == null || !_jobDetails.OtherComponents.Any(x => x.IsEnabled && x.IsSelected));

            // Raised only when the content is otherwise valid, so a blank description does not
            // also produce this second alert.
            if (isJobDescValid && isAnyFieldChanged)
            {
                isJobDescValid = false;

                VMService.DialogService.AlertOnUI(MessageType.Error, "Please modify at least one for Request Job field: Name, Type, Interval, Component Mapping, or Job Description.");
            }

            return base.Validate() && isJobDescValid;
        }
        #endregion Overriden Methods

        #region Private Method
        /// <summary>
        /// Get Description from DB and convert it to HTML format to display in page
        /// </summary>
        private string GetHtmlFormatDescription(string description)
        {
            // Null, empty or whitespace text is returned unchanged instead of being passed to the
            // converter.
            if (!string.IsNullOrWhiteSpace(description))
            {
                description = SharedFunctions.GetJobDescriptionInHtmlFormat(description);
            }

            return description;
        }

        /// <summary>
        /// Accepts only a Dictionary&lt;string, object&gt;. Any other parameter, including null,
        /// leaves the IDs from an earlier refresh in place. A missing key sets its ID to null. A
        /// key present with a null value becomes an empty string through Convert.ToString, and the
        /// later IsNullOrWhiteSpace checks treat that the same as absent.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;

                if (param != null)
                {
                    _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                    _parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
                    _componentId = param.ContainsKey("ComponentId") ? Convert.ToString(param["ComponentId"]) : null;
                    _workOrderId = param.ContainsKey("WorkOrderId") ? Convert.ToString(param["WorkOrderId"]) : null;
                    _scheduleTaskId = param.ContainsKey("ScheduleTaskId") ? Convert.ToString(param["ScheduleTaskId"]) : null;
                    _jobId = param.ContainsKey("JobId") ? Convert.ToString(param["JobId"]) : null;
                }
            }
        }

        /// <summary>
        /// Replaces the current cancellation token and passes the new one to every fetch.
        /// Post-processing below runs only after all three groups have completed. A cancelled fetch
        /// just leaves its property unset rather than failing the group.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetJobDetails(token),
                  GetHeaders(token),
                  GetDropDowns(token));

            // Must follow the WhenAll: JobTypeList exists only after GetJobTypes has finished.
            // Without it, JobDetails would receive a list that still holds these two types.
            RemoveCbmFromJobTypes();
            RemoveCertificateFromJobTypes();

            if (_jobDetails != null)
            {
                // The lists are assigned before SetJobDetails so it can resolve the job's current
                // type and interval against them. A lookup list that failed to load is passed as
                // null, or as the value left from an earlier refresh.
                _jobDetails.CalendarBasedList = CalendarBasedList;
                _jobDetails.JobIntervalTypeList = JobIntervalTypeList;
                _jobDetails.CounterBasedList = CounterBasedList;
                _jobDetails.JobTypeList = JobTypeList;
                _jobDetails.PstId = _scheduleTaskId;

                _jobDetails.SetJobDetails();

                if (_request != null && _request.Entity != null)
                {
                    // Component mapping is applied only when the service returned a request
                    // entity. The default component is chosen by work order ID after the other
                    // components are set.
                    _jobDetails.SetOtherComponents(_request.Entity.OtherMappedComponents);
                    _jobDetails.SetDefaultComponent(_workOrderId);
                }
            }
        }

        /// <summary>
        /// After this method, Request and JobDetails are never null. When the fetch is cancelled or
        /// returns nothing, empty view models are created in their place, so later code and
        /// bindings need no null checks on them.
        /// </summary>
        private async Task GetJobDetails(CancellationToken token)
        {
            AddIsBusy();
            PMSRequest pmsRequest = null;
            try
            {
                var requestParameter = new GetWorkOrderDetailForEditRequest
                {
                    VesselId = _vesselId,
                    WorkOrderId = _workOrderId,
                    JobId = _jobId
                };

                // Only OperationCanceledException is caught here. Any other failure skips the code
                // below, because RemoveIsBusy in finally still runs, and the failure propagates
                // through GetDetailsAsync.
                pmsRequest = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderDetailForEditRequest(requestParameter, token);
            }
            catch (OperationCanceledException)
            {
                // Ignored exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (pmsRequest != null)
            {
                // Converted before CopyToNewValues, so Old and New descriptions hold the same HTML
                // text. The string comparison in Validate then sees them as equal until the user
                // edits one.
                pmsRequest.OldJobDescription = GetHtmlFormatDescription(pmsRequest.OldJobDescription);

                pmsRequest = CopyToNewValues(pmsRequest);
                // When EditRequest is null, JobDetails is not created here and falls through to
                // the empty instance below.
                Request = new PMSRequestViewModel(pmsRequest, NavigationContext) { ExternalChanges = RaiseCommandChanges };

                if (pmsRequest.EditRequest != null)
                {
                    JobDetails = new EditWorkOrderRequestViewModel(pmsRequest.EditRequest, NavigationContext) { ExternalChanges = RaiseCommandChanges };
                }
            }
            else
            {
                Request = new PMSRequestViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges };
            }

            // A new handler is attached to each Request instance this method creates. Any Request
            // property change re-queries whether SendRequestCommand can run.
            Request.PropertyChanged += (sender, eventArgs) =>
            {
                RaiseCommandChanges();
            };

            if (_jobDetails == null)
            {
                JobDetails = new EditWorkOrderRequestViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges };
            }
        }

        /// <summary>
        /// Changes the passed object in place and returns the same instance. Each New field starts
        /// equal to its Old counterpart, so an untouched dialog represents "no change". NewInterval
        /// is rebuilt only when OldInterval has entries; otherwise it keeps whatever the service
        /// sent.
        /// </summary>
        private PMSRequest CopyToNewValues(PMSRequest source)
        {
            if (source != null)
            {
                source.NewJobDescription = source.OldJobDescription;
                if (source.EditRequest != null)
                {
                    source.EditRequest.NewIntervalType = source.EditRequest.OldIntervalType;
                    source.EditRequest.NewIntervalTypeId = source.EditRequest.OldIntervalTypeId;
                    source.EditRequest.NewJobName = source.EditRequest.OldJobName;
                    source.EditRequest.NewJobType = source.EditRequest.OldJobType;
                    source.EditRequest.NewJobTypeId = source.EditRequest.OldJobTypeId;

                    if (source.EditRequest.OldInterval != null && source.EditRequest.OldInterval.Any())
                    {
                        // New TaskIntervalValue objects are created so editing the new interval
                        // leaves OldInterval intact for comparison. IsCalenderBased is derived
                        // from PjiId rather than copied.
                        source.EditRequest.NewInterval = new List<TaskIntervalValue>();
                        foreach (var item in source.EditRequest.OldInterval)
                        {
                            source.EditRequest.NewInterval.Add(new TaskIntervalValue()
                            {
                                EventDescription = item.EventDescription,
                                IntervalToValue = item.IntervalToValue,
                                IntervalType = item.IntervalType,
                                IntervalValue = item.IntervalValue,
                                IsCalenderBased = IsCalendarBasedInterval(item),
                                PjiId = item.PjiId,
                                PstId = item.PstId,
                                PtvId = item.PtvId
                            });
                        }
                    }
                }
            }

            return source;
        }

        /// <summary>
        /// True only when PjiId equals the key of CalendarIntervalTypes.Days or Month. Any other
        /// interval kind, including a null PjiId, counts as not calendar based.
        /// </summary>
        private bool IsCalendarBasedInterval(TaskIntervalValue interval)
        {
            return interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Days) ||
                   interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month);
        }

        /// <summary>
        /// All four lookups run in parallel and share the refresh token. Each one sets only its own
        /// property, so they do not depend on one another.
        /// </summary>
        private async Task GetDropDowns(CancellationToken token)
        {
            await Task.WhenAll(GetJobTypes(token),
                               GetJobIntervalTypeList(token),
                               GetCounterBasedList(token),
                               GetCalendarBasedList(token));
        }

        /// <summary>
        /// If the call is cancelled or returns null or an empty list, JobTypeList is left as it
        /// was: null on first load, or the previous list on a later refresh.
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> jobTypeList = new List<Lookup>();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Planned, token);
            }
            catch (OperationCanceledException)
            {
                // ignore exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobTypeList != null && jobTypeList.Any())
            {
                // Wrapped in an observable collection so the removals made after loading reach
                // bound views.
                JobTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobTypeList);
            }
        }

        /// <summary>
        /// Removes the ConditionMonitoringTask entry from the planned job types. Only the first
        /// matching entry is removed, so a duplicate would remain.
        /// </summary>
        private void RemoveCbmFromJobTypes()
        {
            if (JobTypeList != null && JobTypeList.Any(type => type.Identifier == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask)))
            {
                Lookup cbm = JobTypeList.FirstOrDefault(type => type.Identifier == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask));
                JobTypeList.Remove(cbm);
            }
        }

        /// <summary>
        /// Same pattern as the removal above, but it compares against a JobType enum from the
        /// shared data services namespace rather than the view-model one.
        /// </summary>
        private void RemoveCertificateFromJobTypes()
        {
            if (JobTypeList != null && JobTypeList.Any(type => type.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.CertificatesSurvey)))
            {
                Lookup cbm = JobTypeList.FirstOrDefault(type => type.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.CertificatesSurvey));
                JobTypeList.Remove(cbm);
            }
        }

        /// <summary>
        /// Asks for only the JobIntervalType attribute code, then filters the result to that code
        /// again. The entries are sorted by SortOrder and limited to the kinds
        /// IsRequiredIntervalType accepts. If some entries return but none pass, the list ends up
        /// empty rather than null.
        /// </summary>
        private async Task GetJobIntervalTypeList(CancellationToken token)
        {
            AddIsBusy();

            List<MaintenanceAttributeLookup> jobAttributeList = null;

            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.JobIntervalType);

            try
            {
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
                // ignored exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                foreach (var intervalType in jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.JobIntervalType))).OrderBy(x => x.SortOrder).ToList())
                {
                    if (IsRequiredIntervalType(intervalType))
                    { 
                        JobIntervalTypeList.Add(intervalType);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only AlarmParameterSet, ShutDownParameterSet, CLoad and Condition. The inner
        /// parentheses do not change the outcome because every term is joined by OR.
        /// </summary>
        private bool IsRequiredIntervalType(MaintenanceAttributeLookup intervalType)
        {
            return (intervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.AlarmParameterSet) ||
            intervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ShutDownParameterSet) ||
            intervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CLoad)) ||
              intervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Condition);
        }

        /// <summary>
        /// Uses the same service call as GetCalendarBasedList, with false instead of true. A null
        /// or empty result leaves CounterBasedList unchanged.
        /// </summary>
        private async Task GetCounterBasedList(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> counterBasedList = null;

            try
            {
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
            }
            catch (OperationCanceledException)
            {
                // ignored exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                // Copied into a new list so the property holds its own instance, which Cleanup
                // later clears.
                CounterBasedList = new List<Lookup>(counterBasedList);
            }
        }

        /// <summary>
        /// Passes true to the shared interval-type call. The result is stored only when it has at
        /// least one entry.
        /// </summary>
        private async Task GetCalendarBasedList(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> calenderBasedList = null;

            try
            {
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
            }
            catch (OperationCanceledException)
            {
                // ignored exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (calenderBasedList != null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }
        }

        /// <summary>
        /// Loads the four header panels in parallel. Each one checks for its own IDs, so a missing
        /// ID skips that panel without affecting the others.
        /// </summary>
        private async Task GetHeaders(CancellationToken token)
        {
            await Task.WhenAll(GetComponentDetails(token),
                               GetComponentHierarchy(token),
                               GetVesselHeaderDetail(token),
                               GetWorkOrderHeaderDetails(token));
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            WorkOrderHeaderDetail headerDetail = null;
            try
            {
                // Without a work order ID no call is made, and HeaderDetails keeps its previous
                // value.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // Example: with a work order ID but an empty _scheduleTaskId, the
                    // unplanned-work header is requested from VesselPMSService. With both IDs set,
                    // the core service header call is used.
                    headerDetail = string.IsNullOrWhiteSpace(_scheduleTaskId) ? await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken)
                                                                               : await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (headerDetail != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(headerDetail, NavigationContext, _vesselId);
            }
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            ComponentSearchResponse componentDetail = null;
            try
            {
                // Skipped when no component ID was passed. ComponentDetails then stays null or
                // keeps its earlier value.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Both vessel and component IDs are required; otherwise the empty list set above
                // is kept and ComponentHierarchy becomes null below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    GetComponentHierarchyRequest componentHierarchyRequest = new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    };

                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(componentHierarchyRequest, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Sorted by Index in descending order. For indexes 0, 1 and 2 the view models come
                // out in the order 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                // Set to null rather than to an empty list, so a hierarchy from an earlier refresh
                // is cleared when none is found.
                ComponentHierarchy = null;
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Always leaves VesselHeaderDetail non-null. An empty preview stands in when there is
            // no vessel ID or the call returns nothing. GetSelectedVessel therefore builds an item
            // after any refresh, even if its name and ID are empty.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Enabled as soon as this view model or either child is dirty. Whether the edit is
        /// meaningful is checked later by Validate, not here.
        /// </summary>
        private bool CanSendRequest()
        {
            return IsDirty || (_request != null && _request.IsDirty) || (_jobDetails != null && _jobDetails.IsDirty);
        }

        /// <summary>
        /// The save task is started but not awaited, so the command handler returns at once. Busy
        /// state and success or failure alerts come from SendRequestAsync when it finishes.
        /// </summary>
        private void SendRequest()
        {
            if (Validate())
            {
                SetSave();
                var task = SendRequestAsync();
            }
        }

        /// <summary>
        /// SetSave on JobDetails runs before its IsDirty check so the job editor can finish its own
        /// save preparation first. Edited job fields and the requester comment are copied into the
        /// request only when the editor is dirty. The status is set to Pending even when nothing is
        /// copied.
        /// </summary>
        private void SetSave()
        {
            if (_request != null)
            {
                if (_jobDetails != null)
                {
                    _jobDetails.SetSave();
                }

                if (_jobDetails != null && _jobDetails.IsDirty)
                {
                    _request.Entity.EditRequest = _jobDetails.Entity;
                    _request.RequestorComments = _jobDetails.RequesterComment;
                }

                _request.Status = EnumsHelper.GetKeyValue(PMSRequestStatus.Pending);
            }
        }

        private async Task SendRequestAsync()
        {
            AddIsBusy();
            // Takes a fresh token for the save, replacing the one from the last refresh.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<bool> result = null;

            try
            {
                if (_request != null)
                {
                    // With no Request, no call is made and result stays null, which leads to the
                    // failure alert below. A cancelled save ends the same way.
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveEditWorkOrderRequest(_request.Entity, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignored exception
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work order request sent successfully.");
                // Broadcasts true under the "RefreshPendingCount" token through the default
                // MvvmLight messenger, so any registered listener can reload its pending count.
                // The dialog then closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshPendingCount");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Work order request failed.");
            }
        }

        /// <summary>
        /// Does nothing when no vessel ID was passed in.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Opens the component editor for _componentId, passing this view model's ID in two
        /// argument positions. GetSelectedVessel builds a new menu item on each call, so the check
        /// and the argument are separate instances.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, ID, GetSelectedVessel(), null);
            }
        }

        /// <summary>
        /// Builds a vessel menu item from the loaded header's name and ID. It returns null only
        /// before the vessel header has been set, or after Cleanup.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.Name,
                    Identifier = _vesselHeaderDetail.Id,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            return null;
        }
        #endregion Private Method

        #region Cleanup

        /// <summary>
        /// Cleans up each child view model and observable collection, and clears the plain lists.
        /// Their fields are nulled so the objects can be released. The command fields are nulled as
        /// well, so a later access to a command property would create a new one. base.Cleanup runs
        /// last, after the children are gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    // Each hierarchy item is cleaned up individually before the list is cleared,
                    // since the list holds view models with their own cleanup.
                    _componentHierarchy.ForEach(component => component.Cleanup());
                }

                _componentHierarchy.Clear();
                _componentHierarchy = null;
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

            if (_jobDetails != null)
            {
                _jobDetails.Cleanup();
                _jobDetails = null;
            }

            if (_request != null)
            {
                _request.Cleanup();
                _request = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_jobTypeList != null)
            {
                _jobTypeList.Cleanup();
                _jobTypeList = null;
            }

            if (_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }

            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }

            _sendRequestCommand = null;
            _navigateComponentDetailCommand = null;
            _navigateVesselCommand = null;

            base.Cleanup();
        }


        #endregion Cleanup
    }
}
