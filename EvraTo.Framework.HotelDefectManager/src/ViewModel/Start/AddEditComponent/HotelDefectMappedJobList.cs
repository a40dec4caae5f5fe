/*
 * Keeps the list of job view models mapped to a hotel defect component and keeps it in step with
 * the component's own work-order entity list. The owner calls GetDropdowns, which loads the
 * interval-type and department lookups, then wraps each existing work order and hands every
 * wrapper the same lookup lists. New jobs arrive as lists of job ids through the messenger, under
 * this collection's ID, which is also sent as ParentId when the map-job dialog opens. Each id is
 * fetched and appended both to the entity list and to the collection. Unmapping, after
 * confirmation, flags or drops the entity and removes its wrapper, and RaiseExternalChange tells
 * the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class HotelDefectMappedJobList : BaseEntityCollection<HDMWorkOrderViewModel>
    {
        #region M E M B E R S

        /// <summary>
        /// Owner's change callback, raised after jobs are added or unmapped; wrappers built in
        /// AddJobsToList also get it as ExternalChanges, while wrappers from AddJobToComponent do
        /// not.
        /// </summary>
        public Action RaiseExternalChange;
        private string _vesselId;
        private string _componentId;

        /// <summary>
        /// The four lookup lists are filled by GetDropdowns and passed to each job wrapper; each is
        /// replaced only when its service call returns a non-empty result.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private List<Lookup> _departmentList;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private HDMComponentDetailsViewModel _sharedObject;
        private bool _isInViewMode;
        /// <summary>
        /// Set to true by UnmapSelectedJob and never reset in this class.
        /// </summary>
        private bool _isAnyJobRemoved;
        private UserMenuItem _selectedVessel;
        private HotelDefectNonCBMDetailsViewModel _nonCbmView;
        private RelayCommand _unmapJobCommand;
        private RelayCommand _mapJobCommand;
        private RelayCommand _officeJobDescriptionCommand;

        #endregion

        #region P R O P E R T I E S

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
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

        public HDMComponentDetailsViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                // Set returns true only on a real change, so command states refresh only when the
                // mode flips; the can-execute checks read the backing field, not this property.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsAnyJobRemoved
        {
            get { return _isAnyJobRemoved; }
            set { Set(() => IsAnyJobRemoved, ref _isAnyJobRemoved, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public HotelDefectNonCBMDetailsViewModel NonCbmView
        {
            get { return _nonCbmView; }
            set { Set(() => NonCbmView, ref _nonCbmView, value); }
        }

        #endregion

        #region C O M M A N D S

        public RelayCommand UnmapJobCommand
        {
            // Created lazily on first read, so the null checks in RaiseCommandChanges also build
            // the command when it does not exist yet.
            get { return _unmapJobCommand ?? (_unmapJobCommand = new RelayCommand(UnmapJobs, CanUnmapJobs)); }
        }
        public RelayCommand MapJobCommand
        {
            get { return _mapJobCommand ?? (_mapJobCommand = new RelayCommand(NavigateMapJobs, CanNavigateMapJobs)); }
        }
        public RelayCommand OfficeJobDescriptionCommand
        {
            get { return _officeJobDescriptionCommand ?? (_officeJobDescriptionCommand = new RelayCommand(ViewJobDescription, CanViewJobDescription)); }
        }

        #endregion

        /// <summary>
        /// Registers for job-id messages before any state is set, keyed by ID, so replies addressed
        /// to this instance reach AddJob; with a null sharedObject the vessel and component ids
        /// stay null.
        /// </summary>
        public HotelDefectMappedJobList(INavigationContext navigationContext, HDMComponentDetailsViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode)
            : base(navigationContext)
        {
            Messenger.Default.Register<List<string>>(this, ID, AddJob);
            _selectedVessel = selectedVessel;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;

            if (sharedObject != null)
            {
                _vesselId = sharedObject.VesId;
                _componentId = sharedObject.PtrId;
            }
        }

        /// <summary>
        /// Design-time constructor: outside design mode the list stays empty and nothing is
        /// selected.
        /// </summary>
        public HotelDefectMappedJobList()
            : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AddRange(new List<HDMWorkOrderViewModel>() { 
                    new HDMWorkOrderViewModel(new HDMWorkOrder { JobName = "ME Performance check", JobTypeShortCode = "CHK", JobIntervalType = "Counter Based", LastCompleteDate = new DateTime(2017, 03, 25), LastRunningHours = 5025, NextDueDate = new DateTime(2017, 06, 24) }, DefaultNavigationContext.DesignContext()),
                    new HDMWorkOrderViewModel(new HDMWorkOrder { JobName = "Check of ME systems piping, Valves & fittings", JobTypeShortCode = "CHK", JobIntervalType = "Calendar Based", LastCompleteDate = new DateTime(2017, 03, 26), NextDueDate = new DateTime(2017, 06, 25) }, DefaultNavigationContext.DesignContext()),
                    new HDMWorkOrderViewModel(new HDMWorkOrder { JobName = "Test of ME operation from local control stand", JobTypeShortCode = "CHK", JobIntervalType = "Calendar Vs. Single Counter", LastRevolution = 3000, LastCompleteDate = new DateTime(2017, 03, 28), NextDueDate = new DateTime(2022, 03, 27) }, DefaultNavigationContext.DesignContext()),
                    new HDMWorkOrderViewModel(new HDMWorkOrder { JobName = "Taking of LO sample for analysis", JobTypeShortCode = "W/CL", JobIntervalType = "Counter Vs. Another Counter", LastRevolution = 6000, LastEvent = 4000, LastCompleteDate = new DateTime(2017, 03, 29), NextDueDate = new DateTime(2017, 06, 28) }, DefaultNavigationContext.DesignContext()) 
                    });
                SelectedItem = Items.FirstOrDefault();
            }
        }

        #region R A I S E   C O M M A N D S   C H A N G E S

        /// <summary>
        /// Re-evaluates all three commands, since their CanExecute depends on the selection and on
        /// the view-mode field.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (UnmapJobCommand != null)
            {
                UnmapJobCommand.RaiseCanExecuteChanged();
            }
            if (MapJobCommand != null)
            {
                MapJobCommand.RaiseCanExecuteChanged();
            }
            if (OfficeJobDescriptionCommand != null)
            {
                OfficeJobDescriptionCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region S E L E C T E D   I T E M   C H A N G E D

        /// <summary>
        /// One NonCbmView is created on the first selection and reused, pointed at each new
        /// selection; clearing the selection discards it, so the next selection builds a fresh one.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                InitialiseNonCbmView();
                NonCbmView.SelectedJob = SelectedItem;
            }
            else
            {
                NonCbmView = null;
            }

            RaiseCommandChanges();
        }

        #endregion

        #region I N I T I A L I S E   C O N T E X T   M E N U

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();

            // Reuses UnmapJobCommand, so the menu entry is enabled under the same rule as the
            // button.
            menuItems.Add(new MenuItem { Command = UnmapJobCommand, Icon = new ResourceIcon("UnMapGeometry"), Label = "Unmap Jobs" });

            return menuItems;
        }

        #endregion

        #region N O N   C B M   V I E W

        private void InitialiseNonCbmView()
        {
            if (NonCbmView == null)
            {
                NonCbmView = new HotelDefectNonCBMDetailsViewModel(NavigationContext);
            }
        }

        #endregion

        #region M E T H O D   -   G E T   D R O P D O W N S

        /// <summary>
        /// Swaps in a new cancellation token shared by both loads, which run concurrently;
        /// AddJobsToList runs only after both finish, so each wrapper is built with the lookup
        /// lists that were loaded.
        /// </summary>
        public async Task GetDropdowns()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetJobDropDownsBasedOnAttributes(token), GetDepartments(token));
            RemoveIsBusy();

            AddJobsToList();
        }


        #endregion

        #region A D D   J O B S   T O   L I S T

        /// <summary>
        /// Wraps every work order already on the component; nothing happens when the list is null
        /// or empty. The component's three counter flags are copied onto each entity before
        /// wrapping, and each wrapper takes the current view mode and lookup lists.
        /// </summary>
        private void AddJobsToList()
        {
            if (_sharedObject != null && _sharedObject.Entity.WorkOrder != null && _sharedObject.Entity.WorkOrder.Any())
            {
                _sharedObject.Entity.WorkOrder.ForEach(job =>
                {
                    job.IsRunningHoursCounter = _sharedObject.IsRunningHoursCounter; //for schedule task calculations
                    job.IsEventCounter = _sharedObject.IsEventCounter;
                    job.IsRevolutionCounter = _sharedObject.IsRevolutionCounter;
                    HDMWorkOrderViewModel newJob = new HDMWorkOrderViewModel(job, NavigationContext) { IsInViewMode = _isInViewMode, DepartmentList = this.DepartmentList, CalendarBasedList = this.CalendarBasedList, CounterBasedList = this.CounterBasedList, JobIntervalTypeList = this.JobIntervalTypeList, ExternalChanges = RaiseExternalChange, IsFromComponents = true, SharedObjectId = SharedObject.ID };

                    newJob.RegisterComponentsMessengers();
                    //Add new job to the collection
                    Add(newJob);
                });
                // Selecting the first job triggers OnSelectedItemChanged, which sets up the
                // non-CBM view for it.
                SelectedItem = Items.FirstOrDefault();

                //Update Last Campaign interval and Count values for each jobs
                SetIntervalsAndViewMode();
            }
        }

        #endregion

        #region S E T   A L L   O B J E C T S

        private void SetIntervalsAndViewMode()
        {
            if (Items != null && Items.Any())
            {
                // Iterates a snapshot copy of Items.
                Items.ToList().ForEach(item =>
                {
                    item.SetIntervals();
                    item.UpdateViewMode();
                });
            }
        }

        /// <summary>
        /// Calls SetSave only on non-deleted jobs that are dirty or have a blank WorkOrderId. With
        /// three jobs, one deleted and dirty, one clean with an id and one clean with a blank id,
        /// only the third is called.
        /// </summary>
        public void SetSave()
        {
            if (Items != null && Items.Any(item => !item.IsDeleted && (item.IsDirty || string.IsNullOrWhiteSpace(item.WorkOrderId))))
            {
                Items.Where(item => !item.IsDeleted && (item.IsDirty || string.IsNullOrWhiteSpace(item.WorkOrderId))).ToList().ForEach(item => item.SetSave());
            }
        }

        #endregion

        #region G E T   D E P A R T M E N T S

        /// <summary>
        /// Asks for departments with IsUsedInMarine set; a cancelled call leaves departments null,
        /// and a null or empty result keeps the previous DepartmentList.
        /// </summary>
        private async Task GetDepartments(CancellationToken token)
        {
            List<Lookup> departments = null;

            DepartmentFilter deptFilter = new DepartmentFilter()
            {
                IsUsedInMarine = true,
            };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException)
            { }

            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        #endregion

        #region G E T   J O B D R O P D O W N S   B A S E D   O N   A T T R I B U T E S

        /// <summary>
        /// The three service calls are awaited one after another on one token. On cancellation,
        /// lists fetched earlier keep their results and the rest stay as the empty lists created
        /// above, which the checks below skip. A cancel during the second call therefore updates
        /// only CounterBasedList.
        /// </summary>
        private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();

            // Both Priority and JobIntervalType attributes are requested, but only JobIntervalType
            // entries are kept below.
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.Priority);
            lookupCodes.Add(JobAttributeEnum.JobIntervalType);
            try
            {
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }
            if (counterBasedList != null && counterBasedList.Any())
            {
                CounterBasedList = new List<Lookup>(counterBasedList);
            }
            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // Keeps entries whose LookupCode equals the key value of
                // JobAttributeEnum.JobIntervalType, ordered by SortOrder.
                JobIntervalTypeList = new SpecialisedObservableCollection<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.JobIntervalType))).OrderBy(x => x.SortOrder).ToList());
            }
        }

        #endregion

        #region A D D   J O B

        /// <summary>
        /// Messenger handler: starts AddJobToComponent without awaiting it, so the handler returns
        /// at once and the ids are processed asynchronously.
        /// </summary>
        private void AddJob(List<string> jobIds)
        {
            var task = AddJobToComponent(jobIds);
        }

        /// <summary>
        /// A null or empty id list does nothing. The counter flags are read once, before the loop,
        /// and each id is fetched in turn on its own newly created token.
        /// </summary>
        private async Task AddJobToComponent(List<string> jobIds)
        {
            if (jobIds == null || !jobIds.Any())
            {
                return;
            }

            //variables added for schedule task calculations
            bool isRevolution = SharedObject.IsRevolutionCounter;
            // Unlike AddJobsToList, these flags go on the wrapper, not on the fetched entity.
            bool isRunningHours = SharedObject.IsRunningHoursCounter;
            bool isEvents = SharedObject.IsEventCounter;

            foreach (var id in jobIds)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                HDMWorkOrder job = null;

                try
                {
                    // A cancelled fetch leaves job null, and that id is skipped without a message.
                    job = await VMService.DataService.VesselHDMService.GetHDMJobDetails(id, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (job != null)
                {
                    // Makes sure the component has a work-order list before appending, so the
                    // entity and the collection hold the new job together.
                    InitialiseWorkOrderList();
                    SharedObject.Entity.WorkOrder.Add(job);
                    HDMWorkOrderViewModel newJob = new HDMWorkOrderViewModel(job, NavigationContext) { DepartmentList = this.DepartmentList, JobIntervalTypeList = this.JobIntervalTypeList, CalendarBasedList = this.CalendarBasedList, CounterBasedList = this.CounterBasedList, IsRunningHoursCounter = isRunningHours, IsRevolutionCounter = isRevolution, IsEventCounter = isEvents, IsFromComponents = true, SharedObjectId = SharedObject.ID };

                    newJob.RegisterComponentsMessengers();
                    // Sets the interval type first, then the schedule values, then the view mode.
                    newJob.SetSelectedIntervalType();
                    newJob.SetScheduleTaskIntervalValues();
                    newJob.UpdateViewMode();
                    // Each added job marks this collection dirty and notifies the owner and the
                    // commands, so a list of three ids raises them three times.
                    AddIsDirty();
                    Add(newJob);
                    RaiseValuesChanged();
                    RaiseCommandChanges();
                }
                job = null;
            }
            // Selects the first job with a blank WorkOrderId, which can be an earlier unsaved job
            // rather than the one just added.
            if (Items.Any(item => string.IsNullOrWhiteSpace(item.WorkOrderId)))
            {
                SelectedItem = Items.FirstOrDefault(items => string.IsNullOrWhiteSpace(items.WorkOrderId));
            }
        }

        private void InitialiseWorkOrderList()
        {
            // Creates the list only when Entity exists and has no list; an existing list is kept
            // as it is.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.WorkOrder == null)
            {
                SharedObject.Entity.WorkOrder = new List<HDMWorkOrder>();
            }
        }

        #endregion

        #region R A I S E   V A L U E   C H A N G E D

        private void RaiseValuesChanged()
        {
            // The callback is null after Cleanup, so nothing is raised then.
            if (RaiseExternalChange != null)
            {
                RaiseExternalChange();
            }
        }

        #endregion

        #region U N M A P   J O B

        private bool CanUnmapJobs()
        {
            // Unmapping needs a selected job and edit mode.
            return SelectedItem != null && !_isInViewMode;
        }

        /// <summary>
        /// The dialog only collects the answer; the work happens in OnUnmapDialogClosed.
        /// </summary>
        private void UnmapJobs()
        {
            DialogParameters confirmationDialog = new DialogParameters()
            {
                Content = "Are you sure you want to unmap selected job?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnUnmapDialogClosed
            };
            VMService.DialogService.Confirm(confirmationDialog);
        }

        private void OnUnmapDialogClosed(bool? value)
        {
            // Only an explicit Yes (true) proceeds; No (false) or a dismissal (null) leaves
            // everything unchanged.
            if (Equals(value, true))
            {
                UnmapSelectedJob();
                AddIsDirty();

                if (Items != null && Items.Any())
                {
                    // After the removal, the first remaining job becomes the selection.
                    SelectedItem = Items.FirstOrDefault();
                }

                RaiseValuesChanged();
            }
        }

        private void UnmapSelectedJob()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.WorkOrder != null && SharedObject.Entity.WorkOrder.Any())
            {
                // Matched by JobId, so this uses the first work order with that JobId not yet deleted.
                HDMWorkOrder EntityToDelete = SharedObject.Entity.WorkOrder.FirstOrDefault(x => x.JobId == SelectedItem.JobId && !x.IsDeleted);
                // With the entity found and the component having a PtrId, the entity stays in the
                // list flagged as deleted; in every other case Remove is called on the list
                // instead.
                if (EntityToDelete != null && SharedObject.PtrId != null)
                {
                    EntityToDelete.IsDeleted = true;
                }
                else
                {
                    SharedObject.Entity.WorkOrder.Remove(EntityToDelete);
                }
            }
            // The wrapper is removed from the collection whichever branch ran above.
            this.Remove(SelectedItem);
            IsAnyJobRemoved = true;
        }

        #endregion

        #region N A V I G A T E   M A P   J O B

        private bool CanNavigateMapJobs()
        {
            // Mapping needs only edit mode, not a selection.
            return !_isInViewMode;
        }

        private void NavigateMapJobs()
        {
            bool isRevolution = SharedObject.IsRevolutionCounter;
            bool isRunningHours = SharedObject.IsRunningHoursCounter;
            bool isEvents = SharedObject.IsEventCounter;
            // True only when all three counters are off; with only running hours on, isNoCounter
            // is false.
            bool isNoCounter = !isRevolution && !isRunningHours && !isEvents;


            List<string> jobIdList = new List<string>();
            if (Items != null && Items.Any())
            {
                // Sends the JobIds of the jobs still in the list; deleted ones are left out.
                jobIdList = Items.Where(x => !x.IsDeleted).Select(y => y.JobId).ToList();
            }
            // ParentId is this collection's ID, the same token AddJob is registered under.
            Dictionary<string, object> packet = new Dictionary<string, object> { { "SelectedVessel", _selectedVessel }, { "ParentId", ID }, { "SystemAreaKey", SharedObject.PgrId }, { "JobIdListKey", jobIdList }, { "IsRunningHoursKey", isRunningHours }, { "IsRevolutionsKey", isRevolution }, { "IsEventsKey", isEvents }, { "IsNoCounterKey", isNoCounter } };
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToMapJobDialog(NavigationContext, packet);
        }

        #endregion

        #region V I E W   J O B S

        private void ViewJobDescription()
        {
            // Joins the guideline text and the description with a newline between them.
            string strDescriptionText = SelectedItem.JobDescription.GuidelineText + Environment.NewLine + SelectedItem.JobDescription.Description;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOfficeJobDescription(NavigationContext, strDescriptionText);
        }

        private bool CanViewJobDescription()
        {
            // Available in view mode too, since only a selection is needed.
            return SelectedItem != null;
        }

        #endregion

        #region V A L I D A T E

        public bool Validate()
        {
            bool valid = true;
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                foreach (var item in Items.Where(item => !item.IsDeleted))
                {
                    // The &= does not short-circuit, so Validate runs on every non-deleted job
                    // even after one fails; an empty list or one with only deleted jobs is valid.
                    valid &= item.Validate();
                }
            }
            return valid;
        }

        #endregion

        public void UpdateViewMode()
        {
            RaiseCommandChanges();

            // The check looks only at non-deleted jobs, but once one exists, every job in the
            // snapshot, deleted or not, gets the mode and its refresh.
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                Items.ToList().ForEach(item =>
                {
                    item.IsInViewMode = _isInViewMode;
                    item.UpdateViewMode();
                });
            }
        }

        #region C L E A N U P

        /// <summary>
        /// Unregisters first so no AddJob message arrives mid-teardown, then drops the callback,
        /// commands and objects, with base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();

            if (RaiseExternalChange != null)
            {
                RaiseExternalChange = null;
            }
            CleanupCommands();
            CleanupObjects();

            base.Cleanup();
        }

        private void CleanupCommands()
        {
            _unmapJobCommand = null;
            _mapJobCommand = null;
            _officeJobDescriptionCommand = null;
        }

        /// <summary>
        /// Also cleans up the shared component view model passed into the constructor, and clears
        /// each lookup list before dropping the reference.
        /// </summary>
        private void CleanupObjects()
        {
            if (_nonCbmView != null)
            {
                _nonCbmView.Cleanup();
                _nonCbmView = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }
            if (_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }
            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Clear();
                _jobIntervalTypeList = null;
            }
            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }
            _selectedVessel = null;
        }

        private void UnregisterMessengers()
        {
            // Uses the same token and handler as the registration in the constructor.
            Messenger.Default.Unregister<List<string>>(this, ID, AddJob);
        }

        #endregion
    }

}
