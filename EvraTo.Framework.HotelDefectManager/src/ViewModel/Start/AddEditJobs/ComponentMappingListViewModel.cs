#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

using System;
using System.Linq;
using System.Collections.Generic;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

#endregion

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    /// <summary>
    /// This class defines the view model logic methods and properties for Components tab of Add/ Edit Job screen
    /// </summary>
    public class ComponentMappingListViewModel : BaseEntityCollection<HDMWorkOrderViewModel>
    {
        #region Private Members

        /// <summary>
        /// Details tab changes set from parent view model
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Component selection changed published
        /// </summary>
        public Action OnComponentChanged;

        /// <summary>
        /// Holds the instance of vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Indicates if the mapping is based on running hours or not
        /// </summary>
        private bool _isRunningHours;

        /// <summary>
        /// Indicates if the mapping is based on revolutions or not
        /// </summary>
        private bool _isRevolutions;

        /// <summary>
        /// Indicates if the mapping is based on events or not
        /// </summary>
        private bool _isEvents;

        /// <summary>
        /// Indicates if the mapping is based on calendar or not
        /// </summary>
        private bool _isCalendar;

        /// <summary>
        /// Indicates if the view is in view mode or not
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Instance for department list
        /// </summary>
        private List<Lookup> _departmentList;

        /// <summary>
        /// Holds the instance of job details tab
        /// </summary>
        private HotelDefectJobDetailViewModel _sharedObject;

        /// <summary>
        /// Instance for calendar interval list
        /// </summary>
        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// Instance for counter interval list
        /// </summary>
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// Instance for interval type list
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        /// <summary>
        /// Holds the instance of selected component
        /// </summary>
        private HDMWorkOrderViewModel _selectedComponent;

        /// <summary>
        /// Instance for map component relay command
        /// </summary>
        private RelayCommand _mapComponentCommand;

        /// <summary>
        /// Instance for unmap component relay command
        /// </summary>
        private RelayCommand _unmapComponentCommand;

        /// <summary>
        /// Instance for import data relay command
        /// </summary>
        private RelayCommand _importDataCommand;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the flag to get if the view is in view mode or not
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for department list
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for job details tab instance
        /// </summary>
        public HotelDefectJobDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for calendar interval list
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for counter interval list
        /// </summary>
        public List<Lookup> CounterBasedList
        {
            get
            {
                return _counterBasedList;
            }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for job interval types
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return _jobIntervalTypeList;
            }

            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag for selected component
        /// </summary> 
        public HDMWorkOrderViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }

            set
            {
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    OnSelectedComponentChanged();
                }
            }
        }

        /// <summary>
        /// Relay command to map component
        /// </summary>  
        public RelayCommand MapComponentCommand
        {
            get
            {
                return _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(MapComponent, CanMapComponent));
            }
        }

        /// <summary>
        /// Relay command to unmap component
        /// </summary>  
        public RelayCommand UnmapComponentCommand
        {
            get
            {
                return _unmapComponentCommand ?? (_unmapComponentCommand = new RelayCommand(RemoveMapping, CanRemoveMapping));
            }
        }

        /// <summary>
        /// Relay command for clone details command
        /// </summary>  
        public RelayCommand ImportDataCommand
        {
            get
            {
                return _importDataCommand ?? (_importDataCommand = new RelayCommand(NavigateImportData, CanNavigateImportData));
            }
        }

        #endregion

        #region Constructors, Destrcutors

        /// <summary>
        /// Initializes a new instance of the ComponentMappingListViewModel class
        /// </summary>
        public ComponentMappingListViewModel(INavigationContext context, HotelDefectJobDetailViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode) : base(context)
        {
            // Search results and clone requests are keyed by this instance's ID, so only the
            // dialog opened from this tab reaches it; the two bool tokens are shared names, so
            // every registered instance receives them.
            Messenger.Default.Register<List<HDMComponentSearchResponseViewModel>>(this, ID, AddNewComponents);
            Messenger.Default.Register<bool>(this, "HdmIsAllComponentsCalendarBasedToken", CheckIsAllComponentsCalendarBased);
            Messenger.Default.Register<bool>(this, "HdmRemoveAllComponentsToken", RemoveAllComponents);
            Messenger.Default.Register<string>(this, ID, CloneResourceDetails);
            IsInViewMode = isInViewMode;
            _sharedObject = sharedObject;
            _selectedVessel = selectedVessel;
            OnInitialised();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// This method raises on command change
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The getters create the commands on first use, so these checks always pass, and
            // touching a getter may create a command.
            if (UnmapComponentCommand != null)
            {
                UnmapComponentCommand.RaiseCanExecuteChanged();
            }

            if (MapComponentCommand != null)
            {
                MapComponentCommand.RaiseCanExecuteChanged();
            }

            if (ImportDataCommand != null)
            {
                ImportDataCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// This method gets the details from cloned component
        /// </summary>
        private void CloneResourceDetails(string componentId)
        {
            AddIsBusy();
            // The source must be a different component already in this list; a blank id or the
            // selected component's own id leaves the selected item unchanged, though the busy flag
            // is still set and cleared.
            if (!string.IsNullOrWhiteSpace(componentId) && Items.Any(x => !x.ComponentId.Equals(SelectedItem.ComponentId) && componentId == x.ComponentId))
            {
                HDMWorkOrderViewModel sourceComponent = Items.FirstOrDefault(x => !x.ComponentId.Equals(SelectedItem.ComponentId) && componentId == x.ComponentId);
                if (sourceComponent != null)
                {
                    // Responsibility is copied before the interval values and the spares and staff
                    // lists; every copy overwrites the selected item rather than merging into it.
                    CopyStaffRequired(sourceComponent);
                    CopyIntervalValues(sourceComponent);
                    ImportDataForNonCBM(sourceComponent);
                    // The tab is marked dirty and the details tab is told only when a source
                    // component was found and copied.
                    AddIsDirty();
                    RaiseExternalChanges();
                }
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Imports the data from selected component
        /// </summary>
        public void ImportDataForNonCBM(HDMWorkOrderViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                CopySparesList(sourceComponent);
                CopyStaffList(sourceComponent);
            }
        }

        /// <summary>
        /// Copy the selected component's staff list to selected component
        /// </summary>
        private void CopyStaffList(HDMWorkOrderViewModel sourceComponent)
        {
            if (sourceComponent.StaffList != null && sourceComponent.StaffList.Any())
            {
                if (SelectedItem.StaffList == null)
                {
                    // A new rank collection takes the source's responsible department, not the
                    // target's, because the copied ranks belong to that department.
                    SelectedItem.StaffList = new HdmRankCollectionViewModel(null, sourceComponent.ResponsibleDepartmentId, SelectedItem.ID);
                }
                else
                {
                    SelectedItem.StaffList.Clear();
                }

                // Each rank is copied into a new entity holding only hours, rank id and rank, so
                // the target never shares row objects with the source and edits to one do not show
                // in the other.
                SelectedItem.StaffList.AddRange(sourceComponent.StaffList.Select(x => new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    ManHours = x.ManHours,
                    RnkId = x.RnkId,
                    Rank = x.Rank
                }, NavigationContext)));
                // Totals and row counts are recomputed after the bulk add. For example, copying
                // two rows of 3 and 1.5 hours gives a total of 4.5.
                SelectedItem.StaffList.UpdateTotalManHours();
                SelectedItem.StaffList.UpdateRowCounts();
            }
            else if (SelectedItem.StaffList != null)
            {
                SelectedItem.StaffList.Clear();
            }
        }

        /// <summary>
        /// Copy the selected component's spares list to selected component
        /// </summary>
        private void CopySparesList(HDMWorkOrderViewModel sourceComponent)
        {
            if (sourceComponent.RequiredSpares != null && sourceComponent.RequiredSpares.Any())
            {
                if (SelectedItem.RequiredSpares == null)
                {
                    SelectedItem.RequiredSpares = new HdmRequiredSparesCollectionViewModel(NavigationContext);
                }
                else
                {
                    SelectedItem.RequiredSpares.Clear();
                }

                // Each spare is rebuilt as a new view model rather than reusing the source's rows.
                // The critical flag, plate sheet number and ROB are read from the wrapped entity,
                // not from view-model properties.
                List<HDMWorkOrderMappedSparesViewModel> spares = new List<HDMWorkOrderMappedSparesViewModel>();
                foreach (HDMWorkOrderMappedSparesViewModel item in sourceComponent.RequiredSpares)
                {
                    spares.Add(CopySearchPartResponseViewModel(item));
                }

                SelectedItem.RequiredSpares.AddRequiredSpares(spares);
            }
            else if (SelectedItem.RequiredSpares != null)
            {
                SelectedItem.RequiredSpares.Clear();
            }
        }

        /// <summary>
        /// Method to copy HDMWorkOrderMappedSparesViewModel properties.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private HDMWorkOrderMappedSparesViewModel CopySearchPartResponseViewModel(HDMWorkOrderMappedSparesViewModel item)
        {
            return new HDMWorkOrderMappedSparesViewModel(new HDMWorkOrderMappedSpares()
            {
                PartId = item.PartId,
                VivId = item.VivId,
                DrawingPosition = item.DrawingPosition,
                IsCritical = item.Entity.IsCritical,
                MakerReferenceNo = item.MakerReferenceNo,
                MeasuringUnit = item.MeasuringUnit,
                NumberFitted = item.NumberFitted,
                PartName = item.PartName,
                PlateSheetNumber = item.Entity.PlateSheetNumber,
                QuantityNeeded = item.QuantityNeeded,
                ROB = item.Entity.ROB
            }, NavigationContext);
        }

        /// <summary>
        /// Copy the selected component interval values to selected component
        /// </summary>
        private void CopyIntervalValues(HDMWorkOrderViewModel sourceComponent)
        {
            // The interval type is set first and the values after it, so the calendar, counter and
            // event values are not overwritten by whatever changing the type may reset.
            SelectedItem.SelectedJobIntervalType = sourceComponent.SelectedJobIntervalType;
            SelectedItem.SelectedCalendar = sourceComponent.SelectedCalendar;
            SelectedItem.SelectedCounter = sourceComponent.SelectedCounter;
            SelectedItem.Counter = sourceComponent.Counter;
            SelectedItem.Calendar = sourceComponent.Calendar;
            SelectedItem.RevolutionValue = sourceComponent.RevolutionValue;
            SelectedItem.RunningHoursFromValue = sourceComponent.RunningHoursFromValue;
            SelectedItem.RunningHoursToValue = sourceComponent.RunningHoursToValue;
            SelectedItem.RunningHoursValue = sourceComponent.RunningHoursValue;
            SelectedItem.EventsValue = sourceComponent.EventsValue;
            SelectedItem.DescriptionOfEvent = sourceComponent.DescriptionOfEvent;
            SelectedItem.IsCritical = sourceComponent.IsCritical;
        }

        /// <summary>
        /// Copy the selected component staff required to selected component
        /// </summary>
        private void CopyStaffRequired(HDMWorkOrderViewModel sourceComponent)
        {
            // The department is set before awaiting the approver list, and the rank and approver
            // values are assigned only after it loads, so they are applied against the list built
            // for the new department.
            var vResult = ImportResponsibility(sourceComponent);
            SelectedItem.IsCritical = sourceComponent.IsCritical;
        }

        /// <summary>
        /// For approver list based on selected responsibility
        /// </summary>   
        private async System.Threading.Tasks.Task ImportResponsibility(HDMWorkOrderViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                AddIsBusy();
                SelectedItem.ResponsibleDepartment = sourceComponent.ResponsibleDepartment;
                SelectedItem.ResponsibleDepartmentId = sourceComponent.ResponsibleDepartmentId;
                await SelectedItem.GetApproverList();
                SelectedItem.ResponsibleRank = sourceComponent.ResponsibleRank;
                SelectedItem.ResponsibleRankId = sourceComponent.ResponsibleRankId;
                SelectedItem.ResponsibleRankShortCode = sourceComponent.ResponsibleRankShortCode;
                SelectedItem.IsApproverRequired = sourceComponent.IsApproverRequired;
                SelectedItem.ApproverRank = sourceComponent.ApproverRank;
                SelectedItem.ApproverRankId = sourceComponent.ApproverRankId;
                SelectedItem.ApproverRankShortCode = sourceComponent.ApproverRankShortCode;
                SelectedItem.SelectedResponsibility = sourceComponent.SelectedResponsibility;
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Removes all the components from the list
        /// </summary>
        /// <param name="shouldRemoveAllComponents"></param>
        private void RemoveAllComponents(bool shouldRemoveAllComponents)
        {
            if (shouldRemoveAllComponents)
            {
                foreach (HDMWorkOrderViewModel component in Items)
                {
                    // Components that already have a work order are kept in the job entity and
                    // flagged deleted rather than dropped, so the delete can be saved; components
                    // not yet saved are simply cleared from the list.
                    if (SharedObject.Entity != null && SharedObject.Entity.WorkOrderDetail != null && SharedObject.Entity.WorkOrderDetail.Any(x => x.WorkOrderId != null && x.ComponentId == component.ComponentId))
                    {
                        SharedObject.Entity.WorkOrderDetail.FirstOrDefault(x => x.WorkOrderId != null && x.ComponentId == component.ComponentId).IsDeleted = true;
                    }
                }

                // The clear runs after the loop because the loop reads Items.
                Clear();
                SelectedComponent = null;
                RaiseCommandChanges();
                // Tells the details tab that nothing is mapped any more and asks it to recheck
                // interval types.
                CheckDetailsTabValues();
            }
        }

        /// <summary>
        /// This method Explicitly call save on every item
        /// </summary>
        public void SetSave()
        {
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                // Deleted items are skipped, so only live components save.
                Items.Where(items => !items.IsDeleted).ToList().ForEach(item => item.SetSave());
            }
        }

        /// <summary>
        /// Checks if the remove mapping command can be performed or not
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveMapping()
        {
            return SelectedComponent != null && !_isInViewMode;
        }

        /// <summary>
        /// Removes the component
        /// </summary>
        private void RemoveMapping()
        {
            if (SelectedComponent != null)
            {
                VMService.DialogService.Confirm("Are you sure you want to unmap selected component?", RemoveSelectedComponent);
            }
        }

        /// <summary>
        /// Checks if the import data command can be performed or not
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateImportData()
        {
            // Import is offered only for a selected component with an id that has no work order id
            // yet, which means it is not yet saved.
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ComponentId) && string.IsNullOrWhiteSpace(SelectedItem.WorkOrderId);
        }

        /// <summary>
        /// Navigate to import data screen
        /// </summary>
        private void NavigateImportData()
        {
            List<HDMComponentSearchResponse> components = new List<HDMComponentSearchResponse>();
            if (Items != null && Items.Any())
            {
                List<HDMWorkOrderViewModel> otherComponentsList = new List<HDMWorkOrderViewModel>();
                foreach (HDMWorkOrderViewModel item in Items)
                {
                    // Only live components under the same PgrId as the selected one are offered as
                    // import sources, and the selected component itself is excluded.
                    if (!item.IsDeleted && item.ComponentId != SelectedItem.ComponentId && item.PgrId == SelectedItem.PgrId)
                    {
                        otherComponentsList.Add(item);
                    }
                }

                if (otherComponentsList != null && otherComponentsList.Any())
                {
                    components.AddRange(otherComponentsList.Select(item => new HDMComponentSearchResponse()
                    {
                        ComponentName = item.ComponentName,
                        ComponentId = item.ComponentId,
                        Maker = item.Maker,
                        Position = item.Position
                    }));
                }
            }

            // The selected component is passed on its own as the import target, and the ID lets
            // the result come back to this instance only.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateCloneResource(NavigationContext, ID, components,
                new HDMComponentSearchResponse()
                {
                    ComponentName = SelectedItem.ComponentName,
                    ComponentId = SelectedItem.ComponentId,
                    Maker = SelectedItem.Maker,
                    Position = SelectedItem.Position
                });
        }

        /// <summary>
        /// Removes the component
        /// </summary>
        private void RemoveSelectedComponent(bool? shouldRemoveComponent)
        {
            // The dialog answer is a nullable bool; only an explicit yes removes the component.
            if (shouldRemoveComponent == true)
            {
                // Only a component with a saved work order is flagged deleted in the job entity;
                // unsaved ones exist only in this list.
                if (SharedObject.Entity != null && SharedObject.Entity.WorkOrderDetail != null && SharedObject.Entity.WorkOrderDetail.Any(x => x.WorkOrderId != null && x.ComponentId == SelectedItem.ComponentId))
                {
                    HDMWorkOrder workOrderDetail = SharedObject.Entity.WorkOrderDetail.FirstOrDefault(x => x.WorkOrderId != null && x.ComponentId == SelectedComponent.ComponentId);
                    if (workOrderDetail != null)
                    {
                        workOrderDetail.IsDeleted = true;
                    }
                }

                Remove(SelectedComponent);
                if (Items != null && Items.Any())
                {
                    // After removal the first remaining item is selected, so the selection never
                    // points to a removed component.
                    SelectedComponent = Items.FirstOrDefault();
                }
                else
                {
                    SelectedComponent = null;
                }

                AddIsDirty();
                RaiseExternalChanges();
                RaiseCommandChanges();
                CheckDetailsTabValues();
            }
        }

        /// <summary>
        /// This method sends the flag to details tab if any component is mapped or not
        /// </summary>
        private void CheckDetailsTabValues()
        {
            CheckAnyComponentMapped();
            // When no live component is left, the details tab is told to clear its component view.
            if (!SharedObject.IsComponentsMapped)
            {
                Messenger.Default.Send(true, "HdmClearComponentTabViewToken");
            }

            Messenger.Default.Send(false, "HdmCheckIntervalTypes");
        }

        /// <summary>
        /// Checks if any component is mapped or not
        /// </summary>
        private void CheckAnyComponentMapped()
        {
            // Deleted items do not count as mapped, so a list that holds only deleted items
            // reports false.
            SharedObject.IsComponentsMapped = (Items != null && Items.Any(component => !component.IsDeleted));
        }

        /// <summary>
        /// Checks if all the components are calendar based or not
        /// </summary>        
        private void CheckIsAllComponentsCalendarBased(bool source)
        {
            if (SharedObject != null)
            {
                // True when every live component uses the calendar interval type, and also true
                // when none are live. It is false only when Items is null.
                SharedObject.IsAllComponentsCalendarBased = Items != null && !Items.Any(item => !item.IsDeleted && item.JobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calender));
            }
        }

        /// <summary>
        /// This method initialises the required members of this class
        /// </summary>
        private void OnInitialised()
        {
        }

        /// <summary>
        /// This method validates all the collection items of component tab
        /// </summary>
        public bool Validate()
        {
            bool isValid = true;
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                foreach (HDMWorkOrderViewModel item in Items.Where(item => !item.IsDeleted))
                {
                    // The item is validated before the && so that every item runs its checks and
                    // shows its own errors, even after an earlier one has failed.
                    isValid = item.Validate() && isValid;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Gets the counters' visibilites
        /// </summary>
        private void GetCountersVisibilities()
        {
            if (SharedObject == null || SharedObject.Entity == null || SharedObject.Entity.JobIntervalDetail == null)
            {
                return;
            }

            // Only non-calendar, non-deleted job intervals decide which counters apply. A counter
            // flag is set when any such interval carries that counter's PjiId.
            List<HotelDefectJobIntervalDetail> intervals = SharedObject.Entity.JobIntervalDetail.Where(x => (!x.IsCalenderBased && !x.IsIntervalDeleted)).ToList();
            if (intervals != null)
            {
                _isRunningHours = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours));
                _isRevolutions = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution));
                _isEvents = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events));
            }
        }

        /// <summary>
        /// Sets the job interval type
        /// </summary>
        public void SetJobIntervalType()
        {
            GetCountersVisibilities();
            if (Items != null && Items.Any())
            {
                foreach (HDMWorkOrderViewModel item in Items)
                {
                    // Every item, deleted ones too, is refreshed with the same three counter
                    // flags.
                    item.SetJobIntervalType(_isRunningHours, _isRevolutions, _isEvents);
                }
            }
        }

        /// <summary>
        /// Checks if any interval is mapped to component
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="intervalType"></param>
        /// <returns></returns>
        private bool ContainsInterval(HotelDefectJobIntervalDetail interval, CounterIntervalTypes intervalType)
        {
            // Intervals are matched by PjiId against the enum's key value; a blank PjiId never
            // matches.
            return (!string.IsNullOrWhiteSpace(interval.PjiId) && interval.PjiId.Equals(EnumsHelper.GetKeyValue(intervalType)));
        }

        /// <summary>
        /// Add new components to mapping list
        /// </summary>
        /// <param name="newComponents"></param>
        private void AddNewComponents(List<HDMComponentSearchResponseViewModel> newComponents)
        {
            if (newComponents != null && newComponents.Any())
            {
                foreach (HDMComponentSearchResponseViewModel component in newComponents)
                {
                    HDMWorkOrderViewModel newWorkOrder = TransformToWorkOrder(component);
                    // A new component starts with the job's own interval type from the details
                    // tab.
                    newWorkOrder.SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(intervalType => intervalType.AttributeId == SharedObject.JobIntervalTypeId);
                    // Each new component gets its own copy of the job's live intervals, so its
                    // interval values can differ from the job's without changing the job.
                    if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalDetail != null && SharedObject.Entity.JobIntervalDetail.Any(x => !x.IsIntervalDeleted))
                    {
                        newWorkOrder.Entity.Intervals = new List<HDMWorkOrderInterval>();
                        SharedObject.Entity.JobIntervalDetail.Where(x => !x.IsIntervalDeleted).ToList().ForEach(interval => newWorkOrder.Entity.Intervals.Add(TransformToTaskIntervalValue(interval)));
                    }

                    newWorkOrder.SetScheduleTaskIntervalValues();
                    newWorkOrder.UpdateViewMode();
                    Add(newWorkOrder);
                }

                // The tab is marked dirty and the other tabs are notified once per batch, not once
                // per added component.
                AddIsDirty();
                RaiseExternalChanges();
                SetJobIntervalType();
                CheckDetailsTabValues();
                // Selects the first unsaved component, which is usually one just added.
                SelectedComponent = Items.FirstOrDefault(items => string.IsNullOrWhiteSpace(items.WorkOrderId));
                CheckAnyComponentMapped();
                CheckIsAllComponentsCalendarBased(true);
            }
        }

        /// <summary>
        /// Transforms to work order interval from job interval detail
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        private HDMWorkOrderInterval TransformToTaskIntervalValue(HotelDefectJobIntervalDetail interval)
        {
            return new HDMWorkOrderInterval()
            {
                PjiId = interval.PjiId,
                IntervalToValue = interval.IntervalToValue,
                IntervalValue = interval.IntervalValue,
                EventDescription = interval.Description,
                IsDeleted = false,
                IsCalenderBased = interval.IsCalenderBased,
                IntervalType = GetIntervalType(interval)
            };
        }

        /// <summary>
        /// This method gets the interval type string to display in interval type column
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        private string GetIntervalType(HotelDefectJobIntervalDetail interval)
        {
            // The PjiId is checked against the three counter keys and then the year and month
            // keys; any other id gives a null label.
            if (interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))
            {
                return EnumsHelper.GetDescription(CounterIntervalTypes.RunningHours);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
            {
                return EnumsHelper.GetDescription(CounterIntervalTypes.Events);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))
            {
                return EnumsHelper.GetDescription(CounterIntervalTypes.Revolution);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Year))
            {
                return EnumsHelper.GetDescription(CalendarIntervalTypes.Year);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month))
            {
                return EnumsHelper.GetDescription(CalendarIntervalTypes.Month);
            }
            else
                return null;
        }

        /// <summary>
        /// Transforms to work order table from resource list
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        private HDMWorkOrderViewModel TransformToWorkOrder(HDMComponentSearchResponseViewModel component)
        {
            // A new work order takes its job, indication type and vessel from the details tab and
            // the selected vessel; the system area id becomes its PgrId.
            HDMWorkOrderViewModel newWorkOrder = new HDMWorkOrderViewModel(new HDMWorkOrder
            {
                ComponentId = component.ComponentId,
                ComponentName = component.ComponentName,
                JobId = SharedObject.HjbId,
                JobName = SharedObject.JobName,
                Maker = component.Maker,
                MlaIndicationTypeId = SharedObject.IndicationTypeId,
                VesId = _selectedVessel.Identifier,
                PgrId = component.SystemAreaId,
                IsRunningHoursCounter = component.IsRunningHoursCounter,
                IsRevolutionCounter = component.IsRevolutionsCounter,
                IsEventCounter = component.IsEventsCounter
            }, NavigationContext);
            // Lookup lists are shared by reference with every component, so all rows bind to the
            // same instances.
            newWorkOrder.IsInViewMode = _isInViewMode;
            newWorkOrder.CalendarBasedList = CalendarBasedList;
            newWorkOrder.CounterBasedList = CounterBasedList;
            newWorkOrder.JobIntervalTypeList = JobIntervalTypeList;
            newWorkOrder.DepartmentList = DepartmentList;
            newWorkOrder.IsApproverRequired = SharedObject.IsHODApprovalRequired;
            return newWorkOrder;
        }

        /// <summary>
        /// Updates the view mode
        /// </summary>
        public void UpdateViewMode()
        {
            if (Items != null && Items.Any())
            {
                // Pushes this tab's view mode down to every item and then re-evaluates the command
                // guards, which also read the view mode.
                Items.ToList().ForEach(item =>
                {
                    item.IsInViewMode = _isInViewMode;
                    item.UpdateViewMode();
                });
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Add the components to chart list
        /// </summary>
        public void AddComponentsToList()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.WorkOrderDetail != null && SharedObject.Entity.WorkOrderDetail.Any())
            {
                // Components loaded with the job get ExternalChanges wired so their own edits
                // reach the details tab. Components added through AddNewComponents are not given
                // this handler here.
                SharedObject.Entity.WorkOrderDetail.ForEach(component => this.Add(new HDMWorkOrderViewModel(component, NavigationContext)
                {
                    IsInViewMode = _isInViewMode,
                    CalendarBasedList = CalendarBasedList,
                    CounterBasedList = CounterBasedList,
                    DepartmentList = DepartmentList,
                    JobIntervalTypeList = JobIntervalTypeList,
                    ExternalChanges = RaiseExternalChanges
                }));
                // Intervals are set after all items are added, then the first item is selected.
                SetIntervalsAndViewMode();
                SelectedComponent = Items.FirstOrDefault();
            }

            // The mapped and calendar flags are refreshed even when the job has no components, so
            // the details tab never keeps stale values.
            CheckAnyComponentMapped();
            CheckIsAllComponentsCalendarBased(true);
        }

        /// <summary>
        /// Set the intervals and view mode
        /// </summary>
        private void SetIntervalsAndViewMode()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item =>
                {
                    item.SetIntervals();
                    item.UpdateViewMode();
                });
            }
        }

        /// <summary>
        /// This method gets the selected component from collection
        /// </summary>
        /// <returns></returns>
        private HDMWorkOrderViewModel GetSelectedComponent()
        {
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                return Items.FirstOrDefault(item => !item.IsDeleted);
            }

            return null;
        }

        /// <summary>
        /// This method raises the selected component changed
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// This method checks if component can be mapped or not
        /// </summary>
        /// <returns></returns>
        private bool CanMapComponent()
        {
            return (!_isInViewMode);
        }

        /// <summary>
        /// This method gets the list of components to map
        /// </summary>
        private void MapComponent()
        {
            SetMultipleCountersValues();
            MapComponentParameters navigateParameters = new MapComponentParameters()
            {
                ComponentIds = GetComponentIds(),
                ParentId = ID,
                SelectedVessel = _selectedVessel,
                IsCalendar = _isCalendar,
                IsEvents = _isEvents,
                IsRevolutions = _isRevolutions,
                IsRunningHours = _isRunningHours,
                IsStandingWO = CheckIsStandingWorkOrder()
            };
            VMService.ModuleNavigationService.HotelDefectManager.NavigateMapComponentDialog(NavigationContext, navigateParameters);
        }

        /// <summary>
        /// Checks if the work order is standing or not
        /// </summary>
        private bool CheckIsStandingWorkOrder()
        {
            // A job is standing only when its indication type equals the Standing key.
            return (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.IndicationTypeId) && SharedObject.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Standing));
        }

        /// <summary>
        /// Sets the multiple counters values
        /// </summary>
        private void SetMultipleCountersValues()
        {
            // For standing work orders all interval filters are cleared, so the map dialog is not
            // limited by interval type.
            if (CheckIsStandingWorkOrder())
            {
                _isRunningHours = false;
                _isRevolutions = false;
                _isEvents = false;
                _isCalendar = false;
            }
            else
            {
                if (SharedObject == null || SharedObject.Entity == null || SharedObject.Entity.JobIntervalDetail == null)
                {
                    return;
                }

                // Calendar intervals take precedence. When any live calendar interval exists, the
                // counter flags are not recomputed and keep their previous values.
                List<HotelDefectJobIntervalDetail> intervals = SharedObject.Entity.JobIntervalDetail.Where(x => (x.IsCalenderBased && !x.IsIntervalDeleted)).ToList();
                _isCalendar = (intervals != null && intervals.Any(x => x.IsCalenderBased));
                if (!_isCalendar)
                {
                    intervals = SharedObject.Entity.JobIntervalDetail.Where(x => (!x.IsCalenderBased && !x.IsIntervalDeleted)).ToList();
                    if (intervals != null)
                    {
                        // Here, unlike GetCountersVisibilities, a counter counts only when its
                        // interval value is set and greater than zero. For example, RunningHours
                        // with a value of 0 leaves _isRunningHours false.
                        _isRunningHours = intervals.Any(interval => (ContainsInterval(interval, CounterIntervalTypes.RunningHours) && interval.IntervalValue != null && interval.IntervalValue > 0));
                        _isRevolutions = intervals.Any(interval => (ContainsInterval(interval, CounterIntervalTypes.Revolution) && interval.IntervalValue != null && interval.IntervalValue > 0));
                        _isEvents = intervals.Any(interval => (ContainsInterval(interval, CounterIntervalTypes.Events) && interval.IntervalValue != null && interval.IntervalValue > 0));
                    }
                }
            }
        }

        /// <summary>
        /// This method gets the list of selected component resource ids
        /// </summary>
        /// <returns></returns>
        private List<string> GetComponentIds()
        {
            // Returns null rather than an empty list when no live component exists. The ids are
            // sent so the map dialog can see which components are already mapped.
            if (Items != null && Items.Any(item => !item.IsDeleted))
            {
                List<string> componentIds = new List<string>();
                Items.Where(item => !item.IsDeleted).ToList().ForEach(item => componentIds.Add(item.ComponentId));
                return componentIds;
            }

            return null;
        }

        /// <summary>
        /// Published item changed
        /// </summary>
        private void OnSelectedComponentChanged()
        {
            // Keeps the base collection's SelectedItem in step, since the copy, import and remove
            // logic reads SelectedItem, not SelectedComponent.
            this.SelectedItem = SelectedComponent;
            // Listeners are told before the command guards are re-evaluated.
            RaiseOnComponentChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the component changed event
        /// </summary>
        private void RaiseOnComponentChanged()
        {
            if (OnComponentChanged != null)
            {
                OnComponentChanged();
            }
        }

        /// <summary>
        /// Performs the required actions to revert the initialised properties, non-managed
        /// objects and published events of this instance
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters the same four message handlers with the same tokens the constructor
            // registered, so a disposed tab no longer reacts to component search results, clone
            // requests or the broadcast calendar and remove-all tokens.
            Messenger.Default.Unregister<List<HDMComponentSearchResponseViewModel>>(this, ID, AddNewComponents);
            Messenger.Default.Unregister<bool>(this, "HdmIsAllComponentsCalendarBasedToken", CheckIsAllComponentsCalendarBased);
            Messenger.Default.Unregister<bool>(this, "HdmRemoveAllComponentsToken", RemoveAllComponents);
            Messenger.Default.Unregister<string>(this, ID, CloneResourceDetails);
            /* used for clean up the reference loop */
            if (_sharedObject != null)
            {
                // The shared details tab is cleaned up and released here to break the reference
                // loop between the two view models.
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

            if (_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }

            _selectedVessel = null;
            // Delegates set by the parent are dropped so that they no longer hold the parent
            // alive.
            ExternalChanges = null;
            OnComponentChanged = null;
            _mapComponentCommand = null;
            _unmapComponentCommand = null;
            _importDataCommand = null;
            /* clean up base class instances */
            base.Cleanup();
        }
        #endregion
    }
}
