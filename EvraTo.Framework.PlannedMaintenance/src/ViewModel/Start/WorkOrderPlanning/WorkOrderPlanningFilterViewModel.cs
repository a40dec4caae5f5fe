/*
 * Builds the filter menus and the add-work-order actions for a work order planning screen tied to
 * one vessel. The constructor stores the shared start parameter, takes the vessel id from its menu
 * item, and subscribes to the parameter's change event and to component-selection responses sent
 * on the messenger with this view model's ID as the token. Initialise must run before
 * DepartmentFilter is usable. It loads job types, then builds priority and type multi-selection
 * menus and groups them. Any checkbox change ends in RaiseFilterChange, which hands the filter to
 * ApplyFilterAction. Cleanup unregisters the messenger handler and releases every menu, list and
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning
{
    /// <summary>
    /// Filter view model whose menus are rebuilt on each Initialise and which reports changes only
    /// through the ApplyFilterAction callback.
    /// </summary>
    public class WorkOrderPlanningFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Called with the current filter object on every filter change; when null, changes are
        /// silently ignored, and Cleanup sets it to null.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        /// <summary>
        /// Job types loaded by GetFilters; stays null when the service returns null or nothing, or
        /// the call is cancelled, leaving the type menu with only its "All" entry.
        /// </summary>
        private List<Lookup> _filterTypeList;
        private List<Lookup> _filterDepartmentList;
        private string _parentId;
        /// <summary>
        /// Set only in the constructor, from a vessel menu item; when null or blank, both add
        /// commands are disabled and their navigation methods do nothing.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        private PlannedMaintenanceStartParameter _filter;

        /// <summary>
        /// Exposes the parameter passed to the constructor; it is null after Cleanup.
        /// </summary>
        public PlannedMaintenanceStartParameter Filter
        {
            get
            {
                return _filter;
            }
        }
        private MenuItem _actions;
        private MenuItemGroup _departmentFilter;

        public MenuItem Actions
        {
            // Built lazily on first read, so the commands it references are created at that point
            // too.
            get { return _actions ?? (_actions = GetActions()); }
        }

        /// <summary>
        /// Null until GetFilters has run; it then holds the priority menu followed by the type
        /// menu.
        /// </summary>
        public MenuItemGroup DepartmentFilter
        {
            get
            {
                return _departmentFilter;
            }
        }
        private MenuItemMultiSelection _priorityList;
        private MenuItemMultiSelection _typeList;
        private RelayCommand _unPlannedWorkOrder;

        /// <summary>
        /// Command behind the "Ships Work Order" menu entry; its CanExecute checks both a module
        /// permission and the vessel id.
        /// </summary>
        public RelayCommand UnplannedWorkOrder
        {
            get
            {
                return _unPlannedWorkOrder ??
                      (_unPlannedWorkOrder = new RelayCommand(NavigateUnplannedWorkOrder, CanNavigateUnplannedWorkOrder));
            }
        }

        private RelayCommand _defectWorkOrderCommand;

        public RelayCommand DefectWorkOrderCommand
        {
            get
            {
                return _defectWorkOrderCommand ??
                      (_defectWorkOrderCommand = new RelayCommand(NavigateDefectWorkOrder, CanNavigateDefectWorkOrder));
            }
        }
        /// <summary>
        /// A null filter is allowed: the vessel id then stays unset and no change event is
        /// subscribed.
        /// </summary>
        public WorkOrderPlanningFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context, string parentId) : base(context)
        {
            // The ID token limits delivery to responses addressed to this instance, which is the
            // same ID that NavigateUnplannedWorkOrder() passes to component selection.
            Messenger.Default.Register<SearchJobMapComponentResponseViewModel>(this, ID, NavigateUnplannedWorkOrder);
            _filter = filter;
            if (_filter != null)
            {
                // The vessel id is taken only when the menu item is of vessel type and its
                // identifier is not blank.
                if (_filter.MenuItem != null && _filter.MenuItem.UserMenuItemType ==
                                                    UserMenuItemType.Vessel)
                {
                    if (!String.IsNullOrWhiteSpace(_filter.MenuItem.Identifier))
                        _vesselId = _filter.MenuItem.Identifier;
                }
            }
            _parentId = parentId;
            // External changes to the parameter are forwarded through the same RaiseFilterChange
            // path as checkbox changes.
            if (_filter != null)
                _filter.RaiseFilterChanged += RaiseFilterChange;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and does not register or
        /// load anything.
        /// </summary>
        public WorkOrderPlanningFilterViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Second step of the ships work order flow, running when the component picker replies. It
        /// opens the unplanned work order screen in add mode (AddSWO true, ViewSWO false, no work
        /// order id) for the chosen component and its system area.
        /// </summary>
        private void NavigateUnplannedWorkOrder(SearchJobMapComponentResponseViewModel selectedComponent)
        {
            var navigationParam = new Dictionary<string, object>
            {
                {NavigationParameterKey.VesselId.ToString(), _vesselId},
                {NavigationParameterKey.ComponentId.ToString(), selectedComponent.ComponentId},
                {NavigationParameterKey.CategoryId.ToString(),selectedComponent.SystemAreaId},
                {NavigationParameterKey.AddSWO.ToString(), true},
                {NavigationParameterKey.ViewSWO.ToString(), false},
                {NavigationParameterKey.WorkOrderId.ToString(), null},
                {NavigationParameterKey.VesselName.ToString(), _vesselName},
                {NavigationParameterKey.ComponentListKey.ToString(), null},
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParam);
        }

        /// <summary>
        /// Shows the busy indicator while the filters load; the finally block removes it even if
        /// loading throws.
        /// </summary>
        public async Task Initialise()
        {
            AddIsBusy();
            try
            {
                await GetFilters();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetFilters()
        {
            // The token is read once, so both service calls are cancelled together.
            var token = GetCurrentCancellationToken();
            List<Lookup> typeList = new List<Lookup>();
            DepartmentFilter deptFilter = new DepartmentFilter()
            {
                IsUsedInMarine = true
            };
            try
            {

                // Both calls share one try block. Cancellation is swallowed, and a cancel during
                // the first call skips the department load. The menus below are still rebuilt from
                // whatever data was obtained.
                typeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);

                _filterDepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            // The list is copied so later clearing in Cleanup does not touch the service's
            // returned list.
            if (typeList != null && typeList.Any())
            {
                _filterTypeList = new List<Lookup>(typeList);
            }
            SetupPriorityFilter();
            SetupTypeFilter();

            // The previous group is cleaned up before replacement, so calling Initialise again
            // does not leave the old menus alive.
            if (_departmentFilter != null)
            {
                _departmentFilter.Cleanup();
                _departmentFilter = null;
            }
            _departmentFilter = new MenuItemGroup(Resource.Properties.Resources.Constant_S_SortBy);
            _departmentFilter.Items.Add(_priorityList);
            _departmentFilter.Items.Add(_typeList);
            // The property has no setter, so the binding is refreshed by hand.
            RaisePropertyChanged(() => DepartmentFilter);
        }
        /// <summary>
        /// Builds a single "Add" drop-down with two entries, one bound to each navigation command.
        /// </summary>
        private MenuItem GetActions()
        {
            var result = new MenuItem();

            var udc = new MenuItemDropDownButton("Add", "PlusGeometry",
                new MenuItem("Ships Work Order",
                    "Ships Work Order",
                    "MaintenanceGeometry", UnplannedWorkOrder),
                new MenuItem("Defect Work Order",
                    "Defect Work Order",
                    "MaintenanceGeometry", DefectWorkOrderCommand))
            {
                DisplaySize = DisplaySize.MenuItemTakeMajority
            };
            result.Items.Add(udc);
            
            return result;
        }
        /// <summary>
        /// The security key lookup uses a fixed module name and key; the command is enabled only
        /// when that permission is granted and a vessel id is known.
        /// </summary>
        private bool CanNavigateUnplannedWorkOrder()
        {
            var ability = VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                     "5B3E2A28-1BDB-4A46-A8B0-5486AA8022B7");
            return ability.Permission && !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// First step of the ships work order flow: it opens component selection with this
        /// instance's ID, so the reply comes back to the messenger handler registered in the
        /// constructor.
        /// </summary>
        private void NavigateUnplannedWorkOrder()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectComponent(NavigationContext, _vesselId, VesselName, ID, VesselModules.Unknown.GetKeyValue(), false, null);
        }
        /// <summary>
        /// Unlike the ships work order command, this one needs only a vessel id, with no permission
        /// check.
        /// </summary>
        private bool CanNavigateDefectWorkOrder()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Passes _parentId rather than ID as the reply target and true for the final flag where
        /// the ships work order flow passes false, so its selection reply is not handled here.
        /// </summary>
        private void NavigateDefectWorkOrder()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectComponent(NavigationContext, _vesselId, VesselName, _parentId, VesselModules.Unknown.GetKeyValue(), true, null);
        }


        /// <summary>
        /// Rebuilds the priority menu: one checkbox per WorkBasketPriority value, all initially
        /// checked, plus an "All" multi-select entry covering every value. Each selection change
        /// raises the filter change.
        /// </summary>
        private void SetupPriorityFilter()
        {
            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item => { RaiseFilterChange(); },
                CreateAllPriority())
            {
                DisplaySize = DisplaySize.MenuItemTakeMajority,
                Icon = "FilterGeometry"
            };

            foreach (var p in Enum.GetValues(typeof(WorkBasketPriority)).OfType<WorkBasketPriority>())
                _priorityList.Items.Add(new MenuItemCheckbox<WorkBasketPriority>(EnumValueConverter.GetEnumMetadata(p).Name + " (" + p.GetKeyValue() + ")", null,
                    (item, b) =>
                    {
                        // Keeps "All" consistent with the individual boxes. With three priorities
                        // all checked, unchecking one calls UnSelectMulti to clear "All"; checking
                        // it again makes every item checked, so the first multi-select item is
                        // checked.
                        if (_priorityList != null)
                        {
                            if (b)
                            {
                                if (!_priorityList.Items.Any(x => !x.IsChecked))
                                {
                                    var allCheckbox = _priorityList.MultiSelectItems.FirstOrDefault();
                                    allCheckbox?.Check();
                                }
                            }
                            else
                            {
                                _priorityList.UnSelectMulti();
                            }
                        }
                    }) { Entity = p, IsChecked = true });
        }
        /// <summary>
        /// The "All" entry carries every priority value and starts checked.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var cb = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All,
                Enum.GetValues(typeof(WorkBasketPriority)).Cast<WorkBasketPriority>().ToArray());
            cb.Check();
            return cb;
        }
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name,
           params WorkBasketPriority[] priorities)
        {
            // Multi-select handler. Checking unchecks the other multi-select entries, then checks
            // exactly the items whose priority is in this entry's list and unchecks the rest.
            // Unchecking clears every item, so unticking "All" leaves no priority selected.
            return new MenuItemCheckbox<List<WorkBasketPriority>>(name, null,
                // ReSharper disable once AssignNullToNotNullAttribute
                (menuItem, isChecked) =>
                {
                    var items = _priorityList.Items.OfType<MenuItemCheckbox<WorkBasketPriority>>().ToList();
                    var notMe = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    if (isChecked)
                    {
                        //get others checkboxes uncheck
                        foreach (var item in notMe)
                            item.UnCheck();
                        //else check the checkbox(es)
                        var entity = (menuItem as MenuItemCheckbox<List<WorkBasketPriority>>).Entity;
                        foreach (var item in items)
                        {
                            if (entity.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in items)
                            item.UnCheck();
                    }


                }) { Entity = priorities.ToList() };
        }

        /// <summary>
        /// Same structure as the priority menu, but its items come from the loaded job types and
        /// can be preselected from the filter's JobTypeIds.
        /// </summary>
        private void SetupTypeFilter()
        {
            if (_typeList != null)
            {
                _typeList.Cleanup();
                _typeList = null;
            }
            _typeList = new MenuItemMultiSelection(Constant.TypeFilterName, item => { RaiseFilterChange(); },
                CreateAllType())
            {
                DisplaySize = DisplaySize.MenuItemTakeMajority,
                Icon = "FilterGeometry"
            };
            // With no loaded job types the menu holds only its "All" entry.
            if (_filterTypeList != null)
            {
                foreach (var s in _filterTypeList)
                    _typeList.Items.Add(new MenuItemCheckbox<Lookup>(s.LongDescription + " (" + s.Description + ")", null,
                        (item, b) =>
                        {
                            if (_typeList != null)
                            {
                                if (b)
                                {
                                    if (!_typeList.Items.Any(x => !x.IsChecked))
                                    {
                                        var allCheckbox = _typeList.MultiSelectItems.FirstOrDefault();
                                        allCheckbox?.Check();
                                    }
                                }
                                else
                                {
                                    _typeList.UnSelectMulti();
                                }
                            }

                        }) { Entity = s, IsChecked = true });


                // Preselection overrides the default all-checked state: with JobTypeIds {A, C} and
                // loaded types A, B and C, only A and C stay checked.
                if (_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any())
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var entity = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.JobTypeIds.Contains(entity.Entity.Identifier);
                    });
                }
            }
        }

        /// <summary>
        /// "All" carries every loaded job type and starts checked only when the filter has no
        /// JobTypeIds, so it does not contradict the preselection made in SetupTypeFilter.
        /// </summary>
        private MenuItemCheckbox CreateAllType()
        {
            var cb = CreateTypeMultiCheckBoxItemTypeFilter(Constant.All,
                (_filterTypeList ?? new List<Lookup>()).ToArray());
            if (!(_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any()))
                cb.Check();
            return cb;
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemTypeFilter(string name,
           params Lookup[] types)
        {
            return new MenuItemCheckbox<List<Lookup>>(name, null,
                // ReSharper disable once AssignNullToNotNullAttribute
                (menuItem, isChecked) =>
                {
                    // Membership is tested with Contains on Lookup entries; the "All" list and the
                    // item entities both come from the same _filterTypeList objects.
                    var items = _typeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                    var notMe = _typeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    if (isChecked)
                    {
                        //get others checkboxes uncheck
                        foreach (var item in notMe)
                            item.UnCheck();
                        //else check the checkbox(es)
                        var entity = (menuItem as MenuItemCheckbox<List<Lookup>>).Entity;
                        foreach (var item in items)
                        {
                            if (entity.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in items)
                            item.UnCheck();
                    }
                }) { Entity = types.ToList() };
        }

        /// <summary>
        /// Passes the same filter object each time; the checkbox states are not copied into it
        /// here.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
                ApplyFilterAction(_filter);
        }
        /// <summary>
        /// Unregisters the messenger handler first so no late component reply navigates during
        /// teardown, then releases the menus, lists and commands, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SearchJobMapComponentResponseViewModel>(this, ID, NavigateUnplannedWorkOrder);
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (ApplyFilterAction != null)
                ApplyFilterAction = null;

            if (_filterTypeList != null)
            {
                _filterTypeList.Clear();
                _filterTypeList = null;
            }
            if (_filterDepartmentList != null)
            {
                _filterDepartmentList.Clear();
                _filterDepartmentList = null;
            }
            // Cleaning the filter also ends this instance's use of the parameter; Filter returns
            // null from here on.
            if (_filter != null)
            {
                _filter.Cleanup();
                _filter = null;
            }
            if (_departmentFilter != null)
            {
                _departmentFilter.Cleanup();
                _departmentFilter = null;
            }
            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }
            if (_typeList != null)
            {
                _typeList.Cleanup();
                _typeList = null;
            }
            if (_unPlannedWorkOrder != null)
                _unPlannedWorkOrder = null;
            if (_defectWorkOrderCommand != null)
                _defectWorkOrderCommand = null;
            base.Cleanup();
        }
    }
}
