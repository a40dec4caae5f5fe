/*
 * Builds the side panel of the inventory landing-form screen: a vessel tree, a vessel lookup and a
 * "Filters" menu with status and type multi-selections plus two port toggles, all of which report
 * through one callback. Every change, from the tree, the lookup, a menu item or the shared
 * navigation parameter's own FilterChanged event, ends in RaiseFilterChange, which passes the
 * current parameter to ApplyFilterAction. The constructor prepares the vessel controls, the tree
 * is only loaded when its panel is first opened, and the Filters group stays null until GetFilters
 * has fetched the lookup rows and built the menus. Cleanup detaches every handler and releases
 * each menu, list and the parameter itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Icons;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    public class InventoryLandingFormSideViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Receives the current navigation parameter on every filter change; while it is null,
        /// changes are dropped, and Cleanup sets it back to null.
        /// </summary>
        public Action<LandingFormNavigationParameter> ApplyFilterAction;

        private List<MaintenanceAttributeLookup> _filterStatusList;
        private string _parentId;
        private List<MaintenanceAttributeLookup> _filterLandingTypeList;

        private CommonVesselLookupControlViewModel _vesselLookup;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }
        /// <summary>
        /// Vessel tree built in Initialise but loaded lazily, see OnIsVesselsOpenChanged.
        /// </summary>
        private VesselFilters _vessels;
        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        /// <summary>
        /// Shared filter state that the port toggles write into and whose StatusIds, TypeIds and
        /// selection flags seed the menus; it can be null, and every access here checks for that.
        /// </summary>
        private LandingFormNavigationParameter _landingPageParameter;

        public LandingFormNavigationParameter LandingPageFilter
        {
            get { return _landingPageParameter; }
        }

        private bool _isVesselsOpen;

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only on an actual change, so reopening an already open panel
                // does not re-run the lazy load.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        private MenuItemMultiSelection _statusList;
        private MenuItemGroup _filters;
        public MenuItemGroup Filters => _filters;

        private UserMenuItem _selectedVessel;
        private MenuItemMultiSelection _landingTypes;
        private MenuItemToggleButton _landingFormWithPort;
        private MenuItemToggleButton _landingFormWithoutPort;

        /// <summary>
        /// Holds whichever vessel was picked last, from either the tree or the lookup; the two
        /// pickers overwrite each other here.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        /// <summary>
        /// Runtime constructor; the parameter's FilterChanged is wired to RaiseFilterChange so
        /// edits made on the parameter elsewhere also reach ApplyFilterAction.
        /// </summary>
        public InventoryLandingFormSideViewModel(LandingFormNavigationParameter filter, INavigationContext context, string parentId)
            : base(context)
        {
            _landingPageParameter = filter;
            _parentId = parentId;
            if (_landingPageParameter != null)
            {
                _landingPageParameter.FilterChanged += RaiseFilterChange;
            }

            Initialise();
        }

        /// <summary>
        /// Designer-only constructor; outside design mode it leaves the vessel tree, lookup and
        /// filters unset.
        /// </summary>
        public InventoryLandingFormSideViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, includeVessels: true, UserMenuItemType.Fleet);
                _vessels.Initialise();
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = "GLAS001", VesselName = "Silver Whisper", AccountingCompanyId = "1492" }))
                };
            }
        }

        /// <summary>
        /// Always passes the field as it is now, so after Refresh the replacement parameter is the
        /// one handed on.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_landingPageParameter);
            }
        }

        /// <summary>
        /// Loads the vessel tree the first time the panel opens; completing that load raises
        /// Initialised, which leads to VesselTreeInitialisedAsync.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Creates the tree without loading it and subscribes its events before anything can raise
        /// them; the lookup gets VesselLookup_SelectedItemChanged as its selection callback.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            // Only these two node types are requested for the tree.
            var vesselFilters = new[]
                {UserMenuItemType.Fleet, UserMenuItemType.HankeSpectra};

            _vessels = new VesselFilters(null, true, vesselFilters)
                {IsVesselWithoutCoyRequired = 1}; //apply filter to exclude Vesseller without compnay owner.;
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }

        /// <summary>
        /// Only leaf vessel nodes count as a selection; picking a fleet or other grouping node in
        /// the tree changes nothing and raises no filter change.
        /// </summary>
        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null &&
                Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                SelectedVessel = Vessels.SelectedItem.Entity;
                // Clears the lookup so it does not show a different vessel from the tree; if the
                // lookup reports this back, its handler ignores it because it requires a non-null
                // selection.
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    VesselLookup.SelectedItem = null;
                }
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Event handlers are void, so the async work is started and its task discarded; the busy
        /// counter is still balanced inside.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            _ = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Runs once the tree has loaded: first swaps the office node synchronously, then awaits
        /// any extra nodes, with the busy indicator kept up throughout.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);

                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads the lookup's own SelectedItem rather than the argument and turns the chosen vessel
        /// into a Vessel-type menu item so it has the same shape as a tree selection.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A selection wrapper without an entity clears SelectedVessel, but the filter
                // change is still raised; the tree selection is left as it was.
                SelectedVessel = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel

                };
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Swaps in a new parameter and pushes it out at once; the FilterChanged subscription made
        /// in the constructor is not touched here.
        /// </summary>
        public void Refresh(LandingFormNavigationParameter filter)
        {
            AddIsBusy();

            _landingPageParameter = filter;
            RaiseFilterChange();

            RemoveIsBusy();
        }

        /// <summary>
        /// Fetches the status and type lookup rows in one call and then rebuilds both
        /// multi-selections and the Filters group, which stays null until this has run.
        /// </summary>
        public async Task GetFilters()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            List<MaintenanceAttributeLookup> lookupData = null;
            var lookupCode = new List<MaintenanceAttributeLookupCode>
            {
                MaintenanceAttributeLookupCode.AuditViewLandingFormStatus,
                MaintenanceAttributeLookupCode.AuditViewLandingFormType
            };
            // A cancelled request is swallowed, leaving lookupData null; the menus are still
            // built, holding only their "All" entries (or items from lists kept by an earlier
            // call).
            try
            {
                lookupData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Each list is replaced only when rows with its code arrived, so a reply with no
            // status rows keeps the previous status list.
            if (lookupData != null)
            {
                if(lookupData.Any(x=>x.LookupCode == MaintenanceAttributeLookupCode.AuditViewLandingFormStatus.GetKeyValue()))
                    _filterStatusList = new List<MaintenanceAttributeLookup>(lookupData
                    .Where(x => x.LookupCode == MaintenanceAttributeLookupCode.AuditViewLandingFormStatus.GetKeyValue()));

                if (lookupData.Any(x => x.LookupCode == MaintenanceAttributeLookupCode.AuditViewLandingFormType.GetKeyValue()))
                {
                    _filterLandingTypeList = new List<MaintenanceAttributeLookup>(lookupData
                .Where(x => x.LookupCode == MaintenanceAttributeLookupCode.AuditViewLandingFormType.GetKeyValue()));

                    // The other-department inspection type is dropped from the type list, so it
                    // never appears as a type choice or inside the type "All" entry.
                    MaintenanceAttributeLookup odsLandingType = _filterLandingTypeList.FirstOrDefault(x => x.AttributeId == LandingType.OtherDepartmentInspection.GetKeyValue());

                    if (odsLandingType != null)
                    {
                        _filterLandingTypeList.Remove(odsLandingType);
                    }
                }
            }

            // The two setups must come first: CreateFlters adds _statusList and _landingTypes to
            // the group, and would otherwise add null or stale menus.
            SetupStatusFilter();
            SetupLandingTypeFilter();
            CreateFlters();
        }

        /// <summary>
        /// Replaces the whole Filters group on each call and raises PropertyChanged so the view
        /// rebinds to the new instance.
        /// </summary>
        private void CreateFlters()
        {
            _filters = new MenuItemGroup("Filters");
            // Toggling writes the flag into the parameter, when there is one, and raises the
            // filter change; the initial state is read back from the parameter and defaults to
            // unchecked.
            _landingFormWithPort = new MenuItemToggleButton("Port Assigned", Constant.PortGeometry, (item, isChecked) =>
            {
                if (_landingPageParameter != null)
                    _landingPageParameter.GetLandingFormsWithPort = isChecked;
                RaiseFilterChange();
            })
            { IsChecked = _landingPageParameter != null ? _landingPageParameter.GetLandingFormsWithPort : false };

            // Same pattern as the port-assigned toggle, for the GetLandingFormsWithoutPort flag.
            _landingFormWithoutPort = new MenuItemToggleButton("Port Un-assigned", Constant.PortGeometry, (item, isChecked) =>
            {
                if (_landingPageParameter != null)
                    _landingPageParameter.GetLandingFormsWithoutPort = isChecked;
                RaiseFilterChange();
            })
            { IsChecked = _landingPageParameter != null ? _landingPageParameter.GetLandingFormsWithoutPort : false };

            _filters.Items.Add(_statusList);
            _filters.Items.Add(_landingTypes);
            _filters.Items.Add(_landingFormWithPort);
            _filters.Items.Add(_landingFormWithoutPort);
            RaisePropertyChanged(() => Filters);
        }

        /// <summary>
        /// The "All" entry is created as a constructor argument, so it exists and is checked before
        /// _statusList is assigned and before any status item is added.
        /// </summary>
        private void SetupStatusFilter()
        {
            _statusList = new MenuItemMultiSelection("Status", item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus()) { DisplaySize = DisplaySize.Small, Icon = Constant.FilterGeometry };

            if (_filterStatusList != null)
            {
                _filterStatusList.ForEach(value =>
                {
                    // Label is "description (name)"; each item carries its lookup row as Entity so
                    // its AttributeId can be matched against StatusIds.
                    _statusList.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeDescription + " (" + value.AttributeName + ")", null, (item, b) =>
                        {
                            if (_statusList != null)
                            {
                                // Checking an item re-checks the first multi-select entry once no
                                // item in the list is left unchecked; unchecking an item hands off
                                // to UnSelectMulti.
                                if (b)
                                {
                                    if (!_statusList.Items.Any(x => x.IsChecked == false))
                                    {
                                        MenuItem status = _statusList.MultiSelectItems.FirstOrDefault();
                                        if (status != null)
                                        { status.Check(); }
                                    }
                                }
                                else
                                {
                                    _statusList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = value, IsChecked = _landingPageParameter != null && _landingPageParameter.IsAllStatusSelected.HasValue ? _landingPageParameter.IsAllStatusSelected.Value : true });
                });
                // A non-empty StatusIds overrides that start: an item ends checked only if its
                // AttributeId is listed, e.g. StatusIds {A} over items A and B leaves A checked
                // and B unchecked. A null or empty StatusIds keeps the start.
                if (_landingPageParameter != null && _landingPageParameter.StatusIds != null)
                    if (_landingPageParameter.StatusIds.Any())
                    {
                        _statusList.Items.ToList().ForEach(x =>
                        {
                            x.IsChecked = false;
                            var value = x as MenuItemCheckbox<MaintenanceAttributeLookup>;
                            x.IsChecked = (_landingPageParameter.StatusIds.Contains(value.Entity.AttributeId));
                        });
                    }
            }
        }

        /// <summary>
        /// Captures the status rows known at this moment as the "All" entry's list, or an empty
        /// list when none were loaded.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            var metaData = CreateMultiCheckBoxItemStatusFilter("All", _filterStatusList != null ? _filterStatusList.ToArray() : new MaintenanceAttributeLookup[0]);
            metaData.Check();
            return metaData;
        }

        /// <summary>
        /// Builds an "All"-style entry whose Entity is the set of rows it stands for; its callback
        /// drives the individual items in the status list.
        /// </summary>
        private MenuItemCheckbox CreateMultiCheckBoxItemStatusFilter(string name, params MaintenanceAttributeLookup[] statuses)
        {
            var allMenuItem = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                // The "All" item is checked while it is built, before it belongs to the list.
                if (_statusList == null || !_statusList.MultiSelectItems.Contains(menuItem)) return;
                var menuItems = _statusList.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                // Every other multi-select entry except this one is collected so checking this
                // entry clears them.
                var multiSelectMenuItems = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var value = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;
                // Checking checks each item whose row is in this entry's list and unchecks the
                // rest, e.g. a list {Open, Closed} over items Open, Closed and Void checks the
                // first two and unchecks Void; unchecking clears every item.
                if (isChecked)
                {
                    foreach (var multiSelectMenuItem in multiSelectMenuItems)
                    {
                        multiSelectMenuItem.UnCheck();
                    }

                    foreach (var m in menuItems)
                    {
                        // Contains compares the rows in the captured list with each item's Entity,
                        // so an item matches only when the two compare equal.
                        if (value.Contains(m.Entity))
                        {
                            m.Check();
                        }
                        else
                        {
                            m.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var m in menuItems)
                    {
                        m.UnCheck();
                    }
                }
            })
            { Entity = statuses.ToList() };

            return allMenuItem;
        }

        /// <summary>
        /// Mirrors SetupStatusFilter for landing types; the "All" entry again exists before
        /// _landingTypes is assigned.
        /// </summary>
        private void SetupLandingTypeFilter()
        {
            _landingTypes = new MenuItemMultiSelection("Type", item =>
            {
                RaiseFilterChange();
            }, CreateAllLandingType()) { DisplaySize = DisplaySize.Small, Icon = Constant.FilterGeometry };

            if (_filterLandingTypeList != null)
            {
                _filterLandingTypeList.ForEach(value =>
                {
                    // Type items are labelled by AttributeName alone, unlike status items.
                    _landingTypes.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                    {
                        if (_landingTypes != null)
                        {
                            // Same rule as status items: the first multi-select entry is
                            // re-checked once no item is left unchecked, and unchecking hands off
                            // to UnSelectMulti.
                            if (b)
                            {
                                if (!_landingTypes.Items.Any(x => x.IsChecked == false))
                                {
                                    MenuItem status = _landingTypes.MultiSelectItems.FirstOrDefault();
                                    if (status != null)
                                    { status.Check(); }
                                }
                            }
                            else
                            {
                                _landingTypes.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = value, IsChecked = _landingPageParameter != null && _landingPageParameter.IsAllTypeSelected.HasValue ? _landingPageParameter.IsAllTypeSelected.Value : true });
                });

                // A non-empty TypeIds leaves checked only the items whose AttributeId it lists; a
                // null or empty TypeIds keeps the start.
                if (_landingPageParameter != null && _landingPageParameter.TypeIds != null)
                    if (_landingPageParameter.TypeIds.Any())
                    {
                        _landingTypes.Items.ToList().ForEach(x =>
                        {
                            x.IsChecked = false;
                            var value = x as MenuItemCheckbox<MaintenanceAttributeLookup>;
                            x.IsChecked = (_landingPageParameter.TypeIds.Contains(value.Entity.AttributeId));
                        });
                    }
            }
        }

        /// <summary>
        /// The captured list already lacks the other-department inspection type, because GetFilters
        /// removed it before this runs.
        /// </summary>
        private MenuItemCheckbox CreateAllLandingType()
        {
            var metaData = CreateMultiCheckBoxItemLandingTypeFilter("All", _filterLandingTypeList != null ? _filterLandingTypeList.ToArray() : new MaintenanceAttributeLookup[0]);
            metaData.Check();
            return metaData;
        }

        /// <summary>
        /// Same behaviour as the status "All" entry, applied to _landingTypes: checking selects
        /// exactly the listed types, unchecking clears every type item.
        /// </summary>
        private MenuItemCheckbox CreateMultiCheckBoxItemLandingTypeFilter(string name, params MaintenanceAttributeLookup[] landingTypes)
        {
            var allMenuItem = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                // The "All" item is checked while it is built, before it belongs to the list.
                if (_landingTypes == null || !_landingTypes.MultiSelectItems.Contains(menuItem)) return;
                var menuItems = _landingTypes.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                // The other multi-select entries, without this one, are unchecked when it is
                // checked.
                var multiSelectMenuItems = _landingTypes.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var value = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;
                if (isChecked)
                {
                    foreach (var multiSelectMenuItem in multiSelectMenuItems)
                    {
                        multiSelectMenuItem.UnCheck();
                    }

                    foreach (var m in menuItems)
                    {
                        // Types outside the captured list are unchecked rather than left as they
                        // were.
                        if (value.Contains(m.Entity))
                        {
                            m.Check();
                        }
                        else
                        {
                            m.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var m in menuItems)
                    {
                        m.UnCheck();
                    }
                }
            })
            { Entity = landingTypes.ToList() };

            return allMenuItem;
        }
        /// <summary>
        /// Detaches the parameter and vessel-tree handlers before releasing them, so late events
        /// cannot call back into a torn-down instance; base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_landingPageParameter != null)
            {
                _landingPageParameter.FilterChanged -= RaiseFilterChange;
                // The parameter is cleaned up here as well, so whoever passed it in should not
                // rely on it afterwards.
                _landingPageParameter.Cleanup();
                _landingPageParameter = null;
            }
            if (_vessels != null)
            {
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            // Menus are released one by one as well as through the Filters group that holds them.
            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }

            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }

            if (_landingTypes != null)
            {
                _landingTypes.Cleanup();
                _landingTypes = null;
            }

            if (_landingFormWithPort != null)
            {
                _landingFormWithPort.Cleanup();
                _landingFormWithPort = null;
            }

            if (_landingFormWithoutPort != null)
            {
                _landingFormWithoutPort.Cleanup();
                _landingFormWithoutPort = null;
            }

            // The lookup lists are emptied and dropped; a later GetFilters call would fetch and
            // build them again.
            if (_filterStatusList != null)
            {
                _filterStatusList.Clear();
                _filterStatusList = null;
            }
            if (_filterLandingTypeList != null)
            {
                _filterLandingTypeList.Clear();
                _filterLandingTypeList = null;
            }
            base.Cleanup();
        }
    }
}
