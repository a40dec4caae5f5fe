/*
 * Builds the side-panel filters for a HazOcs incident list and keeps one shared HazOcsParameter in
 * step with them. The constructor stores the filter and callback, sets up the vessel filter, and
 * starts an asynchronous load of the status, type and classification lookups into checkbox groups.
 * Checkbox handlers update the parameter's IncidentFilter in place, then pass that same instance
 * to the apply callback. For Status, the "Select All" and "Deleted" items are mutually exclusive:
 * checking one unchecks the other. Cleanup unhooks the vessel event and drops the shared
 * references.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;

    public class SideListFilter : BaseFilterViewModel
    {
        /// <summary>
        /// Identifiers of the two locally built lookups for "Select All" and "Deleted". They let
        /// the filter code tell these items apart from real lookup values and leave them out of the
        /// values sent in the filter.
        /// </summary>
        private const string _selectAllIdentifier = "selectall";
        private const string _showDeletedIdentifier = "showdeleted";

        private Action<HazOcsParameter> _applyFilterAction;

        /// <summary>
        /// Shared parameter object, changed in place by every handler and passed as is to
        /// _applyFilterAction. The caller sees each change through the same reference.
        /// </summary>
        private HazOcsParameter _filter;
        private VesselFilters _vessels;
        private MenuItemMultiSelection _statuses;
        private MenuItemMultiSelection _types;
        private MenuItemMultiSelection _classes;
        private MenuItemMultiSelection _severity;
        private MenuItemGroup _filtersGroup;

        public delegate void UpdateSortAndGroupDefinition();
        public UpdateSortAndGroupDefinition UpdateSortAndGroupDefinitions;

        public HazOcsParameter Filter => this._filter;

        public VesselFilters Vessels => _vessels;

        public MenuItemGroup FiltersGroup => _filtersGroup;

        private bool _isVesselsOpen;

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            // OnIsVesselsOpenChanged runs only when Set reports that the value really changed, so
            // setting the same value again does nothing.
            set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) { OnIsVesselsOpenChanged(); } }
        }

        /// <summary>
        /// Kept so that status handlers can uncheck "Deleted" and "Select All" directly when the
        /// other mode is chosen.
        /// </summary>
        private MenuItemCheckbox<Lookup> _deletedCbItem { get; set; }
        private MenuItemCheckbox<Lookup> _selectAllCbItem { get; set; }

        public SideListFilter(INavigationContext context, HazOcsParameter filter, Action<HazOcsParameter> applyFilterAction) : base(context)
        {
            this._filter = filter;
            this._applyFilterAction = applyFilterAction;

            Initialise();
        }

        protected override void RaiseFilterChange()
        {
            // Becomes a no-op once Cleanup has cleared the callback.
            _applyFilterAction?.Invoke(_filter);
        }

        protected override void OnSearch(string searchText)
        {
            if (_filter != null)
            {
                // The search text is stored on the filter before the base handler runs, so any
                // refresh the base triggers already sees it. A null filter, as after Cleanup, is
                // skipped.
                this._filter.IncidentFilter.SearchString = searchText;
            }

            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            if (_filter != null)
            {
                // Clearing stores an empty string, not null, in SearchString.
                this._filter.IncidentFilter.SearchString = "";
            }

            base.OnClearSearch();
        }

        private void OnIsVesselsOpenChanged()
        {
            // Loads the vessel list the first time the panel opens and never again, because
            // IsInitialised guards it.
            if (_vessels != null && !_vessels.IsInitialised) { _vessels.Initialise(); }
        }

        private void Initialise()
        {
            try
            {
                // CreateFilters is async void, so the finally block runs once CreateFilters
                // reaches its first await. The busy mark therefore does not cover the whole lookup
                // load.
                AddIsBusy();

                _vessels = new VesselFilters(null, true, UserMenuItemType.VesselHazoccList);
                this._vessels.IsVesselWithoutCoyRequired = 1;
                // Each vessel pick goes to VesselsOnValueChanged, which writes it into the shared
                // filter.
                _vessels.ValueChanged += VesselsOnValueChanged;

                CreateFilters();

                UpdateSortAndGroupDefinitions?.Invoke();

            }
            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }
            
        }

        /// <summary>
        /// Async void: it resumes after each lookup call, so filter groups are filled after the
        /// constructor returns. Initialise's catch does not reach it, so a cancelled load is caught
        /// here, and a failed lookup leaves its group empty.
        /// </summary>
        private async void CreateFilters()
        {
            try
            {
            _filtersGroup = new MenuItemGroup("Filters");

            _selectAllCbItem = CreateSelectAllCheckboxItem(SelectAllStatusAction) as MenuItemCheckbox<Lookup>;

            // A status toggle rebuilds IncidentStatus or the deleted flag first and only then
            // notifies. This order makes the callback receive up-to-date values.
            _statuses = new MenuItemMultiSelection("Status", (item) =>
            {
                UpdateFilterValues();
                RaiseFilterChange();
            }, _selectAllCbItem, CreateDeletedCheckboxItem((SelectDeletedAction)))
            {
                DisplaySize = DisplaySize.Double,
                Icon = "FilterGeometry"
            };

            // Lookup items are added after the group is built. At first the group holds only the
            // "Select All" and "Deleted" extras passed to its constructor.
            foreach (var menuItemCheckbox in await GetStatusValues())
            {
                _statuses.Items.Add(menuItemCheckbox);
            }

            _types = new MenuItemMultiSelection("Type", (item) =>
            {
                UpdateIncidentTypeValues();
                RaiseFilterChange();
            }, CreateSelectAllCheckboxItem(SelectAllIncidentTypesAction))
            {
                DisplaySize = DisplaySize.Double,
                Icon = "FilterGeometry"
            };

            foreach (var menuItemCheckbox in await GetReportTypeValues())
            {
                // All type items start checked. Status items are checked later, in
                // SetStatusDefaults, once the whole group is filled.
                menuItemCheckbox.Check();

                _types.Items.Add(menuItemCheckbox);
            }

            _classes = new MenuItemMultiSelection("Classification", (item) =>
            {
                // Classification changes only raise a filter change; no IncidentFilter field is
                // written from this selection.
                RaiseFilterChange();
            }, CreateSelectAllCheckboxItem(SelectAllClassificationsAction))
            {
                DisplaySize = DisplaySize.Double,
                Icon = "FilterGeometry"
            };

            foreach (var menuItemCheckbox in await GetClassificationTypes())
            {
                menuItemCheckbox.Check();

                _classes.Items.Add(menuItemCheckbox);
            }


            // The visible group lists Status first, then Type.
            _filtersGroup.Items.Add(_statuses);
            _filtersGroup.Items.Add(_types);



            // Runs last, after the status items exist. Otherwise it would find nothing to check.
            SetStatusDefaults();
            }
            catch (OperationCanceledException) { }
        }

        private void UpdateFilterValues()
        {
            if (_filter != null && _statuses != null)
            {
                // "Deleted" is found by its label among MultiSelectItems. When it is checked, only
                // IncidentDeleted changes and IncidentStatus keeps its last value.
                if (!_statuses.MultiSelectItems.Where((x) => x.IsChecked && x.Label == "Deleted").Any())
                {
                    List<Lookup> statuses =
                        _statuses.Items.OfType<MenuItemCheckbox<Lookup>>()
                            .Where((x) => x.IsChecked && (x.Entity.Identifier != _selectAllIdentifier) && (x.Entity.Identifier != _showDeletedIdentifier))
                            .Select((x) => x.Entity)
                            .ToList();

                    // Leaving deleted mode resets the flag before the status list is written.
                    this._filter.IncidentFilter.IncidentDeleted = false;
                    this._filter.IncidentFilter.IncidentStatus = statuses.Select((x) => x.Identifier).ToList();
                }
                else
                {
                    this._filter.IncidentFilter.IncidentDeleted = true;
                }
            }


        }

        private void UpdateIncidentTypeValues()
        {
            if (_filter != null && _types != null)
            {
                // Same selection rule as for statuses, but without a deleted mode. No checked
                // types gives an empty IncidentTypes list.
                List<Lookup> incidentTypes =
                    _types.Items.OfType<MenuItemCheckbox<Lookup>>()
                        .Where((x) => x.IsChecked && (x.Entity.Identifier != _selectAllIdentifier))
                        .Select((x) => x.Entity)
                        .ToList();

                this._filter.IncidentFilter.IncidentTypes = incidentTypes.Select((x) => x.Identifier).ToList();
            }
        }

        private async Task<MenuItemCheckbox[]> GetStatusValues()
        {
            var token = GetCurrentCancellationToken();

            var stat = await this.VMService.DataService.VesselHazoccService.GetIncidentStatusLookups(token);

            // A null lookup result becomes an empty group. Each checkbox shows the lookup's
            // Description and carries the lookup itself as Entity.
            var cbItemsResponse = ((stat ?? new List<Lookup>())
                .Select((x) => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentStatusFilterAction) {Entity = x})).ToList();

            return cbItemsResponse.ToArray();
        }

        private void SetStatusDefaults()
        {
            // Only checks items; it never unchecks them. The "Deleted" identifier is skipped so
            // this default selection never turns on deleted mode.
            var filteredItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

            foreach (var menuItemCheckbox in filteredItems)
            {
                if (menuItemCheckbox.Entity.Identifier != _showDeletedIdentifier)
                {
                    menuItemCheckbox.Check();
                }
            }
        }
        
        private async Task<MenuItemCheckbox[]> GetReportTypeValues()
        {
            var token = GetCurrentCancellationToken();

            var reportTypes = await this.VMService.DataService.VesselHazoccService.GetIncidentTypeLookups(token);

            var cbItemsResponse = ((reportTypes ?? new List<Lookup>())
                .Select((x) => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) {Entity = x})).ToList();

            return cbItemsResponse.ToArray();
        }

        private async Task<MenuItemCheckbox[]> GetClassificationTypes()
        {
            var token = GetCurrentCancellationToken();

            var classes = await this.VMService.DataService.VesselHazoccService.GetIncidentClassificationLookups(token);

            var cbItemsResponse = ((classes ?? new List<Lookup>())
                .Select((x) => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) { Entity = x })).ToList();

            return cbItemsResponse.ToArray();
        }

        private MenuItemCheckbox CreateSelectAllCheckboxItem(Action<MenuItem, bool> action)
        {
            Lookup l = new Lookup() { Description = "Select All", Identifier = _selectAllIdentifier };
            var selectAllCbItem = new MenuItemCheckbox<Lookup>(l.Description, null, action) {Entity = l};
            // Each group's select-all item starts checked, which matches the default fully checked
            // state of types and classifications. Each call makes a new instance; only the status
            // one is kept, in _selectAllCbItem.
            selectAllCbItem.Check();
            return selectAllCbItem;
        }

        private MenuItemCheckbox CreateDeletedCheckboxItem(Action<MenuItem, bool> action)
        {
            Lookup l = new Lookup() { Description = "Deleted", Identifier = _showDeletedIdentifier };
            this._deletedCbItem = new MenuItemCheckbox<Lookup>(l.Description, null, action) { Entity = l };
            // Deleted mode starts off, so the first status filter covers only non-deleted
            // incidents.
            _deletedCbItem.UnCheck();
            return _deletedCbItem;
        }

        private void SelectAllIncidentTypesAction(MenuItem menuItem, bool isChecked)
        {
            if (_types != null)
            {
                var checkItems = _types.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                // Applies the select-all state to every item in Items, taking a snapshot first
                // with ToList.
                foreach (var item in checkItems)
                {
                    if (isChecked)
                    {
                        item.Check();
                    }
                    else
                    {
                        item.UnCheck();
                    }
                }
            }
        }

        private void SelectAllStatusAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                var checkItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var item in checkItems)
                {
                    if (isChecked)
                    {
                        item.Check();
                    }
                    else
                    {
                        item.UnCheck();
                    }

                    // Turning "Select All" on or off always clears "Deleted", so the status list
                    // and deleted mode are never chosen together from here.
                    this._deletedCbItem?.UnCheck();
                }
            }
        }

        private void SelectDeletedAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                var checkItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var item in checkItems)
                {
                    // Checking "Deleted" unchecks every status. Unchecking it brings back the
                    // defaults through SetStatusDefaults.
                    if (isChecked)
                    {
                        item.UnCheck();
                    }
                    else if(!isChecked)
                    {
                        SetStatusDefaults();
                    }

                    // "Select All" is cleared in both cases, so it never stays checked beside a
                    // deleted choice.
                    this._selectAllCbItem?.UnCheck();
                }
            }
        }

        private void SelectAllClassificationsAction(MenuItem menuItem, bool isChecked)
        {
            if (_classes != null)
            {
                var checkItems = _classes.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var item in checkItems)
                {
                    if (isChecked)
                    {
                        item.Check();
                    }
                    else
                    {
                        item.UnCheck();
                    }
                }
            }
        }

        private void SelectIncidentTypeFilterAction(MenuItem menuItem, bool isChecked)
        {
            // The sender must be a MenuItemCheckbox<Lookup>; any other item makes item null, and
            // the next line throws.
            MenuItemCheckbox<Lookup> item = menuItem as MenuItemCheckbox<Lookup>;

            if (item.Entity.Identifier != _selectAllIdentifier)
            {
                // MultiSelectItems must hold at least one checkbox here, since its first entry is
                // unchecked by index.
                var filteredItems = _types.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();

                filteredItems[0].UnCheck();
            }
        }

        private void SelectIncidentStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            MenuItemCheckbox<Lookup> item = menuItem as MenuItemCheckbox<Lookup>;

            if (item.Entity.Identifier != _selectAllIdentifier || item.Entity.Identifier != _showDeletedIdentifier)
            {
                // As in the type handler, MultiSelectItems must not be empty because the first
                // entry is read by index.
                var filteredItems = _statuses.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();

                filteredItems[0].UnCheck();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (Vessels != null)
            {
                // Direct cast: the event data must be a VesselFilterItem, or an
                // InvalidCastException is thrown.
                VesselFilterItem item = (VesselFilterItem)e.Data;
                
                // An item without an Entity leaves the filter unchanged and raises no change.
                if (item.Entity != null)
                {
                    UserMenuItem u = item.Entity;

                    this._filter.IncidentFilter.UserMenuItem = u;
                    RaiseFilterChange();
                }
            }
        }

        public void Refresh(HazOcsParameter filter)
        {
            AddIsBusy();
            // The filter is replaced only while one is held. After Cleanup has set it to null,
            // Refresh leaves it null.
            if (_filter != null)
            {
                this._filter = filter;
            }
            RemoveIsBusy();
        }

        public override void Cleanup()
        {

            if (_vessels != null)
            {
                // The handler is unhooked before the vessel filter is cleaned up, so no late
                // vessel event can reach a cleared _filter.
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Cleanup();
                _vessels = null;
            }

            this._statuses = null;;
            // Clearing the callback makes any later RaiseFilterChange do nothing.
            this._applyFilterAction = null;
            this._deletedCbItem = null;
            this._selectAllCbItem = null;
            this._filter = null;

            base.Cleanup();
        }
    }
}
