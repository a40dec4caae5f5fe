/*
 * Drives the PC inventory side panel, where a vessel is picked and the inventory list is narrowed
 * by inventory status and device type. The constructor runs Initialise, which builds the vessel
 * tree, the vessel lookup and the status filter group. It then starts a background load of device
 * types that fills Filters. Picking a vessel in the tree or in the lookup clears the other's
 * selection, rebuilds the status filter and resets every device to checked. Each filter change
 * ends in RaiseFilterChange, which calls ApplyFilterAction so the owner can reload its list.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;

using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Maintainer;

using EvraTo.Framework.PCInventory.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.PCInventory.ViewModel.Start
{
    public class PcInventorySideListFilter : BaseFilterViewModel
    {
        #region "Public Vairable"
        /// <summary>
        /// Invoked by RaiseFilterChange when set. Nothing in the constructors assigns it, so the
        /// calls made during construction have no effect.
        /// </summary>
        public Action ApplyFilterAction;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// Set by the constructor or by a vessel selection. CreateFilters is only run while this
        /// holds a non-empty value.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Supplies the starting search text and the default checked state of device checkboxes. It
        /// is cleaned up in Cleanup.
        /// </summary>
        private PcInventoryStartParameter _startParameter;
        /// <summary>
        /// Rebuilt from the InventoryStatus enum on each CreateFilters call, so it always holds one
        /// entry per enum value.
        /// </summary>
        private List<Lookup> _inventoryStatus;
        private MenuItemMultiSelection _inventoryStatusList;
        /// <summary>
        /// Holds the device attributes from the last non-empty service response. An empty or
        /// cancelled load leaves it unchanged, null at first, so the device filter can end up with
        /// no checkboxes.
        /// </summary>
        private List<VesselAttributeDetail> _deviceTypeFilterList;
        private MenuItemMultiSelection _deviceList;
        /// <summary>
        /// Created in Initialise before CreateFilters runs, because CreateFilters adds the status
        /// list to its Items.
        /// </summary>
        private MenuItemGroup _filter;
        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private UserMenuItem _selectedMenuItem;
        private bool _isQuickSearch;
        private bool _isVesselsOpen;
        private bool _isClearVisible;
        /// <summary>
        /// Assigned in InitialiseFilters before its first await, so it is non-null once the
        /// three-argument constructor returns. It stays null after the context-only constructor.
        /// </summary>
        private SpecialisedObservableCollection<object> _filters;

        private RelayCommand _closeCommand;
        #endregion

        #region "Public Properties"
        public MenuItemGroup Filter { get { return _filter; } }

        public VesselFilters Vessels { get { return _vessels; } set { Set(() => Vessels, ref _vessels, value); } }

        public CommonVesselLookupControlViewModel VesselLookup { get { return _vesselLookup; } set { Set(() => VesselLookup, ref _vesselLookup, value); } }

        public UserMenuItem SelectedMenuItem { get { return _selectedMenuItem; } set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); } }

        public bool IsQuickSearch { get { return _isQuickSearch; } set { Set(() => IsQuickSearch, ref _isQuickSearch, value); } }

        /// <summary>
        /// Set returns true only when the value changes, so the lazy vessel tree initialisation
        /// runs on a real change only.
        /// </summary>
        public bool IsVesselsOpen { get { return _isVesselsOpen; } set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged(); } }

        public bool IsClearVisible { get { return _isClearVisible; } set { Set(() => IsClearVisible, ref _isClearVisible, value); } }

        public SpecialisedObservableCollection<object> Filters { get { return _filters; } }
        #endregion

        #region "Public Command"
        /// <summary>
        /// Created once on first access and cached. It only closes the vessel panel.
        /// </summary>
        public RelayCommand CloseCommand {  get { return _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVesselsOpen = false)); } }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Both branches call Initialise. The first branch stores the start parameter and vessel id
        /// beforehand, so Initialise picks up the start search text and builds the status filter
        /// for that vessel. The else branch writes _isVesselsOpen directly, which skips
        /// OnIsVesselsOpenChanged; Initialise has already initialised the tree by then.
        /// </summary>
        public PcInventorySideListFilter(INavigationContext context, string vesselId, PcInventoryStartParameter startParameter) : base(context)
        {
            if (startParameter != null && startParameter.SelectedVessel != null && !string.IsNullOrEmpty(vesselId))
            {
                _isQuickSearch = false;
                _isClearVisible = false;
                _startParameter = startParameter;
                _vesselId = vesselId;
                Initialise();
            }
            else
            {
                Initialise();
                _isVesselsOpen = true;
            }

            // Not awaited, so the constructor returns before the device types arrive. Filters is
            // populated later on the captured context.
            Task task = InitialiseFilters();
        }

        /// <summary>
        /// Builds nothing. Vessels and Filter stay null until Initialise is called, and Filters is
        /// never created by this path.
        /// </summary>
        public PcInventorySideListFilter(INavigationContext context) : base(context)
        {
        }

        public PcInventorySideListFilter() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Only in the designer does this build a vessel tree, so the panel has something to
            // preview.
            if (IsInDesignMode) {
                _vessels = new VesselFilters(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), true, UserMenuItemType.PCInventoryVesselFilterItem);
                _vessels.Initialise();
            }
        }
        #endregion

        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
                ApplyFilterAction();
        }

        /// <summary>
        /// Only flags quick-search mode and shows the clear button. The text itself stays in the
        /// base SearchText.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            IsQuickSearch = true;
            IsClearVisible = true;
        }

        protected override void OnClearSearch()
        {
            ClearSearch();
        }

        private void ClearSearch()
        {
            IsQuickSearch = false;
            IsClearVisible = false;
            SearchText = "";
        }

        /// <summary>
        /// Initialises the vessel tree the first time the panel opens, if it is not initialised
        /// yet. A null tree is skipped.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null)
            {
                if (!_vessels.IsInitialised)
                {
                    _vessels.Initialise();
                }
            }
        }

        /// <summary>
        /// A tree selection clears the lookup selection so only one source looks selected. It takes
        /// the vessel id from the selected menu item and rebuilds the status filter when that id is
        /// non-empty. It then resets all devices to checked and notifies the owner.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                VesselLookup.SelectedItem = null;
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                _vesselId = SelectedMenuItem.Identifier;
                if (!string.IsNullOrEmpty(_vesselId)) {
                    CreateFilters();
                }
                ResetAllFilter();
                RaiseFilterChange();
            }
        }
      
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Started from the Initialised event and not awaited.
            Task task = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// The finally block keeps the busy counter balanced even when fetching the extra tree
        /// nodes throws. The office node replacement runs synchronously before that await.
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
        /// Mirrors VesselsOnValueChanged for the lookup control. It unselects the tree item and
        /// wraps the lookup result in a UserMenuItem of type Vessel, so both sources produce the
        /// same SelectedMenuItem shape.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (Vessels != null)
                {
                    if (Vessels.SelectedItem != null)
                    {
                        Vessels.SelectedItem.IsSelected = false;
                    }
                }

                SelectedMenuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = selectedItem.Entity.VesselId, DisplayText = selectedItem.Entity.VesselName };
                _vesselId = SelectedMenuItem.Identifier;
                if (!string.IsNullOrEmpty(_vesselId)) {
                    CreateFilters();
                }
                ResetAllFilter();
                RaiseFilterChange();
            }
        }

        public void Initialise()
        {
            AddIsBusy();
            ClearSearch();
            // ClearSearch empties SearchText first. It is then set to the start parameter's text
            // only when that text has something other than whitespace.
            SearchText = (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.SearchText))
                                 ? _startParameter.SearchText
                                 : string.Empty;

            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.PCInventoryVesselFilterItem, UserMenuItemType.UserVessel);           
            // Subscribed before Initialise is called, so the handler is in place when the event
            // fires.
            Vessels.Initialised += VesselTreeInitialised;
            Vessels.IsVesselWithoutCoyRequired =  1;
            Vessels.Initialise();
            // Its selection callback is VesselLookup_SelectedItemChanged.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            RaiseFilterChange();
            // Attached only after the tree and lookup exist, since the handler touches both
            // VesselLookup and Vessels.
            Vessels.ValueChanged += VesselsOnValueChanged;
            _filter = new MenuItemGroup("Filter");
            if (!string.IsNullOrEmpty(_vesselId)) {
                CreateFilters();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Cleans up the group's current items, then rebuilds the status lookups and a fresh
        /// multi-selection from them.
        /// </summary>
        private void CreateFilters() {
            if (_filter != null && _filter.Items != null) {
                _filter.Items.Cleanup();
            }
            GetInventoryStatusDetails();
            if (_inventoryStatus != null && _inventoryStatus.Any()) {
                // The "All" item is built from the same _inventoryStatus instances that the
                // checkboxes below use. That is why the Contains test in the All handler matches
                // them.
                _inventoryStatusList = new MenuItemMultiSelection(Constants.InventoryStatus, (m) => RaiseFilterChange(), CreateInventoryStatus()) { Icon = "FilterGeometry", DisplaySize = DisplaySize.Large };
                if (_inventoryStatus != null) {
                    foreach (Lookup item in _inventoryStatus) {
                        // When a checkbox is checked and none is left unchecked, the first
                        // multi-select item ("All") is checked. When one is unchecked, the "All"
                        // selection is cleared. For example, with three statuses and only
                        // OutOfStock checked, checking the other two checks "All".
                        _inventoryStatusList.Items.Add(new MenuItemCheckbox<Lookup>(item.Description, null, (mi, b) => {
                            if (_inventoryStatusList != null) {
                                if (b) {
                                    if (!_inventoryStatusList.Items.Any(x => !x.IsChecked))
                                    {
                                        var menuItem = _inventoryStatusList.MultiSelectItems.FirstOrDefault();
                                        if (menuItem != null)
                                        {
                                            menuItem.Check();
                                        }
                                    }
                                }
                                else
                                {
                                    _inventoryStatusList.UnSelectMulti();
                                }
                            }
                        }) { Entity = item, IsChecked = item.Identifier == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModelBase.InventoryStatus.OutOfStock) });
                    }
                }
            }
            _filter.Items.Add(_inventoryStatusList);
            // Clears the zero-selection flag on every group item. Each item is read as a
            // MenuItemMultiSelection.
            foreach (var item in _filter.Items) {
                (item as MenuItemMultiSelection).IsZeroItemsSelected = false;
            }
            RaiseFilterChange();
        }
        private MenuItemCheckbox CreateInventoryStatus() {
            var result = CreateTypeMultiCheckBoxItemInventoryStatusFilter("All", _inventoryStatus.ToArray());
            return result;
        }
        /// <summary>
        /// When "All" is checked, it unchecks the other multi-select options. It then checks each
        /// status checkbox whose Lookup is in its list and unchecks the rest. When "All" is
        /// unchecked, every status checkbox is unchecked.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemInventoryStatusFilter(string name, params Lookup[] inventoryStatus) {
            var item = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) => {
                var multis = _inventoryStatusList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var options = _inventoryStatusList.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                var selected = ((MenuItemCheckbox<List<Lookup>>)(object)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var m in options)
                    {
                        m.UnCheck();
                    }

                    foreach (var x in multis)
                    {
                        if (selected.Contains(x.Entity))
                        {
                            x.Check();
                        }
                        else
                        {
                            x.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var x in multis)
                    {
                        x.UnCheck();
                    }
                }
            })
            {
                Entity = inventoryStatus.ToList()
            };
            return item;
        }

        private void GetInventoryStatusDetails()
        {
            _inventoryStatus = new List<Lookup>();
            // Adds one Lookup per enum value, taking the identifier and description from
            // EnumsHelper.
            foreach (InventoryStatus item in Enum.GetValues(typeof(InventoryStatus))) {
                Lookup lookup = new Lookup();
                lookup.Identifier = EnumsHelper.GetKeyValue(item);
                lookup.Description = EnumsHelper.GetDescription(item);

                _inventoryStatus.Add(lookup);
            }
        }

        private async Task InitialiseFilters()
        {
            _filters = new SpecialisedObservableCollection<object>();
            await GetAllFilters().ConfigureAwait(true);
        }

        /// <summary>
        /// Releases any earlier cancellation token before creating a new one, so an older load can
        /// be cancelled. After the load, the zero-selection flag is true only when no device is
        /// checked; for example, a start parameter with IsAllDeviceSelected false leaves every
        /// device unchecked and the flag true.
        /// </summary>
        private async Task GetAllFilters()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            await Task.WhenAll(GetFilters(token));
            RemoveIsBusy();
            if (_deviceList != null && _deviceList.Items != null && _deviceList.Items.Any() && _deviceList != null) {
                _deviceList.IsZeroItemsSelected = !_deviceList.Items.Any(x => x.IsChecked);
            }
            // Adds the device filter on every call to this method.
            Filters.Add(_deviceList);
            RaisePropertyChanged(() => Filters);
            RaiseFilterChange();
        }

        private async Task GetFilters(CancellationToken token)
        {
            List<VesselAttributeDetail> response = null;

            var request = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselAttributeLookup>();
            // Only the vessel device attribute is requested.
            request.Add(VesselAttributeLookup.VESSEL_DEVICE);

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselAttributeDetail(new GetVesselAttributeDetailRequest() { LookupCodes = request }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                _deviceTypeFilterList = new List<VesselAttributeDetail>(response);                
            }
                SetUpDevicefilter();
        }

        private void SetUpDevicefilter()
        {
            // Any selection change in the device filter notifies the owner.
            _deviceList = new MenuItemMultiSelection("Device Type", (item) =>
            {
                RaiseFilterChange();

            }, CreateAllStatus()) { Icon = "FilterGeometry", DisplaySize = DisplaySize.Large };
            if (_deviceTypeFilterList != null) {
                foreach (VesselAttributeDetail item in _deviceTypeFilterList) {
                    _deviceList.Items.Add(new MenuItemCheckbox<VesselAttributeDetail>(item.VlkName, null, (mi, b) => {
                        if (_deviceList != null) {

                            if (b)
                            {
                                if (!_deviceList.Items.Any(x => !x.IsChecked))
                                {
                                    var menuItem = _deviceList.MultiSelectItems.FirstOrDefault();
                                    if (menuItem != null)
                                    {
                                        menuItem.Check();
                                    }
                                }
                            }
                            else
                            {
                                _deviceList.UnSelectMulti();
                            }

                        }
                    }) { Entity = item, IsChecked = (_startParameter != null && _startParameter.IsAllDeviceSelected.HasValue) ? _startParameter.IsAllDeviceSelected.Value : true });
                }
            }
        }

        private MenuItemCheckbox CreateAllStatus() {
            // Falls back to an empty list when no device types are loaded. The "All" item is
            // checked at creation.
            var result = CreateTypeMultiCheckBoxItemStatusFilter(EvraTo.Framework.Common.Constant.All, (_deviceTypeFilterList ?? new List<VesselAttributeDetail>()).ToArray());
            result.Check();
            return result;
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, params VesselAttributeDetail[] statuses)
        {
            // Same logic as the status "All" handler, with null and empty guards around each loop.
            var item = new MenuItemCheckbox<List<VesselAttributeDetail>>(name, null, (menuItem, isChecked) =>
            {
                var multis = _deviceList.Items.OfType<MenuItemCheckbox<VesselAttributeDetail>>().ToList();
                var options = _deviceList.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                var selected = ((MenuItemCheckbox<List<VesselAttributeDetail>>)(object)menuItem).Entity;

                if (isChecked)
                {
                    if (options != null && options.Any())
                    {
                        foreach (var m in options)
                        {
                            m.UnCheck();
                        }
                    }

                    if (selected != null && multis != null && multis.Any())
                    {
                        foreach (var x in multis)
                        {
                            if (selected.Contains(x.Entity))
                            {
                                x.Check();
                            }
                            else
                            {
                                x.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (multis != null && multis.Any())
                    {
                        foreach (var x in multis)
                        {
                            x.UnCheck();
                        }
                    }
                }

            })
            {
                Entity = statuses.ToList()
            };
            return item;
        }

        /// <summary>
        /// Only runs when the device filter has checkboxes. It checks every device, then the
        /// selection, then recomputes the zero flag, which is false once all are checked. Finally
        /// it checks the "All" item and the selection again.
        /// </summary>
        private void ResetAllFilter()
        {

            if (_deviceList != null && _deviceList.Items != null && _deviceList.Items != null && _deviceList.Items.Any())
            {
                _deviceList.Items.ToList().ForEach(x => x.Check());
                _deviceList.Check();
                if (_deviceList != null)
                {
                    _deviceList.IsZeroItemsSelected = !_deviceList.Items.Any(x => x.IsChecked);
                }
                if (_deviceList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _deviceList.MultiSelectItems.FirstOrDefault().Check();
                    _deviceList.Check();
                }
            }

        }

        /// <summary>
        /// Releases the start parameter and drops the owner callback. It detaches the Initialised
        /// handler before cleaning up the vessel tree, cleans up the lookup control, then calls the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (Vessels != null)
            {
                _vessels.Initialised -= VesselTreeInitialised;
                Vessels.Cleanup();
                Vessels = null;
            }
            if (_closeCommand != null)
            {
                _closeCommand = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            base.Cleanup();
        }
    }
}
