/*
 * Builds the filter menus for the incident analysis view: a vessel picker plus Status, Type and
 * Classification checkbox lists loaded from incident lookups. Each menu change writes into the
 * IncidentFilter of the one HazOcsParameter passed in and then invokes the apply callback with
 * that same object. The Status list also holds a Select All and a Deleted item, and ticking
 * Deleted switches the filter to deleted incidents rather than to a status list. The static
 * quarter helpers turn a quarter label and a year into a date range. Cleanup unhooks the vessel
 * filter and drops the references, after which changes no longer reach the callback.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using System.Threading;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Analysis
{
    public class AnalysisFilters : BaseFilterViewModel
    {
        #region Fields

        // Fields
        private const string _selectAllIdentifier = "selectall";
        private const string _showDeletedIdentifier = "showdeleted";

        /// <summary>
        /// Called with _filter by RaiseFilterChange; set to null in Cleanup so later menu changes
        /// notify no one.
        /// </summary>
        private Action<HazOcsParameter> _applyFilterAction;
        /// <summary>
        /// Shared with the caller: the menus edit this object in place rather than building a new
        /// one per change.
        /// </summary>
        private HazOcsParameter _filter;

        private VesselFilters _vessels;
        private MenuItemMultiSelection _statuses;
        private MenuItemMultiSelection _types;
        private MenuItemMultiSelection _classes;
        private MenuItemMultiSelection _severity;

        /// <summary>
        /// Holds the Status and Type menus in that order.
        /// </summary>
        private MenuItemGroup _filtersGroup;

        public delegate void UpdateSortAndGroupDefinition();

        public UpdateSortAndGroupDefinition UpdateSortAndGroupDefinitions;

        #endregion

        #region Properties

        public HazOcsParameter Filter => _filter;
        public VesselFilters Vessels => _vessels;
        public MenuItemGroup FiltersGroup => _filtersGroup;

        private bool _isVesselsOpen;

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually changes, so re-setting the same
                // value does not re-run the vessel check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        #endregion

        /// <inheritdoc />
        public AnalysisFilters(INavigationContext context, HazOcsParameter filter, Action<HazOcsParameter> applyFilterAction)
            : base(context)
        {
            // Both fields are assigned before Initialise because the menu callbacks it wires up
            // read _filter and call _applyFilterAction.
            _filter = filter;
            _applyFilterAction = applyFilterAction;


            Initialise();
        }

        /// <inheritdoc />
        protected override void RaiseFilterChange()
        {
            // The null-conditional turns every notification into a no-op once Cleanup has cleared
            // the callback.
            _applyFilterAction?.Invoke(_filter);
        }

        /// <inheritdoc />
        protected override void OnSearch(string searchText)
        {
            // The text is stored before the base handler runs, so anything the base triggers sees
            // the new search string; with no filter the text is only passed on.
            if (_filter != null)
            {
                _filter.IncidentFilter.SearchString = searchText;
            }
            base.OnSearch(searchText);
        }

        /// <inheritdoc />
        protected override void OnClearSearch()
        {
            if (_filter != null)
            {
                // Clearing sets an empty string rather than null.
                _filter.IncidentFilter.SearchString = string.Empty;
            }
            base.OnClearSearch();
        }

        /// <summary>
        /// Loads the vessel list lazily, the first time the vessel panel is opened; later openings
        /// find it initialised and skip the load.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if ((_vessels != null) && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        private void Initialise()
        {
            try
            {
                AddIsBusy();

                // The vessel filter is limited to contracted vessels; its list is not loaded here
                // but on first opening.
                _vessels = new VesselFilters(null, true, new[] { UserMenuItemType.ContractedVessels });
                _vessels.IsVesselWithoutCoyRequired = VesselWithoutCoyFilter.Off;
                // Picking a vessel reaches the parameter only through this handler.
                _vessels.ValueChanged += VesselsOnValueChanged;

                CreateFilters();

                if (UpdateSortAndGroupDefinitions != null)
                {
                    UpdateSortAndGroupDefinitions();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Async void, so Initialise returns and clears its busy state before the lookups arrive;
        /// the menus fill in after each await. A cancelled lookup is caught here, as Initialise
        /// would, and a lookup that fails gives an empty menu.
        /// </summary>
        private async void CreateFilters()
        {
            try
            {
            _filtersGroup = new MenuItemGroup("Filters");

            // Kept in a field so SelectDeletedAction can clear the Select All tick; the cast holds
            // because CreateSelectAllCheckboxItem builds a MenuItemCheckbox<Lookup>.
            _selectAllCbItem = (MenuItemCheckbox<Lookup>)CreateSelectAllCheckboxItem(SelectAllStatusAction);

            // Any status change first recomputes the status list and deleted flag, then notifies,
            // so the callback sees the updated parameter.
            _statuses = new MenuItemMultiSelection("Status", _ =>
            {
                UpdateFilterValues();
                RaiseFilterChange();
            },
            _selectAllCbItem,
            CreateDeletedCheckboxItem(SelectDeletedAction))
            {
                DisplaySize = DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            // Lookup items come after the Select All and Deleted items passed to the constructor;
            // they are added unticked and ticked later by SetStatusDefaults.
            foreach (MenuItemCheckbox statusItem in await GetStatusValues())
            {
                _statuses.Items.Add(statusItem);
            }

            // A type change rewrites IncidentTypes before notifying.
            _types = new MenuItemMultiSelection("Type", _ =>
            {
                UpdateIncidentTypeValues();
                RaiseFilterChange();
            },
            CreateSelectAllCheckboxItem(SelectAllIncidentTypesAction))
            {
                DisplaySize = DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            foreach (MenuItemCheckbox typeItem in await GetReportTypeValues())
            {
                // Every type starts ticked, matching the Select All item, which is created ticked.
                typeItem.Check();

                _types.Items.Add(typeItem);
            }

            _classes = new MenuItemMultiSelection("Classification", _ =>
            {
                RaiseFilterChange();
            },
            CreateSelectAllCheckboxItem(SelectAllClassificationsAction))
            {
                DisplaySize = DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            foreach (MenuItemCheckbox classItem in await GetClassificationTypes())
            {
                // Every classification starts ticked as well.
                classItem.Check();

                _classes.Items.Add(classItem);
            }

            _filtersGroup.Items.Add(_statuses);
            _filtersGroup.Items.Add(_types);

            // Runs only after the status items are loaded, so the defaults cover the full list.
            SetStatusDefaults();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Translates the Status ticks into the filter. Example: Open and Closed ticked, Deleted
        /// not: IncidentDeleted becomes false and IncidentStatus holds the two identifiers. With
        /// Deleted ticked only IncidentDeleted is set to true and IncidentStatus keeps its previous
        /// value.
        /// </summary>
        private void UpdateFilterValues()
        {
            if (_filter == null || _statuses == null)
            {
                return;
            }
            // Deleted is found by its label, the Description given in CreateDeletedCheckboxItem.
            if (!_statuses.MultiSelectItems.Where(x => x.IsChecked && x.Label == "Deleted").Any())
            {
                // OfType keeps only the lookup-backed checkboxes; the synthetic items are then
                // removed by identifier.
                var filterValue = _statuses.Items
                    .OfType<MenuItemCheckbox<Lookup>>()
                    .Where(x => x.IsChecked
                        && x.Entity.Identifier != _selectAllIdentifier
                        && x.Entity.Identifier != _showDeletedIdentifier)
                    .Select(x => x.Entity)
                    .ToList();
                _filter.IncidentFilter.IncidentDeleted = false;
                _filter.IncidentFilter.IncidentStatus = filterValue.Select(x => x.Identifier).ToList();
            }
            else
            {
                _filter.IncidentFilter.IncidentDeleted = true;
            }
        }

        private void UpdateIncidentTypeValues()
        {
            if (_filter == null || _types == null)
            {
                return;
            }
            // Same as for statuses, excluding Select All; unticking every type gives an empty
            // list, not null.
            var filterValue = _types.Items
                .OfType<MenuItemCheckbox<Lookup>>()
                .Where(x => x.IsChecked && x.Entity.Identifier != _selectAllIdentifier)
                .Select(x => x.Entity).ToList();
            _filter.IncidentFilter.IncidentTypes = filterValue.Select(x => x.Identifier).ToList();
        }

        private async Task<MenuItemCheckbox[]> GetStatusValues()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // Each lookup uses the token current when the call starts; every resulting item
            // reports clicks to SelectIncidentStatusFilterAction.
            List<Lookup> stat = await VMService.DataService.VesselHazoccService.GetIncidentStatusLookups(token) ?? new List<Lookup>();
            List<MenuItemCheckbox<Lookup>> cbItemsResponse = stat
                .Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentStatusFilterAction) { Entity = x })
                .ToList();
            MenuItemCheckbox[] cbItems = cbItemsResponse.ToArray();
            return cbItems;
        }

        /// <summary>
        /// Ticks every lookup-backed status item except Deleted, the synthetic Select All included;
        /// Deleted is left as it was, neither ticked nor cleared.
        /// </summary>
        private void SetStatusDefaults()
        {
            List<MenuItemCheckbox<Lookup>> cbItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
            foreach (MenuItemCheckbox<Lookup> cbItem in cbItems)
            {
                if (cbItem.Entity.Identifier != _showDeletedIdentifier)
                {
                    cbItem.Check();
                }
            }
        }

        private async Task<MenuItemCheckbox[]> GetReportTypeValues()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // Built the same way as the status items, from the incident type lookups.
            List<Lookup> reportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypeLookups(token) ?? new List<Lookup>();
            List<MenuItemCheckbox<Lookup>> cbItemsResponse = reportTypes
                .Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) { Entity = x })
                .ToList();
            MenuItemCheckbox[] cbItems = cbItemsResponse.ToArray();
            return cbItems;
        }

        private async Task<MenuItemCheckbox[]> GetClassificationTypes()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // Built the same way again, from the classification lookups.
            List<Lookup> classes = await VMService.DataService.VesselHazoccService.GetIncidentClassificationLookups(token) ?? new List<Lookup>();
            List<MenuItemCheckbox<Lookup>> cbItemsResponse = classes
                .Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) { Entity = x })
                .ToList();
            MenuItemCheckbox[] cbItems = cbItemsResponse.ToArray();
            return cbItems;
        }

        /// <summary>
        /// Every menu gets its own Select All item, all sharing one identifier and all created
        /// ticked.
        /// </summary>
        private MenuItemCheckbox CreateSelectAllCheckboxItem(Action<MenuItem, bool> action)
        {
            var selectAllLookup = new Lookup() { Description = "Select All", Identifier = _selectAllIdentifier };
            MenuItemCheckbox<Lookup> checkbox = new MenuItemCheckbox<Lookup>(selectAllLookup.Description, null, action) { Entity = selectAllLookup };
            checkbox.Check();
            return checkbox;
        }

        private MenuItemCheckbox<Lookup> _deletedCbItem { get; set; }

        private MenuItemCheckbox<Lookup> _selectAllCbItem { get; set; }

        /// <summary>
        /// Deleted starts unticked and is stored so SelectAllStatusAction can clear it.
        /// </summary>
        private MenuItemCheckbox CreateDeletedCheckboxItem(Action<MenuItem, bool> action)
        {
            var showDeletedLookup = new Lookup() { Description = "Deleted", Identifier = _showDeletedIdentifier };
            _deletedCbItem = new MenuItemCheckbox<Lookup>(showDeletedLookup.Description, null, action) { Entity = showDeletedLookup };
            _deletedCbItem.UnCheck();
            return _deletedCbItem;
        }

        /// <summary>
        /// Sets every lookup-backed type item, Select All included, to the state of the item just
        /// toggled.
        /// </summary>
        private void SelectAllIncidentTypesAction(MenuItem menuItem, bool isChecked)
        {
            if (_types != null)
            {
                var currentCheckBoxes = _types.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var checkbox in currentCheckBoxes)
                {
                    if (isChecked)
                    {
                        checkbox.Check();
                    }
                    else
                    {
                        checkbox.UnCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Sets every status item to the Select All state, then clears Deleted; Deleted ends
        /// unticked even though the loop also passes over it.
        /// </summary>
        private void SelectAllStatusAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                var currentCheckBoxes = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var checkbox in currentCheckBoxes)
                {
                    if (isChecked)
                    {
                        checkbox.Check();
                    }
                    else
                    {
                        checkbox.UnCheck();
                    }
                    if (_deletedCbItem != null)
                        _deletedCbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Ticking Deleted unticks the status items; unticking it restores the defaults. Either way
        /// Select All ends unticked, since the clear runs after SetStatusDefaults has ticked it.
        /// </summary>
        private void SelectDeletedAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                var currentCheckBoxes = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var checkbox in currentCheckBoxes)
                {
                    if (isChecked)
                    {
                        checkbox.UnCheck();
                    }
                    else if (!isChecked)
                    {
                        SetStatusDefaults();
                    }
                    if (_selectAllCbItem != null)
                        _selectAllCbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Same pattern as the type Select All, over the classification items.
        /// </summary>
        private void SelectAllClassificationsAction(MenuItem menuItem, bool isChecked)
        {
            if (_classes != null)
            {
                var currentCheckBoxes = _classes.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();

                foreach (var checkbox in currentCheckBoxes)
                {
                    if (isChecked)
                    {
                        checkbox.Check();
                    }
                    else
                    {
                        checkbox.UnCheck();
                    }
                }
            }
        }

        /// <summary>
        /// Clicking any item other than Select All unticks the first lookup-backed entry of the
        /// type menu's MultiSelectItems.
        /// </summary>
        private void SelectIncidentTypeFilterAction(MenuItem menuItem, bool isChecked)
        {
            var menuCheckBox = (MenuItemCheckbox<Lookup>)menuItem;

            if (menuCheckBox.Entity.Identifier != _selectAllIdentifier)
            {
                var itemCheckBoxes = _types.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                itemCheckBoxes[0].UnCheck();
            }
        }

        private void SelectIncidentStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            // Unticks the first lookup-backed entry of the status menu's MultiSelectItems.
            var menuCheckBox = (MenuItemCheckbox<Lookup>)menuItem;

            if (menuCheckBox.Entity.Identifier != _selectAllIdentifier || menuCheckBox.Entity.Identifier != _showDeletedIdentifier)
            {
                var itemCheckBoxes = _statuses.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                itemCheckBoxes[0].UnCheck();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (Vessels != null)
            {
                // e.Data is cast to VesselFilterItem, so another IFilterItem type here would
                // throw; a selection with no entity is ignored and raises nothing.
                VesselFilterItem filterItem = (VesselFilterItem)e.Data;
                if (filterItem.Entity != null)
                {
                    UserMenuItem vessel = filterItem.Entity;
                    // The chosen vessel replaces any earlier one in the filter before the callback
                    // runs.
                    _filter.IncidentFilter.UserMenuItem = vessel;
                    RaiseFilterChange();
                }
            }
        }

        /// <summary>
        /// The new parameter replaces the old one only while one is held, so after Cleanup has
        /// cleared it a refresh has no effect.
        /// </summary>
        /// <summary>
        /// The quarters of a year the analysis can be narrowed to, identified "Q1" to "Q4".
        /// </summary>
        public static List<Lookup> QuarterList
        {
            get
            {
                // A new list is built on each read, so callers may change it without affecting
                // other readers. Example: quarter 2 gives Identifier and Description "Q2" and
                // Display "Quarter 2".
                return Enumerable.Range(1, 4).Select(quarter => new Lookup
                {
                    Identifier = "Q" + quarter,
                    Description = "Q" + quarter,
                    Display = "Quarter " + quarter
                }).ToList();
            }
        }

        /// <summary>
        /// Gives the first day and the end of the last day of a quarter of the year. The quarter
        /// is read from its number, with or without the leading "Q"; anything else gives the whole
        /// year.
        /// </summary>
        public static void SelectedQuarterDates(string quarter, int year, out DateTime start, out DateTime end)
        {
            int number;
            // Null becomes empty, spaces are trimmed and all leading Q or q characters are
            // removed, so " q3 " and "Q3" both read as 3.
            var quarterDigits = (quarter ?? string.Empty).Trim().TrimStart('Q', 'q');
            if (int.TryParse(quarterDigits, out number) && number >= 1 && number <= 4)
            {
                // Example: quarter 3 gives month (3 - 1) * 3 + 1 = 7, so start is 1 July at
                // midnight and end is 30 September at 23:59:59. The year must be one DateTime
                // accepts, or the constructor throws.
                start = new DateTime(year, (number - 1) * 3 + 1, 1);
                // Subtracting one second gives the last whole second of the quarter, not the last
                // tick.
                end = start.AddMonths(3).AddSeconds(-1);
            }
            else
            {
                // Reached for "Q0", "Q5", non-numbers and empty input: the range runs from 1
                // January to 31 December at 23:59:59.
                start = new DateTime(year, 1, 1);
                end = start.AddYears(1).AddSeconds(-1);
            }
        }

        public void Refresh(HazOcsParameter filter)
        {
            // Only the reference is swapped; the menus are not rebuilt and no filter change is
            // raised.
            AddIsBusy();
            if (_filter != null)
            {
                _filter = filter;
            }
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (_vessels != null)
            {
                // Unhooked before the vessel filter's own cleanup, so nothing it raises while
                // cleaning up reaches this handler.
                Vessels.ValueChanged -= VesselsOnValueChanged;
                Vessels.Cleanup();
                _vessels = null;
            }

            _statuses = null;
            // With the callback and filter gone, RaiseFilterChange does nothing and the status and
            // search handlers return early on their null checks.
            _applyFilterAction = null;
            _deletedCbItem = null;
            _selectAllCbItem = null;
            _filter = null;

            // The base cleanup runs last, once this class has released its own references.
            base.Cleanup();
        }
    }
}
