/*
 * Drives the screen that adds, views, edits or copies a hotel defect job for one vessel and system
 * area. RefreshAsync reads a dictionary parameter, loads the vessel header, the area path, the
 * departments and the interval and schedule lookups in parallel, then builds the shared job view
 * model and the tabs around it. The shared object and the tabs both receive RaiseCommandChanges as
 * a callback, so edits in any of them re-evaluate the Save, Cancel and Edit commands. Save
 * validates, saves the job through the shared object, and closes the screen once its SaveExecuted
 * event reports success; Cancel discards edits by running the same refresh again.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    public class HdmAddEditJobNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Member
        /// <summary>
        /// Menu item for the vessel taken from the navigation parameter; its Identifier is used as
        /// the vessel id in every service request and in the saved entity.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private ComponentCategoryTreeResponseViewModel _selectedSystemArea;
        private HdmReportFormsTabViewModel _reportFormsTab;
        private HdmComponentMappingTabViewModel _componentMappingTab;
        private HdmJobDetailsTabViewModel _jobDetailsTab;
        /// <summary>
        /// Key passed to Messenger.Default.Send with the saved job id, so only recipients
        /// registered under this key receive it.
        /// </summary>
        private string _parentId;
        private string _jobId;
        /// <summary>
        /// Set when the caller asks for a copy of an existing job; a copy gets no audit log tab
        /// even though _jobId is filled.
        /// </summary>
        private bool _createCopy;
        private string _selectedSystemAreaId;
        /// <summary>
        /// True while the screen only displays a job; it picks the title, enables the Edit command
        /// and is passed to the tabs.
        /// </summary>
        private bool _isInViewMode = false;
        /// <summary>
        /// Last parameter given to RefreshAsync, kept so Cancel can rebuild the screen from the
        /// same input.
        /// </summary>
        private object _parameter;
        /// <summary>
        /// Written by Save_Executed from the shared object's SaveExecuted event and read by SaveJob
        /// after the save call returns.
        /// </summary>
        private bool _saveSucceeded;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _toggleEditCommand;
        #endregion

        #region Public Properties
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        private HotelDefectJobDetailViewModel _sharedObject;
        public HotelDefectJobDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        private List<Lookup> _calendarBasedList;
        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        private List<Lookup> _counterBasedList;
        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        private MenuItem _toggleEditModeButton;
        /// <summary>
        /// Has no setter; AddToggleEditButton writes the backing field and raises the change
        /// notification itself.
        /// </summary>
        public MenuItem ToggleEditModeButton
        {
            get { return _toggleEditModeButton; }
        }
        #endregion
        public RelayCommand SaveCommand
        {
            get
            {
                // Commands are created on first use; CanSave is the predicate the button binds to,
                // and RaiseCommandChanges asks it again after each edit.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public RelayCommand ToggleEditCommand
        {
            get
            {
                // Clicking Edit only opens a confirmation dialog; the switch to edit mode happens
                // in the Confirm callback.
                return _toggleEditCommand ?? (_toggleEditCommand = new RelayCommand(() => VMService.DialogService.Confirm("Do you want to switch to edit mode?", Confirm), CanToggleEdit));
            }
        }

        #region Constructor
        /// <summary>
        /// Starts with the "Add Jobs" title; SetTitle replaces it on each refresh depending on the
        /// mode and job id.
        /// </summary>
        public HdmAddEditJobNavigationViewModel() : base("Add Jobs", "", new ResourceIcon("JobsGeometry"))
        {
            if (IsInDesignMode)
                return;            
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Handed to the shared object and both tabs as ExternalChanges, so any change there makes
        /// the three buttons ask their CanExecute predicates again.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ToggleEditCommand != null)
                ToggleEditCommand.RaiseCanExecuteChanged();

            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (CancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
            
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The order matters: ExtractParameters must run first because the loads below read the
        /// vessel, area and job id, and InitialiseTabs must run last because the tabs are given the
        /// lookup lists and the shared object by reference at construction.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _parameter = parameter;
            // A parameter that is not a dictionary leaves the values of the previous refresh in
            // place.
            ExtractParameters(parameter);
            SetTitle();
            AddToggleEditButton();
            ReleaseCurrentCancelationToken();
            // This token is shared by the three lookup loads; the header load does not take one.
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselHeaderDetail(),
                               GetSystemAreaPath(token),
                               GetJobDropDownsBasedOnAttributes(token),
                               GetDepartments(token));
            // Runs only after all four loads finish, and calls GetJobDetails, which releases this
            // token and creates another for the job request.
            await InitialiseSharedObject();
            InitialiseTabs();
        }

        /// <summary>
        /// Each result is combined as "call &amp;&amp; valid" rather than "valid &amp;&amp; call",
        /// so every tab, the base and the shared object all run their validation even after an
        /// earlier one fails.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;
            foreach (TabItemViewModel item in Items)
            {
                valid = item.Validate() && valid;
            }

            valid = base.Validate() && valid;
            valid = SharedObject.Validate() && valid;

            return valid;
        }
        #endregion
        #region Private Function
        /// <summary>
        /// Rebuilt on each refresh because the button depends on the current job id and mode.
        /// </summary>
        private void AddToggleEditButton()
        {
            _toggleEditModeButton = this.GetToggleEditModeButton();
            this.RaisePropertyChanged(() => this.ToggleEditModeButton);
        }
        private MenuItem GetToggleEditModeButton()
        {
            // Only an existing job opened in view mode gets the button; for a new job or edit mode
            // the property becomes null.
            if (!string.IsNullOrWhiteSpace(_jobId) && _isInViewMode)
            {
                // The outer item is only a container; the bound view reads its Items list, which
                // holds the single Edit button.
                MenuItem toggleEditButton = new MenuItem();

                MenuItem btnToggleMode = new MenuItem("Edit", "Edit", new ResourceIcon("EditGeometry"), ToggleEditCommand)
                {
                    DisplaySize = DisplaySize.SecondaryButton
                };

                toggleEditButton.Items.Add(btnToggleMode);
                return toggleEditButton;
            }
            return null;
        }
        /// <summary>
        /// The header view model is created once and reused by later refreshes, with only VesselId
        /// changed before each reload.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            // With no selected vessel the id becomes null and RefreshDetail runs with that.
            VesselHeaderDetail.VesselId = _selectedVessel?.Identifier;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// The Edit button stays disabled once the screen has left view mode.
        /// </summary>
        private bool CanToggleEdit()
        {
            return _isInViewMode;
        }

        private void Confirm(bool? confirmEditMode)
        {
            // The dialog result is nullable; only an explicit true switches mode, so closing the
            // dialog without a choice behaves like No.
            if (confirmEditMode.HasValue && confirmEditMode.Value == true)
            {
                ToggleEdit();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Only switches from view to edit; nothing in this class switches back except a refresh
        /// with IsInViewMode set.
        /// </summary>
        private void ToggleEdit()
        {
            _isInViewMode = false;
            SetTitle();
            // Tabs may not exist yet if the confirmation arrives before InitialiseTabs has run.
            if (_jobDetailsTab != null)
            {
                _jobDetailsTab.IsInViewMode = _isInViewMode;
                _jobDetailsTab.UpdateViewMode();
            }

            if (_componentMappingTab != null)
            {
                _componentMappingTab.IsInViewMode = _isInViewMode;
                _componentMappingTab.UpdateViewMode();
            }
        }
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if any of the six keys is missing; a
        /// key present with a null value gives an empty string from Convert.ToString and false from
        /// Convert.ToBoolean.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                ComponentCategoryTreeResponse categoryList = param["SystemAreaKey"] as ComponentCategoryTreeResponse;
                // The area view model is built even when the cast yields null; its CategoryId
                // becomes the area id used for the path lookup and the saved entity.
                _selectedSystemArea = new ComponentCategoryTreeResponseViewModel(categoryList, NavigationContext);
                _selectedSystemAreaId = _selectedSystemArea.CategoryId;
                _parentId = Convert.ToString(param["ParentId"]);
                // An empty job id means a new job: it picks the add title, skips loading the job
                // and hides both the Edit button and the audit log tab.
                _jobId = Convert.ToString(param["JobId"]);
                _createCopy = Convert.ToBoolean(param["CopyJobKey"]);
                _isInViewMode = Convert.ToBoolean(param["IsInViewMode"]);
            }
        }

        /// <summary>
        /// Requires _selectedVessel to be set, since its Identifier is read without a null check.
        /// </summary>
        private async Task InitialiseSharedObject()
        {
            await GetJobDetails();

            // Each refresh creates a new SharedObject, so this subscribes to that new instance;
            // Cleanup removes the handler from the last one.
            this.SharedObject.SaveExecuted += Save_Executed;
            this.SharedObject.Entity.VesId = _selectedVessel.Identifier;
            // The entity is always tied to the area chosen by the caller, also for a loaded job.
            this.SharedObject.Entity.PgrId = _selectedSystemAreaId;
        }

        /// <summary>
        /// Yields either the loaded job or a blank job; a cancelled request leaves jobEditModel
        /// null and also produces a blank job.
        /// </summary>
        private async Task GetJobDetails()
        {
            AddIsBusy();
            // Replaces the token created in RefreshAsync, which by now has served the lookup
            // loads.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            HotelDefectJobDetail jobEditModel = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    jobEditModel = await VMService.DataService.VesselHDMService.GetHotelDefectJobForEdit(new GetHotelDefectJobForEditRequest()
                    {
                        VesselId = _selectedVessel.Identifier,
                        HjbId = _jobId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (jobEditModel != null)
            {
                this.SharedObject = new HotelDefectJobDetailViewModel(jobEditModel, NavigationContext)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
            }
            else
            {
                this.SharedObject = new HotelDefectJobDetailViewModel(NavigationContext)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
                // Only the blank job needs the vessel set here; InitialiseSharedObject sets it
                // again for both cases.
                this.SharedObject.Entity.VesId = _selectedVessel.Identifier;
            }
        }

        /// <summary>
        /// A null event argument counts as failure, same as Data being false.
        /// </summary>
        private void Save_Executed(object sender, EventArgs<bool> eventArgs)
        {
            _saveSucceeded = eventArgs != null && eventArgs.Data;
            if (eventArgs != null && eventArgs.Data)
            {
                // Tells recipients registered under the parent key the id of the saved job.
                Messenger.Default.Send(SharedObject.HjbId, _parentId);
                // The upload runs without being awaited; it returns at once when there are no
                // attachments.
                _ = SaveAttachments();
            }
        }

        /// <summary>
        /// View mode wins over the job id: a job with id "J1" opened in view mode gets the view
        /// title, the same job outside view mode gets the edit title, and an empty id gets the add
        /// title.
        /// </summary>
        private void SetTitle()
        {
            if (_isInViewMode)
            {
                Title = Constant.ViewJobTitle;
            }
            else if (!string.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.EditJobTitle;
            }
            else if (string.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.AddJobTitle;
            }
        }

        /// <summary>
        /// Tabs from an earlier refresh are cleaned up, marked clean and removed before new ones
        /// are built, so a reload on Cancel starts from the freshly loaded data.
        /// </summary>
        private void InitialiseTabs()
        {
            if (Items != null && Items.Any())
            {
                Items.Cleanup();
                Items.ClearIsDirty();
                Items.Clear();
                Items = null;
            }

            // The lookup lists are copied into the tab as references at this moment; a later
            // reload gives new lists that only reach new tabs.
            _jobDetailsTab = new HdmJobDetailsTabViewModel(NavigationContext, _sharedObject, _isInViewMode)
            {
                SelectedVessel = _selectedVessel,
                JobIntervalTypeList = this.JobIntervalTypeList,
                CalendarBasedList = this.CalendarBasedList,
                CounterBasedList = this.CounterBasedList,
                ScheduleList = this.ScheduleList,
                ExternalChanges = this.RaiseCommandChanges
            };

            _componentMappingTab = new HdmComponentMappingTabViewModel(NavigationContext, _sharedObject, _selectedVessel, _isInViewMode)
            {
                OnIsTabSelectedChanged = ValidateRequiredFields,
                CalendarBasedList = this.CalendarBasedList,
                CounterBasedList = this.CounterBasedList,
                JobIntervalTypeList = this.JobIntervalTypeList,
                DepartmentList = this.DepartmentList,
                ExternalChanges = this.RaiseCommandChanges
            };

            // The component list is set up before the tabs are placed in the collection.
            _componentMappingTab.InitialiseComponentList();

            Items = new TabCollectionViewModel(NavigationContext, true, _jobDetailsTab, _componentMappingTab);

            // The audit log only applies to a job that already exists in storage, so a new job or
            // a copy goes without it.
            if (!string.IsNullOrWhiteSpace(_jobId) && !_createCopy)
            {
                Items.Add(new HdmAuditLogsTabViewModel(NavigationContext, _jobId));
            }
        }

        /// <summary>
        /// Called after a successful save; uploads the attachments of the details tab under the
        /// saved job id and then closes the screen.
        /// </summary>
        private async Task SaveAttachments()
        {
            if (_jobDetailsTab == null || _jobDetailsTab.Attachments == null || !_jobDetailsTab.Attachments.Any())
            {
                return;
            }

            AddIsBusy();
            try
            {
                // The vessel detail id comes from the header; if the header has not loaded its
                // detail, null is passed.
                await _jobDetailsTab.Attachments.UploadAttachments(_vesselHeaderDetail?.VesselDetail?.Id, SharedObject.HjbId, DataServices.Shared.Enumerations.Document.DocumentCategory.HotelDefect);
            }
            catch (OperationCanceledException) { }
            finally
            {
                ClearIsBusy();
            }

            // Reached even when the upload was cancelled, since the catch swallows
            // OperationCanceledException.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Checks in a fixed order: job type, then interval type, then the details tab's own check;
        /// the first failure shows its warning (the tab's check shows none here) and the rest are
        /// skipped.
        /// </summary>
        private void ValidateRequiredFields()
        {
            if (string.IsNullOrWhiteSpace(SharedObject.PjcId))
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Select type.");
                UnselectComponentTab();
            }
            else if (string.IsNullOrWhiteSpace(SharedObject.JobIntervalTypeId))
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Select interval type.");
                UnselectComponentTab();
            }
            else if (!_jobDetailsTab.CanSelectComponentMappingTab())
            {
                UnselectComponentTab();
            }
        }

        /// <summary>
        /// Deselects the mapping tab and reselects the details tab so the user stays where the
        /// missing field is.
        /// </summary>
        private void UnselectComponentTab()
        {
            _componentMappingTab.IsSelected = false;
            _jobDetailsTab.IsSelected = true;
        }
        /// <summary>
        /// An id of the chosen area leads to a path list; an empty id, a cancelled call or an empty
        /// result sets the list to null so no stale path is shown.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (areaPathList != null && areaPathList.Any())
            {
                // Sorted by Index in descending order: entries with Index 0, 1, 2 come out as 2,
                // 1, 0.
                this.SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                this.SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Requests only departments flagged as used in marine; an empty or cancelled result leaves
        /// the previous DepartmentList unchanged rather than clearing it.
        /// </summary>
        private async Task GetDepartments(CancellationToken token)
        {
            List<Lookup> departments = null;

            DepartmentFilter deptFilter = new DepartmentFilter()
            {
                IsUsedInMarine = true
            };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException) { }

            if (departments != null && departments.Any())
            {
                this.DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Loads three lookups in sequence inside one try block; if the token is cancelled partway,
        /// the calls not yet finished leave their empty starting lists, and each property below is
        /// only replaced when its result is non-empty.
        /// </summary>
        private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();

            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.Rescheduling);
            lookupCodes.Add(JobAttributeEnum.NextDueOn);
            try
            {
                // The boolean picks the kind of interval type: false gives the counter-based list
                // and true the calendar-based list.
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (calenderBasedList != null && calenderBasedList.Any())
            {
                this.CalendarBasedList = new List<Lookup>(calenderBasedList);
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                this.CounterBasedList = new List<Lookup>(counterBasedList);
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // One attribute request serves two lists: Rescheduling entries become the schedule
                // list and NextDueOn entries the interval type list, each sorted by SortOrder.
                this.ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.Rescheduling.GetKeyValue())).OrderBy(x => x.SortOrder).ToList());
                this.JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.NextDueOn.GetKeyValue())).OrderBy(x => x.SortOrder).ToList());
            }
        }

        /// <summary>
        /// True when the shared object, any tab or any attachment of the details tab is dirty;
        /// &amp;&amp; binds tighter than ||, so each group is checked as a whole.
        /// </summary>
        private bool CanSave()
        {
            return
                SharedObject != null && SharedObject.IsDirty
                || (Items != null && Items.Any(tab => tab.IsDirty))
                || (_jobDetailsTab != null && _jobDetailsTab.Attachments != null && _jobDetailsTab.Attachments.Any(attachment => attachment.IsDirty));
        }

        /// <summary>
        /// Nothing is saved when validation fails; otherwise the description and mapping tab are
        /// prepared before the job save starts, without awaiting it.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SaveJobDescription();

                SaveComponentMappingTab();
                _ = SaveJob();
            }
        }

        /// <summary>
        /// Uses an exact type match, so only tabs whose runtime type is
        /// HdmComponentMappingTabViewModel itself are prepared.
        /// </summary>
        private void SaveComponentMappingTab()
        {
            foreach (TabItemViewModel item in this.Items)
            {
                if (item.GetType() == typeof(HdmComponentMappingTabViewModel))
                {
                    ((HdmComponentMappingTabViewModel)item).SetSave();
                }
            }
        }

        /// <summary>
        /// A description made only of whitespace, such as "   ", is replaced by an empty string
        /// before saving.
        /// </summary>
        private void SaveJobDescription()
        {
            if (_sharedObject.JobDescription != null && string.IsNullOrWhiteSpace(_sharedObject.JobDescription.Description))
            {
                _sharedObject.JobDescription.Description = string.Empty;
            }
        }

        /// <summary>
        /// Marks the job as not deleted, resets _saveSucceeded and awaits the shared object's save;
        /// the flag is true afterwards only if SaveExecuted reported success while Save ran.
        /// </summary>
        private async Task SaveJob()
        {
            AddIsBusy();
            this.SharedObject.Entity.IsJobDeleted = false;
            _saveSucceeded = false;
            try
            {
                await this.SharedObject.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The screen is cleared and closed only after a successful save.
            if (!_saveSucceeded)
            {
                return;
            }
            ClosingActions();
        }

        /// <summary>
        /// Marks this screen and the navigation context clean, then sends the saved job id under
        /// the parent key before closing.
        /// </summary>
        private void ClosingActions()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Messenger.Default.Send(SharedObject.HjbId, _parentId);

            CloseAfterSave();
        }

        /// <summary>
        /// Same condition as CanSave: Cancel is available only when there is something to discard.
        /// </summary>
        private bool CanCancel()
        {
            return
                SharedObject != null && SharedObject.IsDirty
                || (Items != null && Items.Any(tab => tab.IsDirty))
                || (_jobDetailsTab != null && _jobDetailsTab.Attachments != null && _jobDetailsTab.Attachments.Any(attachment => attachment.IsDirty));
        }
        /// <summary>
        /// Tabs are marked clean before the reload so that rebuilding them does not trip
        /// unsaved-change handling; without tabs, the navigation context is left as is.
        /// </summary>
        private void Cancel()
        {
            if (Items != null)
            {
                foreach (TabItemViewModel item in Items)
                {
                    item.ClearIsDirty();
                }

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
            }

            _ = CancelAsync();
        }
        /// <summary>
        /// Discards edits by running the full refresh again with the last parameter, which reloads
        /// the job and rebuilds the tabs.
        /// </summary>
        private async Task CancelAsync()
        {
            await RefreshAsync(_parameter);
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Releases every child view model and list this screen holds, then the commands and the
        /// vessel, before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedSystemArea != null)
            {
                _selectedSystemArea.Cleanup();
                _selectedSystemArea = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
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
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            if (this._jobDetailsTab != null)
            {
                _jobDetailsTab.Cleanup();
                _jobDetailsTab = null;
            }

            if (this._componentMappingTab != null)
            {
                _componentMappingTab.Cleanup();
                _componentMappingTab = null;
            }

            if (this._reportFormsTab != null)
            {
                _reportFormsTab.Cleanup();
                _reportFormsTab = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_sharedObject != null)
            {
                // Unsubscribes before the shared object is cleaned up so a late SaveExecuted can
                // no longer reach this screen.
                this.SharedObject.SaveExecuted -= Save_Executed;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_toggleEditModeButton != null)
            {
                _toggleEditModeButton.Cleanup();
                _toggleEditModeButton = null;
            }

            // Dropping the commands makes the lazy properties build new ones if they are read
            // after cleanup.
            _toggleEditCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _selectedVessel = null;
            base.Cleanup();
        }
        #endregion
    }
}
