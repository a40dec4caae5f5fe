/*
 * Keeps the list of jobs mapped to one component while it is added or edited, mirroring each row
 * of SharedObject.Entity.ScheduleTask as a ComponentScheduleTaskViewModel. The constructor starts
 * GetDropDownValues, which loads departments, interval types, vessel configuration and vessel
 * attributes in parallel, then builds the rows with those shared lookups. Selecting a row fetches
 * its full details once, copies them onto the row and into the parent entity, and points a
 * JobsDetailsViewModel at it. Jobs come in as id lists on the messenger token ID (the same ID
 * handed to the map dialog as ParentId), and unmapping flags or drops the matching parent row.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs;
using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class MappedJobList : BaseEntityCollection<ComponentScheduleTaskViewModel>
    {
        #region Fields

        /// <summary>
        /// Callback invoked by RaiseValuesChanged whenever jobs are added, unmapped or edited in
        /// the details pane; it is left null by this class and cleared in Cleanup.
        /// </summary>
        public Action RaiseExternalChange;
        /// <summary>
        /// Filled from SharedObject.VesId in GetVesselConfigurationAsync and again in
        /// GetDropDownValues, then passed to details view models and navigation parameters.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Taken from SharedObject.PtrId once the lookups finish; every job row and details pane is
        /// built with it.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Lookup lists fetched once in GetIntervalTypes and handed by reference to every job row;
        /// they stay null if the service returns nothing.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        /// <summary>
        /// Job attributes sorted by SortOrder; each row receives its own ToList copy of them.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private List<Lookup> _departmentList;
        /// <summary>
        /// Cached from the component's nullable counter flags in the constructor, null counting as
        /// false, and passed into each row's constructor.
        /// </summary>
        private bool _isRevolution;
        private bool _isRunningHours;
        private bool _isEvents; 
        #endregion        

        #region Observable Properties
                
        /// <summary>
        /// The parent component view model; its Entity.ScheduleTask list is kept in step with Items
        /// as jobs are added, loaded and unmapped.
        /// </summary>
        private ComponentMainViewModel _sharedObject;
        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
               
        /// <summary>
        /// Detail pane for the selected job; created lazily on first selection and retargeted
        /// rather than rebuilt afterwards.
        /// </summary>
        private JobsDetailsViewModel _jobsDetails;
        public JobsDetailsViewModel JobsDetails
        {
            get { return _jobsDetails; }
            set { Set(() => JobsDetails, ref _jobsDetails, value); }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                // Set returns true only when the value actually changes, so commands are
                // re-queried only then.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    RaiseCommandChanges();
                }
            }
        }             

        /// <summary>
        /// Set to true by UnmapSelectedJob; nothing in this class resets it.
        /// </summary>
        private bool _isAnyJobRemoved;
        public bool IsAnyJobRemoved
        {
            get { return _isAnyJobRemoved; }
            set { Set(() => IsAnyJobRemoved, ref _isAnyJobRemoved, value); }
        }

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// These three flags come from the vessel configuration and vessel attributes and are
        /// copied into JobsDetails only when that view model is created.
        /// </summary>
        private bool _isEnabledJobSurveyCode;
        private bool _isEnableFuelOilParameter;
        private bool _isEnableLubeOilParameter;

        #endregion

        #region Command
        private RelayCommand _unmapJobCommand;
        public RelayCommand UnmapJobCommand
        {
            // Each command is created on first access and its CanExecute predicate reads
            // SelectedItem and IsInViewMode, so RaiseCommandChanges must run when either changes.
            get { return _unmapJobCommand ?? (_unmapJobCommand = new RelayCommand(UnmapJobs, CanUnmapJobCommand)); }
        }

        private RelayCommand _mapJobCommand;
        public RelayCommand MapJobCommand
        {
            get { return _mapJobCommand ?? (_mapJobCommand = new RelayCommand(NavigateMapJobs, CanMapJob)); }
        }

        private RelayCommand _officeJobDescriptionCommand;
        public RelayCommand OfficeJobDescriptionCommand
        {
            get { return _officeJobDescriptionCommand ?? (_officeJobDescriptionCommand = new RelayCommand(ViewJobDescription, CanViewJobDescription)); }
        }

        private RelayCommand _requestWoCommand;
        public RelayCommand RequestWoCommand
        {
            get { return _requestWoCommand ?? (_requestWoCommand = new RelayCommand(RequestWo, CanRequestWo)); }
        }
        #endregion

        #region Constructor
        
        public MappedJobList(INavigationContext navigationContext, ComponentMainViewModel sharedObject, UserMenuItem selectedVessel , bool isInViewMode)
            : base(navigationContext)
        {
            // Listens for lists of job ids sent with this instance's ID as token; each list is
            // handled by AddJob.
            Messenger.Default.Register<List<string>>(this, ID, AddJob);

            _selectedVessel = selectedVessel;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;

            // GetValueOrDefault turns a null counter flag into false.
            _isRevolution = SharedObject.IsRevolutionCounter.GetValueOrDefault();
            _isRunningHours = SharedObject.IsRunningHoursCounter.GetValueOrDefault();
            _isEvents = SharedObject.IsEventCounter.GetValueOrDefault();

            // Not awaited: the constructor returns before the lookups and rows exist, and Items
            // fills in later on completion.
            Task t = GetDropDownValues();
        }

        #endregion

        #region Constructor-for-Design-Mode

        public MappedJobList()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode the parameterless constructor leaves the list empty and
            // JobsDetails null.
            if (!IsInDesignMode) return;

            AddRange(new List<ComponentScheduleTaskViewModel>
            {
                new ComponentScheduleTaskViewModel(NavigationContext.DesignContext())
                {
                    JobName = "ME Performance check",
                    JobTypeShortCode = "CHK",
                    JobIntervalType = "Counter Based",
                    LastCompleteDate = new DateTime(2017, 03, 25),
                    LastRunningHours = 5025,
                    NextDueDate = new DateTime(2017, 06, 24),
                    RunningHoursFromValue = 600,
                    RunningHoursToValue = 900,
                    RevolutionValue = 10000,
                    EventsValue =5
                },
                new ComponentScheduleTaskViewModel(NavigationContext.DesignContext())
                {
                    JobName = "Check of ME systems piping, Valves & fittings",
                    JobTypeShortCode = "CHK",
                    JobIntervalType = "Calendar Based",
                    LastCompleteDate = new DateTime(2017, 03, 26),
                    NextDueDate = new DateTime(2017, 06, 25),
                    RunningHoursFromValue = 500,
                    RevolutionValue = 1500,
                    EventsValue =3
                },
                new ComponentScheduleTaskViewModel(NavigationContext.DesignContext())
                {
                    JobName = "Test of ME operation from local control stand",
                    JobTypeShortCode = "CHK",
                    JobIntervalType = "Calendar Vs. Single Counter",
                    LastRevolution = 3000,
                    LastCompleteDate = new DateTime(2017, 03, 28),
                    NextDueDate = new DateTime(2022, 03, 27)
                },
                new ComponentScheduleTaskViewModel(NavigationContext.DesignContext())
                {
                    JobName = "Taking of LO sample for analysis",
                    JobTypeShortCode = "W/CL",
                    JobIntervalType = "Counter Vs. Another Counter",
                    LastRevolution = 6000,
                    LastEvent = 4000,
                    LastCompleteDate = new DateTime(2017, 03, 29),
                    NextDueDate = new DateTime(2017, 06, 28)
                }
            });
            // Design-time preview shows the first sample job as selected with an empty details
            // pane.
            SelectedItem = Items.FirstOrDefault();

            JobsDetails = new JobsDetailsViewModel();

        }

        #endregion

        /// <summary>
        /// Called after selection, view-mode and list changes so bound controls re-evaluate every
        /// command's CanExecute.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (UnmapJobCommand != null)
                UnmapJobCommand.RaiseCanExecuteChanged();

            if (OfficeJobDescriptionCommand != null)
                OfficeJobDescriptionCommand.RaiseCanExecuteChanged();

            if (RequestWoCommand != null)
                RequestWoCommand.RaiseCanExecuteChanged();

            if (MapJobCommand != null)
                MapJobCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Chooses how to show the newly selected job: a saved job (non-blank PstId) that is
        /// neither dirty nor loaded is fetched from the service first, while any other job is shown
        /// at once from what the row already holds. A null selection drops the details pane.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The busy marker brackets only this synchronous part; the asynchronous loads started
            // here add and remove their own.
            this.AddIsBusy();

            if (SelectedItem != null)
            {
                // Once SetJobResourceDetails marks a row IsLoaded, reselecting it takes the else
                // branch and no second fetch happens; dirty rows are never refetched, so local
                // edits are not overwritten.
                if (SelectedItem.IsDirty == false
                    && !string.IsNullOrWhiteSpace(SelectedItem.PstId)
                    && SelectedItem.IsLoaded == false)
                {
                    // Fire-and-forget; JobsDetails is updated by GetSelectedJobDetails when the
                    // fetch completes.
                    Task t = GetSelectedJobDetails();
                }
                else
                {
                    // Get the Approver List again for the new job
                    if (SelectedItem.RequiredHODApproval == true &&
                        SelectedItem.IsApproversListLoaded == false)
                    {
                        Task t = GetApproversTask();
                    }
                    if (JobsDetails == null)
                    {
                        // The details pane reports its edits back through OnValuesChanged, which
                        // notifies the owner and refreshes commands.
                        JobsDetails = new JobsDetailsViewModel(NavigationContext, SelectedItem.CbtId,
                            SelectedItem, _vesselId, _componentId)
                        {
                            RaiseExternalChanges = OnValuesChanged,
                            IsEnabledJobSurveyCode = _isEnabledJobSurveyCode,
                            IsEnabledFuelOilParameter = _isEnableFuelOilParameter,
                            IsEnableLubeOilParameter = _isEnableLubeOilParameter
                        };
                    }
                    else
                    {
                        JobsDetails.SelectedJob = SelectedItem;
                    }

                    // Runs in both cases so the pane reflects the job just assigned.
                    JobsDetails.ResetJobsDetails();
                }
            }
            else
            {
                // The previous pane is dropped without calling its Cleanup.
                JobsDetails = null;
            }

            // Change commands
            RaiseCommandChanges();

            this.RemoveIsBusy();
        }

        #region Load values

        /// <summary>
        /// Runs the four lookup loads concurrently and only then builds the rows, because each row
        /// needs the department and interval lists at construction. Each loader swallows only
        /// OperationCanceledException; any other exception escapes WhenAll after the finally block,
        /// and the rows are then never built.
        /// </summary>
        public async Task GetDropDownValues()
        {
            this.AddIsBusy();
            var cancelToken = GetCurrentCancellationToken();
            try
            {
                await Task.WhenAll(new List<Task>
                {
                    GetResponsibleDepartments(cancelToken) ,
                    GetIntervalTypes(cancelToken),
                    GetVesselConfigurationAsync(cancelToken) ,
                    GetVesselAccessList(cancelToken)
                });                
            }
            finally
            {
               this.RemoveIsBusy();
            }

            // Get Parent Component values
            if (SharedObject != null)
            {
                // Set Values for the Components
                _vesselId = SharedObject.VesId;
                // Set only after the loaders finish, so GetVesselAccessList, running inside
                // WhenAll, sees whatever _vesselId held before this point.
                _componentId = SharedObject.PtrId;

                // With no scheduled tasks on the parent entity, Items stays empty and no selection
                // is made.
                if (SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null &&
                    SharedObject.Entity.ScheduleTask.Any())
                {
                    // One row per parent task, including rows already flagged IsDeleted. Interval
                    // values are editable with the first security key in edit mode; the interval
                    // type additionally requires that the task is not TempFromMLA or
                    // ConditionalBased and not a WorkSurveyCODE interval. IsNewJob follows
                    // IsCopyComponent, so a copied component treats all its jobs as new.
                    AddRange(SharedObject.Entity.ScheduleTask.Select(x => new ComponentScheduleTaskViewModel(x, NavigationContext, _componentId, _isRunningHours, _isRevolution, _isEvents)
                    {
                        IsInViewMode = IsInViewMode,
                        CanUpdateIntervalValues =
                            VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInViewMode == false,
                        CanUpdateIntervalType =
                            VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                                "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission &&
                                        IsInViewMode == false &&
                                        x.MlaIndicationTypeId !=  WorkOrderIndicationType.TempFromMLA.GetKeyValue() &&
                                        x.MlaIndicationTypeId != WorkOrderIndicationType.ConditionalBased.GetKeyValue() &&
                                        x.JobIntervalTypeId != ScheduleJobIntervalType.WorkSurveyCODE.GetKeyValue(),
                        IsNewJob = SharedObject.IsCopyComponent,
                        CalendarBasedList = _calendarBasedList ,
                        CounterBasedList = _counterBasedList,
                        DepartmentList = _departmentList
                    }));

                    // The interval type list is set before SetEditMaintenanceDetails runs on each
                    // row.
                    foreach (ComponentScheduleTaskViewModel item in Items)
                    {
                        if (_jobIntervalTypeList != null && _jobIntervalTypeList.Any())
                        {
                            item.SetJobIntervalTypeList(_jobIntervalTypeList.ToList());
                        }
                        item.SetEditMaintenanceDetails();
                    }

                    // Selects the first job, or null when the list is empty.
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Reads two vessel-specific attributes and stores each one's bool value in its flag. The
        /// service is called only when _vesselId is non-blank; otherwise, or on cancellation, both
        /// flags keep their current values.
        /// </summary>
        private async Task GetVesselAccessList(CancellationToken token)
        {
            var permissionList = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.LubeOilHasPriorityOverFuelOilInPMSWorkOrder ,
                VesselSpecificAttributeType.ReportFuelOilHasPriorityOverLubeOilInPMSWorkOrder
            };

            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {                  

                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new EvraTo.Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest
                    {
                        VesselId = _vesselId,
                        AttributeType = permissionList
                    }, token);
                }
            }
            catch (OperationCanceledException oe)
            {
            }
            
            // If several attributes share a code, the first match decides; a match without
            // AttributeDetail sets the flag to false, while a missing attribute leaves it
            // unchanged.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.LubeOilHasPriorityOverFuelOilInPMSWorkOrder.GetKeyValue()))
            {
                var VesselAttribute = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.LubeOilHasPriorityOverFuelOilInPMSWorkOrder.GetKeyValue());
                _isEnableLubeOilParameter = VesselAttribute != null && VesselAttribute.AttributeDetail != null ? VesselAttribute.AttributeDetail.AttributeBoolValue : false;
            }

            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.ReportFuelOilHasPriorityOverLubeOilInPMSWorkOrder.GetKeyValue()))
            {
                var VesselAttribute = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == VesselSpecificAttributeType.ReportFuelOilHasPriorityOverLubeOilInPMSWorkOrder.GetKeyValue());
                _isEnableFuelOilParameter = VesselAttribute != null && VesselAttribute.AttributeDetail != null ? VesselAttribute.AttributeDetail.AttributeBoolValue : false;
            }
        }

        /// <summary>
        /// Stores IsEnableJobSurveyCode from the vessel's configuration; on cancellation or a null
        /// response the flag stays as it was.
        /// </summary>
        private async Task GetVesselConfigurationAsync(CancellationToken cancelToken)
        {

            VesselConfigurationDetails response = null;

            if (SharedObject != null)
            {
                // Read here as well because this loader can run before GetDropDownValues assigns
                // _vesselId itself.
                _vesselId = SharedObject.VesId;
            }
            // collect data
            try
            {
                response =
                    await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(
                        _vesselId,
                        cancelToken);
            }
            catch (OperationCanceledException oe)
            {
            }
            
            if (response != null)
            {
                _isEnabledJobSurveyCode = response.IsEnableJobSurveyCode;
            }
        }

        /// <summary>
        /// Loads departments filtered to those used in marine operations; an empty, null or
        /// cancelled result leaves _departmentList untouched.
        /// </summary>
        private async Task GetResponsibleDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            var deptFilter = new DepartmentFilter {IsUsedInMarine = true};

            // collect the data
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException oe)
            {
            }

            // transfer the data
            if (departments != null && departments.Any())
            {
                // Copied into a new list so later changes to the service result do not reach the
                // rows.
                _departmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// The three calls run one after another under one token: false fetches the counter-based
        /// interval types and true the calendar-based ones. If the second call is cancelled,
        /// counterBasedList is kept but the calendar list stays the initial empty list and its
        /// field is not set.
        /// </summary>
        private async Task GetIntervalTypes( CancellationToken token)
        {
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            var lookupCodes = new List<JobAttributeEnum> { JobAttributeEnum.JobSortOrder };

            try
            {
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException oe)
            {
            }
                       
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                _calendarBasedList = new List<Lookup>(calenderBasedList);
            }
            if (counterBasedList != null && counterBasedList.Any())
            {
                _counterBasedList = new List<Lookup>(counterBasedList);
            }
            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // For example, attributes with SortOrder 3, 1 and 2 are stored in the order 1, 2,
                // 3.
                _jobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(jobAttributeList.OrderBy(x => x.SortOrder).ToList());
            }

        }

        /// <summary>
        /// Loads approvers for whichever job is selected when the call starts, with the busy marker
        /// held for its duration.
        /// </summary>
        private async Task GetApproversTask()
        {
            this.AddIsBusy();
            try
            {
                await SelectedItem.GetApproversList();
            }
            catch (OperationCanceledException oe)
            {
                //task cancelled
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Messenger handler; the adding runs unawaited so the messenger is not blocked.
        /// </summary>
        private void AddJob(List<string> jobIds)
        {
            var t = AddJobToComponent(jobIds);
        }        

        /// <summary>
        /// Fetches each job id in turn and appends it both to the parent entity's ScheduleTask list
        /// and to Items as a new, dirty row. For ids [a, b] where b returns null or is cancelled,
        /// only a is added. Afterwards the first row with a blank PstId is selected, or nothing if
        /// every row has one.
        /// </summary>
        private async Task AddJobToComponent(List<string> jobIds)
        {
            foreach (var id in jobIds)
            {
                this.AddIsBusy();
                // Replaces the shared current token before each fetch, so each job is requested
                // under a fresh token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                ComponentScheduleTask job = null;
                try
                {
                    job =
                        await VMService.DataService.VesselServiceCoreAPI.GetJobDetails(id, cancelToken);
                }
                catch (OperationCanceledException oe)
                {
                    //task cancelled
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (job != null)
                {
                    // Added to the parent entity first so the save path sees the job even though
                    // its row is built below.
                    SharedObject.Entity.ScheduleTask.Add(job);
                    //Add it to the components list of jobs
                    var newJob = new ComponentScheduleTaskViewModel(job, NavigationContext, _componentId, _isRunningHours, _isRevolution, _isEvents)
                    {
                        CanUpdateIntervalValues =
                            VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInViewMode == false,
                        CanUpdateIntervalType =
                            VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                                "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission &&
                                        IsInViewMode == false &&
                                        job.MlaIndicationTypeId != WorkOrderIndicationType.TempFromMLA.GetKeyValue() &&
                    job.MlaIndicationTypeId != WorkOrderIndicationType.ConditionalBased.GetKeyValue() &&
                    job.JobIntervalTypeId != ScheduleJobIntervalType.WorkSurveyCODE.GetKeyValue(),
                        IsNewJob = true,
                        PgrId = SharedObject.PgrId,
                        CalendarBasedList = _calendarBasedList,
                        CounterBasedList = _counterBasedList,
                        DepartmentList = _departmentList,
                        IsInViewMode = IsInViewMode
                    };
                    if (_jobIntervalTypeList != null && _jobIntervalTypeList.Any())
                    {
                        newJob.SetJobIntervalTypeList(_jobIntervalTypeList.ToList());
                    }
                    newJob.SetEditMaintenanceDetails();
                    // Marking the list dirty before Add keeps the new row counted as an unsaved
                    // change.
                    this.AddIsDirty();
                    Add(newJob);
                    RaiseValuesChanged();
                    RaiseCommandChanges();
                }

                job = null;
            }
            SelectedItem = Items.FirstOrDefault(items => string.IsNullOrWhiteSpace(items.PstId));
        }

        /// <summary>
        /// Fetches the selected saved job by PstId, copies the result onto the current selection,
        /// then creates or retargets the details pane. Cancellation at either step is swallowed and
        /// the pane is still refreshed for whatever is selected.
        /// </summary>
        private async Task GetSelectedJobDetails()
        {
            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            ComponentScheduleTask result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskDetails(SelectedItem.PstId,
                        cancelToken);
            }
            catch (OperationCanceledException oe)
            {
                //task cancelled
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                this.AddIsBusy();
                try
                {
                    // Only runs when the service returned a task; a null result skips the copy and
                    // the row stays unloaded, so selecting it again triggers another fetch.
                    await SetJobResourceDetails(result);
                }
                catch (OperationCanceledException oe)
                {
                    //task cancelled
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // The selection may have been cleared while the details were loading; then there is
            // no job to show.
            if (SelectedItem == null)
            {
                return;
            }

            // Mirrors the pane handling in OnSelectedItemChanged so loaded and already-available
            // jobs end up in the same state.
            if (JobsDetails == null)
            {
                JobsDetails = new JobsDetailsViewModel(NavigationContext, SelectedItem.CbtId, SelectedItem, _vesselId,
                        _componentId)
                {
                    RaiseExternalChanges = OnValuesChanged,
                    IsEnabledJobSurveyCode = _isEnabledJobSurveyCode,
                    IsEnabledFuelOilParameter = _isEnableFuelOilParameter,
                    IsEnableLubeOilParameter = _isEnableLubeOilParameter
                };
            }
            else
            {
                JobsDetails.SelectedJob = SelectedItem;
            }

            JobsDetails.ResetJobsDetails();
        }

        /// <summary>
        /// Given to JobsDetails as its change callback: edits in the pane mark the owner changed
        /// and refresh commands.
        /// </summary>
        private void OnValuesChanged()
        {
            RaiseValuesChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// No-op when nobody has set RaiseExternalChange.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (RaiseExternalChange != null)
            {
                RaiseExternalChange();
            }
        }

        /// <summary>
        /// Copies the fetched task's fields onto the selected row's entity, loads approvers when
        /// HOD approval is required, and makes sure the parent entity holds the row. Nothing
        /// happens if the selection or its entity is null. Ending with IsLoaded = true is what
        /// stops OnSelectedItemChanged from fetching this job again.
        /// </summary>
        private async Task SetJobResourceDetails(ComponentScheduleTask resourceDetails)
        {
            if (resourceDetails != null && SelectedItem != null && SelectedItem.Entity != null)
            {
                // Get all the drop down values 
                await SelectedItem.GetDropDownValues();

                //Transfer the job resource entity to the job item
                SelectedItem.Entity.ApproverRankShortCode = resourceDetails.ApproverRankShortCode;
                SelectedItem.Entity.IsDeleted = resourceDetails.IsDeleted;
                SelectedItem.Entity.IsCritical = resourceDetails.IsCritical;
                SelectedItem.Entity.LastCompleteDate = resourceDetails.LastCompleteDate;
                SelectedItem.Entity.LastEvent = resourceDetails.LastEvent;
                SelectedItem.Entity.LastRevolution = resourceDetails.LastRevolution;
                SelectedItem.Entity.LastRunningHours = resourceDetails.LastRunningHours;
                SelectedItem.Entity.ResponsibleDepartment = resourceDetails.ResponsibleDepartment;
                SelectedItem.Entity.ResponsibleDepartmentId = resourceDetails.ResponsibleDepartmentId;
                SelectedItem.Entity.ResponsibleRank = resourceDetails.ResponsibleRank;
                SelectedItem.Entity.ResponsibleRankId = resourceDetails.ResponsibleRankId;
                SelectedItem.Entity.ResponsibleRankShortCode = resourceDetails.ResponsibleRankShortCode;
                SelectedItem.Entity.RequiredHODApproval = resourceDetails.RequiredHODApproval;
                SelectedItem.Entity.StaffType = resourceDetails.StaffType;
                SelectedItem.Entity.StaffTypeId = resourceDetails.StaffTypeId;
                SelectedItem.Entity.ToleranceToValue = resourceDetails.ToleranceToValue;
                SelectedItem.Entity.ToleranceType = resourceDetails.ToleranceType;
                SelectedItem.Entity.ToleranceTypeId = resourceDetails.ToleranceTypeId;
                SelectedItem.Entity.ToleranceValue = resourceDetails.ToleranceValue;
                SelectedItem.Entity.JobDescription = resourceDetails.JobDescription;
                SelectedItem.Entity.TaskMappedRanks = resourceDetails.TaskMappedRanks;
                SelectedItem.Entity.TaskIntervalValue = resourceDetails.TaskIntervalValue;
                SelectedItem.Entity.TaskSparePart = resourceDetails.TaskSparePart;
                SelectedItem.Entity.CBMTaskConditions = resourceDetails.CBMTaskConditions;
                SelectedItem.Entity.CBMTaskParameterValue = resourceDetails.CBMTaskParameterValue;
                SelectedItem.Entity.CBMConditionalTriggerJob = resourceDetails.CBMConditionalTriggerJob;
                SelectedItem.Entity.Documents = resourceDetails.Documents;
                SelectedItem.Entity.ExtraInfo = resourceDetails.ExtraInfo;
                SelectedItem.Entity.PttId = resourceDetails.PttId;
                SelectedItem.Entity.PgrId = resourceDetails.PgrId;
                SelectedItem.Entity.VesId = resourceDetails.VesId;
                SelectedItem.Entity.PjbId = resourceDetails.PjbId;
                SelectedItem.Entity.PjcId = resourceDetails.PjcId;
                SelectedItem.Entity.IsCompletedOnce = resourceDetails.IsCompletedOnce;
                SelectedItem.Entity.JobIntervalType = resourceDetails.JobIntervalType;
                SelectedItem.Entity.MlaIndicationTypeId = resourceDetails.MlaIndicationTypeId;
                SelectedItem.Entity.NextDueDateIntervalType = resourceDetails.NextDueDateIntervalType;
                SelectedItem.Entity.RoundJobParameters = resourceDetails.RoundJobParameters;
                SelectedItem.Entity.CertificateMappingDetail = resourceDetails.CertificateMappingDetail;
                SelectedItem.Entity.CertificationAndTrainingRequired = resourceDetails.CertificationAndTrainingRequired;

                // Builds the selected responsibility from the rank description and id just copied
                // onto the entity.
                SelectedItem.SelectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankDescription = SelectedItem.Entity.ResponsibleRank,
                        RankId = SelectedItem.Entity.ResponsibleRankId
                    }
                };

                // ApproverRank and ApproverRankId are copied only in this branch and only after
                // the approvers list has loaded.
                if (SelectedItem.RequiredHODApproval == true)
                {
                    await SetApproversList();

                    SelectedItem.Entity.ApproverRank = resourceDetails.ApproverRank;
                    SelectedItem.Entity.ApproverRankId = resourceDetails.ApproverRankId;
                }

                // Set the values on the parent object                    
                if (SharedObject != null && SharedObject.Entity != null)
                {
                    // Matches on PjbId among rows not flagged deleted; with no match the entity is
                    // appended to the parent list.
                    var selectedItem =
                    SharedObject.Entity.ScheduleTask.FirstOrDefault(
                            x => x.PjbId == SelectedItem.PjbId && !x.IsDeleted);

                    if (selectedItem != null)
                    {
                        selectedItem = SelectedItem.Entity;
                    }
                    else
                    {
                        SharedObject.Entity.ScheduleTask.Add(SelectedItem.Entity);

                    }
                }

                SelectedItem.IsLoaded = true;
            }
        }

        /// <summary>
        /// Same busy and cancellation handling as GetApproversTask, awaited here so the approver
        /// fields are set after loading.
        /// </summary>
        private async Task SetApproversList()
        {
            this.AddIsBusy();
            try
            {
                await SelectedItem.GetApproversList();
            }
            catch (OperationCanceledException oe)
            {
                //task cancelled
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        #endregion

        #region Component Job Command methods

        /// <summary>
        /// Needs a selection, edit mode and two security permissions; the second key is the same
        /// one CanMapJob and CanRequestWo require.
        /// </summary>
        private bool CanUnmapJobCommand()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                              "295817A4-13B4-4C8A-A747-EBFB24DA122C").Permission &&
                   SelectedItem != null &&
                   IsInViewMode == false &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                       "2B814130-FFFB-4D7B-B499-C0C332E5F0FB").Permission;
        }

        /// <summary>
        /// Needs two permissions, edit mode and a saved job (non-blank PstId) whose indication type
        /// and interval type pass the checks below and which is not a condition-monitoring task.
        /// </summary>
        private bool CanRequestWo()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                              "038A1200-90EE-4BA6-A2D0-2513E2495210").Permission &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                       "2B814130-FFFB-4D7B-B499-C0C332E5F0FB").Permission &&
                              IsInViewMode == false &&
                              SelectedItem != null &&
                              !string.IsNullOrWhiteSpace(SelectedItem.PstId) &&
                              HasValidIndicationTypeIdForEditWo() && HasValidIntervalTypeForEditWo() && !IsCbmTask();
        }        

        private bool IsCbmTask()
        {
            return SelectedItem != null && SelectedItem.JobTypeId == JobType.ConditionMonitoringTask.GetKeyValue();
        }

        /// <summary>
        /// Rejects jobs whose indication type is ComponentMalfunctionMustBeRaisedRealtime,
        /// TempFromMLA or ConditionalBased; false when nothing is selected.
        /// </summary>
        private bool HasValidIndicationTypeIdForEditWo()
        {
            return SelectedItem != null &&
                   (SelectedItem.MlaIndicationTypeId !=
                    WorkOrderIndicationType.ComponentMalfunctionMustBeRaisedRealtime.GetKeyValue() &&
                    SelectedItem.MlaIndicationTypeId !=
                    WorkOrderIndicationType.TempFromMLA.GetKeyValue() &&
                    SelectedItem.MlaIndicationTypeId !=
                    WorkOrderIndicationType.ConditionalBased.GetKeyValue());
        }

        /// <summary>
        /// Accepts only the OnceOnlyAtFixedDate, MustBeStarted and CounterConditionalTrigger
        /// interval types.
        /// </summary>
        private bool HasValidIntervalTypeForEditWo()
        {
            return SelectedItem != null &&
                   (SelectedItem.JobIntervalTypeId == ScheduleJobIntervalType.OnceOnlyAtFixedDate.GetKeyValue() ||
                    SelectedItem.JobIntervalTypeId == ScheduleJobIntervalType.MustBeStarted.GetKeyValue() ||
                   SelectedItem.JobIntervalTypeId == ScheduleJobIntervalType.CounterConditionalTrigger.GetKeyValue());
        }

        /// <summary>
        /// Builds the navigation parameters for the edit-job dialog from the selection; returns
        /// null when nothing is selected.
        /// </summary>
        private Dictionary<string, object> GetJobParameters()
        {
            if (SelectedItem != null)
            {
                var parameters = new Dictionary<string, object>
                {
                    {"VesselId", _vesselId},
                    {"ParentId", ID},
                    {"ComponentId", _componentId},
                    {"WorkOrderId", SelectedItem.PwoId},
                    {"ScheduleTaskId", SelectedItem.PstId},
                    {"JobId", SelectedItem.PjbId}
                };

                return parameters;
            }
            return null;
        }

        private void RequestWo()
        {
            // The first call only tests for a selection; the dialog receives a second, freshly
            // built dictionary.
            if (GetJobParameters() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditJobDialog(NavigationContext,
                    GetJobParameters());
            }
        }

        /// <summary>
        /// Only asks for confirmation; unmapping happens in OnUnmapDialogClosed.
        /// </summary>
        private void UnmapJobs()
        {
            DialogParameters removeStart = new DialogParameters
            {
                Content = "Are you sure you want to unmap selected job?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnUnmapDialogClosed
            };

            VMService.DialogService.Confirm(removeStart);
        }

        private void OnUnmapDialogClosed(bool? value)
        {            
            // Equals handles the nullable result, so a dismissed dialog (null) and No (false) both
            // do nothing.
            if (Equals(value, true))
            {
                UnmapSelectedJob();
                this.AddIsDirty();

                // After the removal the first remaining job is selected; with none left the
                // previous selection value is left as it is.
                if (Items != null && Items.Any())
                {
                    SelectedItem = Items.FirstOrDefault();
                }

                RaiseValuesChanged();
                RaiseCommandChanges();
            }
        }

        private void UnmapSelectedJob()
        {
            if (SharedObject != null && SharedObject.Entity !=null &&
                SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any())
            {
                // The job is matched by PjbId among the rows not yet deleted. A component that has
                // a PtrId keeps the row flagged IsDeleted so the server can remove the mapping.
                // Otherwise the row is dropped from the list.
                var job = SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PjbId == SelectedItem.PjbId && !x.IsDeleted);

                if (job != null && SharedObject.PtrId != null)
                {
                    job.IsDeleted = true;
                }
                else
                {
                    SharedObject.Entity.ScheduleTask.Remove(job);
                }
            }

            // The row leaves Items in every case, even when the parent entity held no matching
            // task.
            Remove(SelectedItem);
            IsAnyJobRemoved = true;
        }

        /// <summary>
        /// Mapping needs only the shared permission key and edit mode, not a selection.
        /// </summary>
        private bool CanMapJob()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                "2B814130-FFFB-4D7B-B499-C0C332E5F0FB").Permission &&
                   IsInViewMode == false;
        }

        /// <summary>
        /// Opens the map-job dialog with the component's area, its counters and the jobs already
        /// mapped. Counters are read from SharedObject at click time, not from the constructor's
        /// cached flags. If IsRevolutionCounter is null and the other two are false, isNoCounter is
        /// true; any single true counter makes it false.
        /// </summary>
        private void NavigateMapJobs()
        {
            var isRevolution = SharedObject.IsRevolutionCounter != null && (bool)SharedObject.IsRevolutionCounter;
            var isRunningHours = SharedObject.IsRunningHoursCounter != null && (bool)SharedObject.IsRunningHoursCounter;
            var isEvent = SharedObject.IsEventCounter != null && (bool)SharedObject.IsEventCounter;
            var isNoCounter = isRevolution == false && isRunningHours == false && isEvent==false; 
            var jobIdList = new List<string>();
            // Only rows not flagged deleted contribute their PjbId to the list passed to the
            // dialog.
            if (Items != null && Items.Any())
            {
                jobIdList =
                    Items.Where(x => x.IsDeleted == false).Select(y => y.PjbId).ToList();
            }

            var parameters = new Dictionary<string, object>
            {
                {"SelectedVessel", _selectedVessel},
                {"ParentId", ID},
                {"SystemAreaKey", SharedObject.PgrId},
                {"JobIdListKey", jobIdList},
                {"IsRunningHoursKey", isRunningHours},
                {"IsRevolutionsKey", isRevolution},
                {"IsEventsKey", isEvent},
                { "IsNoCounterKey", isNoCounter }
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapJobDialog(NavigationContext, parameters);
        }

        private void ViewJobDescription()
        {
            // Guideline text and description are joined with a newline into one string for the
            // viewer.
            var officeJobDescription = SelectedItem.JobDescription.GuidelineText +Environment.NewLine+SelectedItem.JobDescription.Description;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOfficeJobDescription(NavigationContext,
                officeJobDescription);
        }

        /// <summary>
        /// Only a selection is required, so the command also works in view mode.
        /// </summary>
        private bool CanViewJobDescription()
        {
            return SelectedItem != null;
        }

        #endregion

        //To check all jobs are complete in all tapp
        public bool Validate()
        {
            // Rows that are dirty, new or have a dirty attachment are revalidated, combining the
            // row's own check with its job-type view model's check. Every row then runs
            // CheckCorrectData and its IsValidJob is ANDed in, so untouched rows count with their
            // stored result. For rows valid, invalid and valid the result is false; an empty list
            // returns true.
            var valid = true;
            foreach (ComponentScheduleTaskViewModel item in Items)
            {
                if (item.IsDirty || item.IsNewJob || (item.Attachments!=null && item.Attachments.Any(attachment => attachment.IsDirty)))
                {
                    item.IsValidJob = item.Validate();
                    // Job types other than these five are judged by the row's own Validate alone.
                    if (item.SelectedJobType != null && item.SelectedJobType is VibrationDetailsViewModel)
                    {
                        item.IsValidJob = ((VibrationDetailsViewModel)item.SelectedJobType).Validate() && item.IsValidJob;
                    }
                    else if (item.SelectedJobType != null && item.SelectedJobType is NonCBMDetailsViewModel)
                    {
                        item.IsValidJob = ((NonCBMDetailsViewModel) item.SelectedJobType).Validate() && item.IsValidJob;
                    }
                    else if (item.SelectedJobType != null && item.SelectedJobType is FuelOilDetailsViewModel)
                    {
                        item.IsValidJob = ((FuelOilDetailsViewModel)item.SelectedJobType).Validate() && item.IsValidJob;
                    }
                    else if (item.SelectedJobType != null && item.SelectedJobType is LubeOilDetailsViewModel)
                    {
                        item.IsValidJob = ((LubeOilDetailsViewModel)item.SelectedJobType).Validate() && item.IsValidJob;
                    }
                    else if (item.SelectedJobType != null && item.SelectedJobType is ParameterAnalysisDetailViewModel)
                    {
                        item.IsValidJob = ((ParameterAnalysisDetailViewModel)item.SelectedJobType).Validate() && item.IsValidJob;
                    }
                }

                item.CheckCorrectData();

                valid = item.IsValidJob & valid;
            }
            return valid;
        }

        /// <summary>
        /// Switches every row to edit mode and recomputes CanUpdateIntervalValues from the
        /// permission alone. It leaves this list's own IsInViewMode untouched, and
        /// CanUpdateIntervalType keeps its earlier value.
        /// </summary>
        public void SetEditMode()
        {
            foreach (ComponentScheduleTaskViewModel item in Items)
            {
                item.IsInViewMode = false;
                item.CanUpdateIntervalValues= VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;
                item.SetEditMaintenanceDetails();
            }
            RaiseCommandChanges();
        }

        #region Clean-up

        /// <summary>
        /// The context menu's only entry is bound to UnmapJobCommand, so it is enabled exactly when
        /// unmapping is.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menuItems = new List<MenuItem>()
           {
               new MenuItem()
               {
                   Command = UnmapJobCommand,
                   Icon = new ResourceIcon("UnMapGeometry"),
                   Label = "Unmap Jobs"
               }
           };

            return menuItems;
        }

        /// <summary>
        /// Unregisters first so no job ids are handled during teardown; the command fields are then
        /// nulled and the shared objects cleaned up before the base class.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();

            if (RaiseExternalChange != null)
                RaiseExternalChange = null;

            CleanupCommands();
            CleanupObjects();

            // clean-up
            base.Cleanup();
        }

        /// <summary>
        /// Nulling these only drops the cached commands; the property getters would build new ones
        /// if accessed again.
        /// </summary>
        private void CleanupCommands()
        {
            _unmapJobCommand = null;
            _mapJobCommand = null;
            _officeJobDescriptionCommand = null;
            _requestWoCommand = null;                 
        }

        /// <summary>
        /// Calls Cleanup on the ComponentMainViewModel passed in at construction, so that object is
        /// torn down with this list.
        /// </summary>
        private void CleanupObjects()
        {
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_jobsDetails != null)
            {
                _jobsDetails.Cleanup();
                _jobsDetails = null;
            }

            _selectedVessel = null;
        }

        private void UnregisterMessengers()
        {
            // Must use the same token and handler as the constructor's Register call so the
            // subscription is actually removed.
            Messenger.Default.Unregister<List<string>>(this, ID, AddJob);
        }

        #endregion
    }
}
