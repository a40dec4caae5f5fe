/*
 * Builds and runs the side filter panel of the HazOcc report list. The panel holds status, type,
 * severity and classification checkbox lists, a type/classification tree, a date range and a
 * vessel selector. Refresh stores the caller's HazOcsParameter. InitialseFilterItems then loads
 * the lookup lists at the same time, after which CreateFilters assembles FiltersGroup and restores
 * the saved selections from that parameter. Initialise separately builds either the daughter-craft
 * tree or the fleet vessel tree together with a vessel lookup. Status, type and severity changes
 * write the current ticks back into the parameter's IncidentFilter, and every change ends in
 * RaiseFilterChange, which calls ApplyFilterAction so the owner re-runs its search. The public Get
 * methods expose the selections and return null to mean no restriction.
 */
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public class SideFilterViewModel: BaseFilterViewModel
    {
        #region FIELDS
        /// <summary>
        /// Set by the main constructor and invoked by RaiseFilterChange. Cleanup nulls it, which
        /// silences all later filter changes.
        /// </summary>
        public Action ApplyFilterAction;
        private string _userId;
        /// <summary>
        /// Identifier given to the synthetic Select All lookup. Item handlers and the Update
        /// methods compare against it to tell this pseudo-item apart from real lookups.
        /// </summary>
        private const string _selectAllIdentifier = "selectall";
        /// <summary>
        /// Identifier of the synthetic Deleted lookup in the status list. UpdateFilterValues
        /// excludes it from the status ids it sends.
        /// </summary>
        private const string _showDeletedIdentifier = "showdeleted";
        /// <summary>
        /// Kept so that SelectDeletedAction can clear the status Select All without searching the
        /// list for it.
        /// </summary>
        private MenuItemCheckbox<Lookup> _selectAllCbItem;
        private MenuItemMultiSelection _statuses;
        private MenuItemMultiSelection _types;
        private MenuItemMultiSelection _severities;
        private MenuItemMultiSelection _classes;
        /// <summary>
        /// Kept so that SelectAllStatusAction can untick Deleted directly.
        /// </summary>
        private MenuItemCheckbox<Lookup> _deletedCbItem;
        /// <summary>
        /// CreateFilters adds this tree, not the flat _types list, to FiltersGroup. Its selection
        /// is read through GetIncidentTypeAndClassification.
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _hazOccReportTypeTree;
        /// <summary>
        /// This defaults to true. It must be set before InitialiseTypeItems runs for the
        /// medical-cases type to be hidden.
        /// </summary>
        private bool _hasAccessToMedicalManager = true;
        /// <summary>
        /// Caller-owned filter, assigned only by Refresh. The restore steps read from it, and the
        /// Update methods write into its IncidentFilter.
        /// </summary>
        private HazOcsParameter _hazOccFilter;
        private VesselFilters _vessels;
        /// <summary>
        /// Starts null. The main constructor replaces it with an empty UserMenuItem.
        /// </summary>
        private UserMenuItem _selectedVesselFilter = null;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVisible;
        private bool _isVesselsOpen;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        /// <summary>
        /// Built by CreateFilters, so it is null until then and null again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<Object> _filtersGroup;

        private DaughterCraftTreeViewModel _daughterTree;
        #endregion FIELDS

        #region PROPERTIES

        public bool HasAccessToMedicalManager
        {
            get { return _hasAccessToMedicalManager; }
            set { Set(() => HasAccessToMedicalManager, ref _hasAccessToMedicalManager, value); }
        }

        public HazOcsParameter HazOccFilter
        {
            get { return _hazOccFilter; }
        }
        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public UserMenuItem SelectedVesselFilter
        {
            get { return _selectedVesselFilter; }
            set { Set(() => SelectedVesselFilter, ref _selectedVesselFilter, value); }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        /// <summary>
        /// Set returns true only when the value actually changes, so OnIsVesselsOpenChanged runs
        /// once per open or close and not on repeated assignments.
        /// </summary>
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // A changed From date may pull To forward and always re-runs the filter. Assigning
                // the same date does neither.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    OnFromDateChanged();
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // A changed To date may pull From back and always re-runs the filter.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    OnToDateChanged();
                }
            }
        }

        public SpecialisedObservableCollection<Object> FiltersGroup { get { return _filtersGroup; } }

        public DaughterCraftTreeViewModel DaughterTree
        {
            get { return _daughterTree; }
            set
            {
                Set(() => DaughterTree, ref _daughterTree, value);
            }
        }
        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// The filter action is stored first, so any filter change from here on can reach the
        /// owner.
        /// </summary>
        public SideFilterViewModel(INavigationContext context, Action filterAction)
            : base(context)
        {
            this.ApplyFilterAction = filterAction;
            InitialiseSelectedVesselFilter();
        }

        /// <summary>
        /// Design-time constructor. It uses a design navigation context and sets nothing up, so
        /// ApplyFilterAction and SelectedVesselFilter stay null.
        /// </summary>
        public SideFilterViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Fills SelectedVesselFilter only when it is empty, so a value that is already present is
        /// kept.
        /// </summary>
        private void InitialiseSelectedVesselFilter()
        {
            if (_selectedVesselFilter == null)
            {
                SelectedVesselFilter = new UserMenuItem();
            }
        }

        #endregion CONSTRUCTORS

        #region METHODS

        private void CreateFilters(IncidentFilter defaultFilters)
        {
            _filtersGroup = new SpecialisedObservableCollection<Object>();
            // The order of these Add calls fixes the panel order: statuses, then the type tree,
            // then severities.
            _filtersGroup.Add(_statuses);
            _filtersGroup.Add(_hazOccReportTypeTree);
            _filtersGroup.Add(_severities);
            // Every status is ticked before the saved values are applied, so statuses that are
            // absent from a saved list fall back to ticked. This needs _statuses to be assigned,
            // which InitialiseStatusItems always does before CreateFilters runs.
            SetStatusDefaults();
            CheckForDefaultParameters(defaultFilters);

            // FiltersGroup has no setter, so the change is announced by hand after the field is
            // replaced.
            RaisePropertyChanged(() => FiltersGroup);

        }

        /// <summary>
        /// Restores saved selections onto freshly loaded lists in three independent blocks. Each
        /// block runs only when its list exists. Types and severities also need a non-empty saved
        /// list, while statuses also run when IsStatusFilterAll is false even if no status ids were
        /// saved. A null defaultFilters restores nothing.
        /// </summary>
        private void CheckForDefaultParameters(IncidentFilter defaultFilters)
        {
            if (defaultFilters != null)
            {
                if (defaultFilters.IncidentTypes != null && defaultFilters.IncidentTypes.Any() && _types != null)
                {
                    // Real lookups are read from Items, while the Select All pseudo-item is found
                    // by its identifier among MultiSelectItems.
                    List<MenuItemCheckbox<Lookup>> cbTypeItems = _types.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                    MenuItemCheckbox<Lookup> cbTypeItemAll = _types.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().FirstOrDefault(x => x.Entity.Identifier == _selectAllIdentifier);

                    // When the saved filter says all types were selected, only Select All is
                    // ticked. Otherwise each item follows the saved list, and any item missing
                    // from that list also clears Select All.
                    if (_hazOccFilter != null && _hazOccFilter.IsTypeFilterAll == true)
                    {
                        cbTypeItemAll.Check();
                    }
                    else
                    {
                        foreach (var cbItem in cbTypeItems)
                        {
                            // For example, with saved types [A, C] and items A, B, C, the loop
                            // ticks A and C, unticks B, and clears Select All when it reaches B.
                            if (defaultFilters.IncidentTypes.Any(x => x == cbItem.Entity.Identifier))
                            {
                                cbItem.Check();
                            }
                            else
                            {
                                cbTypeItemAll.UnCheck();
                                cbItem.UnCheck();
                            }
                        }
                    }
                }

                // This condition differs from the type and severity ones. A saved deleted view
                // carries no status ids but has IsStatusFilterAll false, so this block must still
                // run to restore it.
                if (((defaultFilters.IncidentStatus != null && defaultFilters.IncidentStatus.Any()) || (_hazOccFilter != null && _hazOccFilter.IsStatusFilterAll == false)) && _statuses != null)
                {
                    List<MenuItemCheckbox<Lookup>> cbStatusItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                    MenuItemCheckbox<Lookup> cbStatusItemAll = _statuses.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().FirstOrDefault(x => x.Entity.Identifier == _selectAllIdentifier);

                    // IsStatusFilterAll has three states. True restores Select All. False restores
                    // the deleted view, which ticks Deleted and clears every status. Null restores
                    // the individual statuses from the saved list.
                    if (_hazOccFilter != null && _hazOccFilter.IsStatusFilterAll == true)
                    {
                        cbStatusItemAll.Check();
                    }
                    else if (_hazOccFilter != null && _hazOccFilter.IsStatusFilterAll == false)
                    {
                        MenuItemCheckbox<Lookup> cbShowDeletedItem = _statuses.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().FirstOrDefault(x => x.Entity.Identifier == _showDeletedIdentifier);
                        cbShowDeletedItem.Check();
                        // SelectDeletedAction is called directly with isChecked true, which
                        // unticks every real status and Select All.
                        SelectDeletedAction(_statuses, true);
                    }
                    else
                    {
                        foreach (var cbItem in cbStatusItems)
                        {
                            if (defaultFilters.IncidentStatus.Any(x => x == cbItem.Entity.Identifier))
                            {
                                cbItem.Check();
                            }
                            else
                            {
                                cbStatusItemAll.UnCheck();
                                cbItem.UnCheck();
                            }
                        }
                    }

                }

                if (defaultFilters.IncidentSeverity != null && defaultFilters.IncidentSeverity.Any() && _severities != null)
                {
                    List<MenuItemCheckbox<Lookup>> cbServrityItems = _severities.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                    MenuItemCheckbox<Lookup> cbSeverityItemAll = _severities.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().FirstOrDefault(x => x.Entity.Identifier == _selectAllIdentifier);
                    // Only true restores Select All alone. False and null both fall through to the
                    // per-item restore below.
                    if (_hazOccFilter != null && _hazOccFilter.IsSeverityFilterAll == true)
                    {
                        cbSeverityItemAll.Check();
                    }
                    else
                    {
                        foreach (var cbItem in cbServrityItems)
                        {
                            // For example, saved severities [s1] against items s1 and s2 tick s1,
                            // untick s2 and clear Select All.
                            if (defaultFilters.IncidentSeverity.Any(x => x == cbItem.Entity.Identifier))
                            {
                                cbItem.Check();
                            }
                            else
                            {
                                cbSeverityItemAll.UnCheck();
                                cbItem.UnCheck();
                            }
                        }
                    }
                }

            }
        }

        private async Task InitialiseClasses(CancellationToken token)
        {
            // A classification change only re-runs the filter. No IncidentFilter field is written
            // for classifications.
            _classes = new MenuItemMultiSelection("Classification",
                (item) =>
                {
                    RaiseFilterChange();
                },
                CreateSelectAllCheckboxItem(SelectAllClassificationsAction))
            {
                DisplaySize = DisplaySize.Size2,
                Icon = "FilterGeometry"
            };
            // A null result, from a cancelled or empty load, leaves the list without items, but
            // the MenuItemMultiSelection still exists.
            var items = await GetClassificationTypes(token);
            if (items != null)
            {
                foreach (var cbItem in items)
                {
                    // Every loaded classification starts ticked, which matches the ticked Select
                    // All.
                    cbItem.Check();
                    _classes.Items.Add(cbItem);
                }
            }
        }

        private async Task InitialiseTypeItems(CancellationToken token)
        {
            // Each type change writes the ticked identifiers into IncidentFilter.IncidentTypes
            // before the filter is re-run, so the search sees the new selection.
            _types = new MenuItemMultiSelection("Type",
                (item) =>
                {
                    UpdateIncidentTypeValues();
                    RaiseFilterChange();
                },
            CreateSelectAllCheckboxItem(SelectAllIncidentTypesAction))
            {
                DisplaySize = DisplaySize.Size2,
                Icon = "FilterGeometry"
            };
            var items = await GetReportTypeValues(token);
            if (items != null)
            {
                foreach (var cbItem in items)
                {
                    // The medical-cases type is left out entirely when the user lacks medical
                    // access. Every other type starts ticked.
                    if ((cbItem as MenuItemCheckbox<Lookup>).Entity.Identifier == EnumsHelper.GetKeyValue(HazOccTypeCodes.MedicalCases) && !_hasAccessToMedicalManager)
                    {
                        continue;
                    }
                    cbItem.Check();
                    _types.Items.Add(cbItem);
                }
            }
        }

        private async Task InitialiseSeverityItems(CancellationToken token)
        {
            // Each severity change writes the ticked identifiers into
            // IncidentFilter.IncidentSeverity before the filter is re-run.
            _severities = new MenuItemMultiSelection("Severity",
                (item) =>
                {
                    UpdateIncidentSeveritiesValues();
                    RaiseFilterChange();
                },
            CreateSelectAllCheckboxItem(SelectAllIncidentSeveritiesAction))
            {
                DisplaySize = DisplaySize.Size2,
                Icon = "FilterGeometry"
            };
            var items = await GetIncidentSeverityValues(token);
            if (items != null)
            {
                foreach (var cbItem in items)
                {
                    cbItem.Check();
                    _severities.Items.Add(cbItem);
                }
            }
        }

        /// <summary>
        /// Loads the severity lookups and wraps each one as a checkbox. Its handler clears the
        /// severity Select All whenever a real item changes.
        /// </summary>
        private async Task<MenuItemCheckbox[]> GetIncidentSeverityValues(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> reportSeverities = null;
            try
            {
                reportSeverities = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (reportSeverities != null && reportSeverities.Any())
            {
                // The result is null when the load is cancelled or returns nothing, and callers
                // then add no items. AddIsBusy is always paired with RemoveIsBusy in the finally
                // block.
                var checbBoxes = reportSeverities.Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentSeverityFilterAction) { Entity = x }).ToList().ToArray();
                return checbBoxes;
            }
            return null;
        }

        private async Task InitialiseStatusItems(CancellationToken token)
        {

            // The Select All item is created first and kept in _selectAllCbItem so that the
            // Deleted handler can reach it later.
            _selectAllCbItem = (MenuItemCheckbox<Lookup>)CreateSelectAllCheckboxItem(SelectAllStatusAction);

            // The status list gets two pseudo-items, Select All first and Deleted second. The
            // status handler's use of index 0 relies on this order.
            _statuses = new MenuItemMultiSelection("Status",
                (item) =>
                {
                    UpdateFilterValues();
                    RaiseFilterChange();
                },
            _selectAllCbItem,
            CreateDeletedCheckboxItem(SelectDeletedAction))

            {
                DisplaySize = DisplaySize.Size2,
                Icon = "FilterGeometry"
            };

            var items = await GetStatusValues(token);
            if (items != null)
            {
                foreach (var cbItem in items)
                {
                    // Status items are added unticked here. SetStatusDefaults ticks them later, in
                    // CreateFilters.
                    _statuses.Items.Add(cbItem);
                }
            }
        }

        private async Task<MenuItemCheckbox[]> GetClassificationTypes(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> classes = null;
            try
            {
                classes = await VMService.DataService.VesselHazoccService.GetIncidentClassificationLookups(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (classes != null && classes.Any())
            {
                var checbBoxes = classes.Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) { Entity = x }).ToList().ToArray();
                return checbBoxes;
            }
            return null;
        }

        private async Task<MenuItemCheckbox[]> GetReportTypeValues(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> reportTypes = null;
            try
            {
                reportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypeLookups(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (reportTypes != null && reportTypes.Any())
            {
                var checbBoxes = reportTypes.Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentTypeFilterAction) { Entity = x }).ToList().ToArray();
                return checbBoxes;
            }
            return null;
        }

        /// <summary>
        /// Returns the flat type/classification list from which the tree is built. It is null when
        /// the load is cancelled and otherwise the service result as received.
        /// </summary>
        private async Task<List<HazOccTypeDetailResponse>> GetHazOccReportTypeAndClassification(CancellationToken token)
        {
            AddIsBusy();
            List<HazOccTypeDetailResponse> reportTypes = null;
            try
            {
                reportTypes = await VMService.DataService.VesselHazoccService.GetHazOccTypeFilterList(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }
            return reportTypes;
        }

        /// <summary>
        /// Builds a three-level tree from a flat list linked by ParentId. Roots have a blank
        /// ParentId, second-level nodes point at a root, and leaves point at a second-level node.
        /// Each level is sorted by Name. With no roots, or a cancelled load, the tree is created
        /// with no items.
        /// </summary>
        private async Task InitialiseReportTypeTreeItems(CancellationToken token)
        {
            var typeClassificationList = await GetHazOccReportTypeAndClassification(token);
            List<HazOccTypeDetailResponse> typeList = null;

            List<TreeViewFilterItem> types = new List<TreeViewFilterItem>();

            if (typeClassificationList != null)
                typeList = typeClassificationList.Where(x => string.IsNullOrWhiteSpace(x.ParentId)).OrderBy(x => x.Name).ToList();

            if (typeList != null && typeList.Any())
            {
                foreach (var parentType in typeList)
                {
                    List<HazOccTypeDetailResponse> childList = new List<HazOccTypeDetailResponse>();
                    List<TreeViewFilterItem> child = new List<TreeViewFilterItem>();
                    if (typeClassificationList != null && typeClassificationList.Any(x => x.ParentId == parentType.Identifier))
                        childList = typeClassificationList.Where(x => x.ParentId == parentType.Identifier).OrderBy(x => x.Name).ToList();

                    if (childList != null && childList.Any())
                    {
                        foreach (var childType in childList)
                        {
                            List<TreeViewFilterItem> childReportList = null;
                            if (typeClassificationList.Any(x => x.ParentId == childType.Identifier))
                            {
                                // A leaf's tree id is Identifier + ParentId, so the same leaf
                                // under two parents stays distinct. OriginalId keeps the plain
                                // identifier, which is used for matching and for the request. For
                                // example, leaf L under node P gets tree id LP and OriginalId L.
                                childReportList = typeClassificationList.Where(x => x.ParentId == childType.Identifier)
                                    .OrderBy(x => x.Name)
                                    .Select(y => new TreeViewFilterItem(NavigationContext, null, y.Name, y.Identifier + y.ParentId) { OriginalId = y.Identifier })
                                    .ToList();

                            }
                            // A second-level node with no leaves is still added, with a null child
                            // list.
                            child.Add(new TreeViewFilterItem(NavigationContext, childReportList, childType.Name, childType.Identifier) { });
                            childReportList = null;

                        }
                    }
                    // A root with no second-level nodes is still added, with an empty child list.
                    types.Add(new TreeViewFilterItem(NavigationContext, child, parentType.Name, parentType.Identifier) { });
                    childList = null;
                    child = null;
                }
            }

            _hazOccReportTypeTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Type", "FilterGeometry", true);
            _hazOccReportTypeTree.Cleanup();
            _hazOccReportTypeTree.CreateFilter(types);
            // Tree changes go straight to RaiseFilterChange. They are not written into
            // IncidentFilter but read back later through GetIncidentTypeAndClassification.
            _hazOccReportTypeTree.ApplyFilterAction += RaiseFilterChange;
            // The tree starts fully selected. It is switched to a partial selection only when the
            // saved filter has type/classification ids and the tree actually has items.
            _hazOccReportTypeTree.IsAllSelected = true;
            if (_hazOccFilter != null && (_hazOccFilter.TypeClassificationIds != null && _hazOccFilter.TypeClassificationIds.Any())
                && _hazOccReportTypeTree != null && _hazOccReportTypeTree.FilterItemsSource != null && _hazOccReportTypeTree.FilterItemsSource.Any())
            {
                _hazOccReportTypeTree.IsAllSelected = false;
                // A saved entry with a blank Identifier stands for a whole node, named by its
                // ParentId. Root nodes are matched first, and second-level nodes are tried only
                // when no root matches.
                if (_hazOccFilter.TypeClassificationIds.Any(x => string.IsNullOrWhiteSpace(x.Identifier)))
                {
                    if (_hazOccReportTypeTree.FilterItemsSource.Any(x => _hazOccFilter.TypeClassificationIds.Any(y => y.ParentId == x.Identifier)))
                    {
                        // For example, a saved entry with a blank Identifier and ParentId R ticks
                        // the root whose Identifier is R.
                        _hazOccReportTypeTree.FilterItemsSource.Where(x => _hazOccFilter.TypeClassificationIds.Any(y => y.ParentId == x.Identifier))
                         .ToList()
                         .ForEach(x => x.IsChecked = true);
                    }
                    else
                    {
                        _hazOccReportTypeTree.FilterItemsSource.Where(x => x.ChildItems != null && x.ChildItems.Any())
                     .ToList()
                     .ForEach(child =>
                     {
                         // Only second-level nodes whose Identifier equals a saved ParentId are
                         // ticked. Their roots are left as they are.
                         if (child.ChildItems != null && child.ChildItems.Any(y => _hazOccFilter.TypeClassificationIds.Any(z => z.ParentId == y.Identifier)))
                         {
                             child.ChildItems.Where(y => _hazOccFilter.TypeClassificationIds.Any(z => z.ParentId == y.Identifier))
                              .ToList()
                              .ForEach(childItem => childItem.IsChecked = true);
                         }

                     });
                    }
                }
                else
                {
                    // Saved entries with an Identifier are classifications. ParentId names the
                    // second-level node, and Identifier names the leaf by its OriginalId. A leaf
                    // is ticked only when both match.
                    var childItems = _hazOccReportTypeTree.FilterItemsSource.Where(x => x.ChildItems != null && x.ChildItems.Any(c => _hazOccFilter.TypeClassificationIds.Any(y => y.ParentId == c.Identifier)))
                    .ToList();
                    if (childItems != null && childItems.Any())
                    {
                        foreach (var child in childItems)
                        {
                            if (child.ChildItems != null && child.ChildItems.Any(c => _hazOccFilter.TypeClassificationIds.Any(y => y.ParentId == c.Identifier)))
                            {

                                var selectedParentItems = child.ChildItems.Where(c => _hazOccFilter.TypeClassificationIds.Any(y => y.ParentId == c.Identifier))
                                    .ToList();
                                if (selectedParentItems != null && selectedParentItems.Any())
                                {
                                    foreach (var childReport in selectedParentItems)
                                    {
                                        // For example, a saved entry with ParentId N and
                                        // Identifier L ticks the leaf with OriginalId L only under
                                        // second-level node N, even if L also sits under another
                                        // node.
                                        if (childReport.ChildItems != null && childReport.ChildItems.Any(c => _hazOccFilter.TypeClassificationIds.Any(y => y.Identifier == c.OriginalId && y.ParentId == childReport.Identifier)))
                                        {
                                            var reportsSelected = childReport.ChildItems.Where(c => _hazOccFilter.TypeClassificationIds.Any(y => y.Identifier == c.OriginalId && y.ParentId == childReport.Identifier))
                                                .ToList();
                                            if (reportsSelected != null && reportsSelected.Any())
                                            {
                                                reportsSelected.ForEach(cl => cl.IsChecked = true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This runs when no second-level node matches any ParentId. Here
                        // second-level nodes are matched by Identifier, and every leaf whose
                        // OriginalId is in the saved list is ticked, whatever its saved ParentId.
                        childItems = _hazOccReportTypeTree.FilterItemsSource.Where(x => x.ChildItems != null && x.ChildItems.Any(c => _hazOccFilter.TypeClassificationIds.Any(y => y.Identifier == c.Identifier)))
                        .ToList();
                        if (childItems != null && childItems.Any())
                        {
                            foreach (var childType in childItems)
                            {
                                // A root qualifies only if one of its second-level nodes has an
                                // Identifier equal to a saved Identifier. Leaves under every other
                                // root stay unticked.
                                if (childType.ChildItems != null && childType.ChildItems.Any(c => _hazOccFilter.TypeClassificationIds.Any(y => y.Identifier == c.Identifier)))
                                {
                                    var classReport = childType.ChildItems.GetEnumerator();
                                    while (classReport.MoveNext())
                                    {
                                        if (classReport.Current.ChildItems != null && classReport.Current.ChildItems.Any())
                                        {
                                            // Matching here uses only OriginalId, so a saved L
                                            // ticks L under each second-level node of a qualifying
                                            // root.
                                            var selectedClassification = classReport.Current.ChildItems.Where(c => _hazOccFilter.TypeClassificationIds.Any(y => y.Identifier == c.OriginalId)).ToList();
                                            if (selectedClassification != null && selectedClassification.Any())
                                            {
                                                selectedClassification.ForEach(cl => cl.IsChecked = true);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler on the real type and classification checkboxes. The guard skips the Select All
        /// pseudo-item, so toggling Select All does not clear itself.
        /// </summary>
        private void SelectIncidentTypeFilterAction(MenuItem menuItem, bool isChecked)
        {
            var cbItem = (MenuItemCheckbox<Lookup>)menuItem;
            if (cbItem.Entity.Identifier != _selectAllIdentifier)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _types.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                // Index 0 is taken to be the Select All item, since it is the first extra item
                // passed to the MultiSelectItems constructor. Changing any single item clears
                // Select All.
                cbItems[0].UnCheck();
            }
        }

        private void SelectIncidentSeverityFilterAction(MenuItem menuItem, bool isChecked)
        {
            var cbItem = (MenuItemCheckbox<Lookup>)menuItem;
            if (cbItem.Entity.Identifier != _selectAllIdentifier)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _severities.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                // Index 0 is taken to be the Select All item passed to the constructor. Changing
                // any single severity clears it.
                cbItems[0].UnCheck();
            }
        }

        /// <summary>
        /// Applies the Select All state to every real type: a tick ticks them all and an untick
        /// clears them all.
        /// </summary>
        private void SelectAllIncidentTypesAction(MenuItem menuItem, bool isChecked)
        {
            if (_types != null)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _types.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var cbItem in cbItems)
                {
                    if (isChecked) cbItem.Check();
                    else cbItem.UnCheck();
                }
            }
        }
        /// <summary>
        /// Same as the type version, applied to the real severities.
        /// </summary>
        private void SelectAllIncidentSeveritiesAction(MenuItem menuItem, bool isChecked)
        {
            if (_severities != null)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _severities.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var cbItem in cbItems)
                {
                    if (isChecked) cbItem.Check();
                    else cbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Rebuilds IncidentTypes from the ticked real items. With nothing ticked it becomes an
        /// empty list, which GetIncidentTypes reports as null.
        /// </summary>
        private void UpdateIncidentTypeValues()
        {
            if (_hazOccFilter != null)
            {
                if (_types != null)
                {
                    List<Lookup> lstVessels;

                    lstVessels = _types.Items.OfType<MenuItemCheckbox<Lookup>>().Where(x => x.IsChecked && x.Entity.Identifier != _selectAllIdentifier).Select(x => x.Entity).ToList();

                    _hazOccFilter.IncidentFilter.IncidentTypes = lstVessels.Select(x => x.Identifier).ToList();
                }
            }
        }

        /// <summary>
        /// Rebuilds IncidentSeverity from the ticked real items. An empty result reads as no
        /// restriction through GetIncidentSeverities.
        /// </summary>
        private void UpdateIncidentSeveritiesValues()
        {
            if (_hazOccFilter != null)
            {
                if (_severities != null)
                {
                    List<Lookup> lstVessels;

                    lstVessels = _severities.Items.OfType<MenuItemCheckbox<Lookup>>().Where(x => x.IsChecked && x.Entity.Identifier != _selectAllIdentifier).Select(x => x.Entity).ToList();

                    _hazOccFilter.IncidentFilter.IncidentSeverity = lstVessels.Select(x => x.Identifier).ToList();
                }
            }
        }

        /// <summary>
        /// Loads the status lookups and wraps each one as a checkbox whose handler is
        /// SelectIncidentStatusFilterAction. It returns null when the load is cancelled or returns
        /// no statuses.
        /// </summary>
        private async Task<MenuItemCheckbox[]> GetStatusValues(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> stat = null;
            try
            {
                stat = await VMService.DataService.VesselHazoccService.GetIncidentStatusLookups(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (stat != null && stat.Any())
            {
                var checbBoxes = stat.Select(x => new MenuItemCheckbox<Lookup>(x.Description, null, SelectIncidentStatusFilterAction) { Entity = x }).ToList().ToArray();
                return checbBoxes;
            }
            return null;
        }

        /// <summary>
        /// Handler on the real status checkboxes. It unticks the first entry of MultiSelectItems,
        /// which InitialiseStatusItems makes the Select All item.
        /// </summary>
        private void SelectIncidentStatusFilterAction(MenuItem menuItem, bool isChecked)
        {
            var cbItem = (MenuItemCheckbox<Lookup>)menuItem;
            if (cbItem.Entity.Identifier != _selectAllIdentifier || cbItem.Entity.Identifier != _showDeletedIdentifier)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _statuses.MultiSelectItems.OfType<MenuItemCheckbox<Lookup>>().ToList();
                cbItems[0].UnCheck();
            }
        }

        /// <summary>
        /// Handler on the Deleted pseudo-item. isChecked is its new state.
        /// </summary>
        private void SelectDeletedAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var cbItem in cbItems)
                {
                    // Deleted and the ordinary statuses exclude each other. Ticking Deleted clears
                    // every status, while unticking it restores all statuses to ticked. Select All
                    // is cleared in both cases.
                    if (isChecked) cbItem.UnCheck();
                    else if (!isChecked) SetStatusDefaults();
                    if (_selectAllCbItem != null) _selectAllCbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Ticks every real status. The identifier check keeps the Deleted pseudo-item unticked
        /// should it appear among Items.
        /// </summary>
        private void SetStatusDefaults()
        {
            List<MenuItemCheckbox<Lookup>> cbItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
            foreach (var cbItem in cbItems)
            {
                if (cbItem.Entity.Identifier != _showDeletedIdentifier)
                {
                    cbItem.Check();
                }
            }
        }

        /// <summary>
        /// Applies the classification Select All state to every real classification.
        /// </summary>
        private void SelectAllClassificationsAction(MenuItem menuItem, bool isChecked)
        {
            if (_classes != null)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _classes.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var cbItem in cbItems)
                {
                    if (isChecked) cbItem.Check();
                    else cbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Builds the Deleted pseudo-item, attaches the given handler, and keeps the item in
        /// _deletedCbItem for SelectAllStatusAction.
        /// </summary>
        private MenuItemCheckbox CreateDeletedCheckboxItem(Action<MenuItem, bool> action)
        {
            var entity = new Lookup()
            {
                Description = "Deleted",
                Identifier = _showDeletedIdentifier,
            };

            _deletedCbItem = new MenuItemCheckbox<Lookup>(entity.Description, null, action)
            {
                Entity = entity
            };
            // Deleted starts unticked, so deleted reports are hidden by default.
            _deletedCbItem.UnCheck();

            return _deletedCbItem;
        }

        /// <summary>
        /// Handler on the status Select All item. isChecked is its new state.
        /// </summary>
        private void SelectAllStatusAction(MenuItem menuItem, bool isChecked)
        {
            if (_statuses != null)
            {
                List<MenuItemCheckbox<Lookup>> cbItems = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                foreach (var cbItem in cbItems)
                {
                    if (isChecked) cbItem.Check();
                    else cbItem.UnCheck();

                    // Select All covers the real statuses only, so it always clears Deleted.
                    if (_deletedCbItem != null) _deletedCbItem.UnCheck();
                }
            }
        }

        /// <summary>
        /// Rebuilds the status part of IncidentFilter from the checkboxes. IncidentDeleted comes
        /// from the Deleted item and IncidentStatus from the ticked real statuses. For example,
        /// with Deleted ticked and every status cleared, IncidentDeleted is true and IncidentStatus
        /// is an empty list.
        /// </summary>
        private void UpdateFilterValues()
        {
            if (_hazOccFilter != null)
            {
                if (_statuses != null)
                {
                    // The deleted flag is found by the label "Deleted", which has to stay equal to
                    // the Description set in CreateDeletedCheckboxItem.
                    if (_statuses.MultiSelectItems.Any(x => x.IsChecked && x.Label == "Deleted"))
                    {
                        _hazOccFilter.IncidentFilter.IncidentDeleted = true;
                    }
                    else
                    {
                        _hazOccFilter.IncidentFilter.IncidentDeleted = false;
                    }

                    // The Select All and Deleted pseudo-items are excluded, so only real status
                    // identifiers are sent.
                    List<Lookup> lstVessels = _statuses.Items.OfType<MenuItemCheckbox<Lookup>>().Where(x => x.IsChecked && x.Entity.Identifier != _selectAllIdentifier && x.Entity.Identifier != _showDeletedIdentifier).Select(x => x.Entity).ToList();

                    _hazOccFilter.IncidentFilter.IncidentStatus = lstVessels.Select(x => x.Identifier).ToList();
                }
            }
        }

        public List<string> GetIncidentStatuses()
        {

            // Null, rather than an empty list, means no status restriction.
            if (_hazOccFilter != null && _hazOccFilter.IncidentFilter != null && _hazOccFilter.IncidentFilter.IncidentStatus != null && _hazOccFilter.IncidentFilter.IncidentStatus.Any())
            {
                return _hazOccFilter.IncidentFilter.IncidentStatus;
            }
            return null;
        }

        public List<string> GetIncidentTypes()
        {

            // Null, rather than an empty list, means no type restriction.
            if (_hazOccFilter != null && _hazOccFilter.IncidentFilter != null && _hazOccFilter.IncidentFilter.IncidentTypes != null && _hazOccFilter.IncidentFilter.IncidentTypes.Any())
            {
                return _hazOccFilter.IncidentFilter.IncidentTypes;
            }
            return null;
        }

        public List<string> GetIncidentSeverities()
        {

            // Null, rather than an empty list, means no severity restriction.
            if (_hazOccFilter != null && _hazOccFilter.IncidentFilter != null && _hazOccFilter.IncidentFilter.IncidentSeverity != null && _hazOccFilter.IncidentFilter.IncidentSeverity.Any())
            {
                return _hazOccFilter.IncidentFilter.IncidentSeverity;
            }
            return null;
        }

        /// <summary>
        /// Turns the tree's selection into request entries. For example, a selected leaf with
        /// OriginalId L under node N becomes Identifier L with ParentId N. A selected item X under
        /// CraftUnsafeAct becomes a null Identifier with ParentId X.
        /// </summary>
        public List<HazOccTypeDetailResponse> GetIncidentTypeAndClassification()
        {
            List<HazOccTypeDetailResponse> selectedReportClassifications = null;
            // Null means no type/classification restriction. It is returned whenever the tree is
            // missing or fully selected.
            if (_hazOccReportTypeTree != null && !_hazOccReportTypeTree.IsAllSelected)
            {
                var selectedReports = _hazOccReportTypeTree.GetSelectedFilterItems(false);
                selectedReportClassifications = new List<HazOccTypeDetailResponse>();
                selectedReports.ForEach(x =>
                {
                    string identifier = null;
                    string originaId = null;
                    // Items under the CraftUnsafeAct node are sent with their own identifier as
                    // ParentId and no Identifier. Every other item sends its parent's id as
                    // ParentId and its raw OriginalId as Identifier.
                    if (x.ParentItem != null && x.ParentItem.Identifier == EnumsHelper.GetKeyValue(HazOccReportCodes.CraftUnsafeAct))
                    {
                        identifier = x.Identifier;
                    }
                    else
                    {
                        // An item with no parent gets an empty ParentId.
                        identifier = x.ParentItem != null ? x.ParentItem.Identifier : string.Empty;
                        originaId = x.OriginalId;
                    }
                    selectedReportClassifications.Add(new HazOccTypeDetailResponse()
                    {
                        Identifier = originaId,
                        ParentId = identifier
                    });
                });

                // A checked CraftUnsafeAct root adds one entry that carries only its ParentId, so
                // the whole node is requested.
                if (_hazOccReportTypeTree.FilterItemsSource.Any(x => x.Identifier == EnumsHelper.GetKeyValue(HazOccReportCodes.CraftUnsafeAct) && x.IsChecked.HasValue && x.IsChecked.Value))
                {
                    selectedReportClassifications.Add(new HazOccTypeDetailResponse()
                    {
                        ParentId = EnumsHelper.GetKeyValue(HazOccReportCodes.CraftUnsafeAct)
                    });
                }
            }
            return selectedReportClassifications;

        }

        /// <summary>
        /// Builds a Select All pseudo-item whose Lookup identifier is _selectAllIdentifier, so the
        /// handlers and Update methods can recognise it.
        /// </summary>
        private MenuItemCheckbox CreateSelectAllCheckboxItem(Action<MenuItem, bool> action)
        {
            var entity = new Lookup()
            {
                Description = "Select All",
                Identifier = _selectAllIdentifier,
            };

            var cbItem = new MenuItemCheckbox<Lookup>(entity.Description, null, action)
            {
                Entity = entity
            };
            // Select All starts ticked, which matches the items, since those also start ticked.
            cbItem.Check();

            return cbItem;
        }

        private void OnToDateChanged()
        {
           
            // This keeps From no later than To by pulling From back to To. For example, setting To
            // to 1 March while From is 5 March moves From to 1 March. With either date null, the
            // lifted comparison is false and nothing moves.
            if (_toDate < _fromDate)
            {
                // The backing field is written directly so that OnFromDateChanged does not run and
                // the filter is applied once, not twice.
                _fromDate = _toDate;                
                RaisePropertyChanged(() => FromDate);
            }
            // The filter is re-run on every To change, whether or not From was clamped.
            RaiseFilterChange();
        }

        /// <summary>
        /// For example, setting From to 10 March while To is 5 March moves To to 10 March.
        /// </summary>
        private void OnFromDateChanged()
        {
            
            // This keeps To no earlier than From by pushing To forward. With either date null,
            // nothing is adjusted.
            if (_fromDate > _toDate)
            {
                // Writing the field directly avoids re-entering OnToDateChanged and triggering a
                // second filter run.
                _toDate = _fromDate;                
                RaisePropertyChanged(() => ToDate);
            }
              RaiseFilterChange();
        }

        /// <summary>
        /// Acts only when the tree's selection is a single vessel. Groups and other node types are
        /// ignored, and the search is not re-run for them.
        /// </summary>
        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (
                Vessels != null
             && Vessels.SelectedItem != null
             && Vessels.SelectedItem.Entity != null
             && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel
                )
            {
                // A vessel choice replaces any free-text search.
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = null;
                }

                SelectedVesselFilter = Vessels.SelectedItem.Entity;
                if (
                        VesselLookup != null
                     && VesselLookup.SelectedItem != null
                   )
                {
                    // The tree and the lookup hold one vessel between them, so choosing from the
                    // tree clears the lookup.
                    VesselLookup.SelectedItem = null;
                }

                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Converts the lookup's vessel into a UserMenuItem of type Vessel. RaiseFilterChange
        /// therefore treats it like a tree vessel and closes the drop-down.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (
                       VesselLookup != null
                    && VesselLookup.SelectedItem != null
                  )
            {
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = null;
                }
                SelectedVesselFilter = new UserMenuItem()
                {
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel,
                };

                // Choosing from the lookup deselects the tree item, keeping only one vessel source
                // active.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Runs on every open and close. Both branches are guarded, so the tree set-up happens at
        /// most once.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
           
            // The first opening builds the daughter-craft tree in vessel view, or otherwise
            // initialises the vessel tree if that has not happened yet.
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        public async Task Initialise(string vesselId)
        {
            // In vessel view with daughter craft, the tree is preselected on the given vessel.
            // Otherwise the fleet vessel tree and the vessel lookup are created. Its handlers are
            // attached before or right after Initialise.
            if (IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                
                DaughterTree.SetSelectedVesselId(true, vesselId);
                await DaughterTree.GetDaughterCraftTreeAsync();
            }
            else
            {
                // VesselFilters receives true and two item types, and IsVesselWithoutCoyRequired
                // is then set on it.
                _vessels = new VesselFilters(NavigationContext, true,  UserMenuItemType.VesselGroup, UserMenuItemType.DaughterCraft);
                // The value 1 is passed through as it stands and is not interpreted here.
                Vessels.IsVesselWithoutCoyRequired = 1;
                Vessels.Initialised += VesselTreeInitialised;
                Vessels.Initialise();
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
                Vessels.ValueChanged += Vessels_ValueChanged;
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is not awaited, so an exception it throws is not observed here. The busy
            // indicator is still released by the finally block.
            var vesselCount = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Adjusts the freshly built vessel tree through SharedFunctions. One node replacement runs
        /// straight away, then the fetch of an extra node is awaited, with the busy indicator
        /// covering both.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            this.AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        public async Task InitialseFilterItems(IncidentFilter defaultFilters)
        {
            ReleaseCurrentCancelationToken();
            // Every loader catches OperationCanceledException and returns null, so a cancelled
            // load leaves its list empty instead of throwing out of this method.
            var token = CreateCurrentCancelationToken();
            // The four loads run at the same time on one token. CreateFilters must wait for all of
            // them because it places _statuses, the type tree and _severities into FiltersGroup
            // and then applies the saved selections to their items.
            await Task.WhenAll(
                InitialiseStatusItems(token),
                InitialiseSeverityItems(token),
                InitialiseClasses(token),
                InitialiseReportTypeTreeItems(token)
                );
            // With a null defaultFilters, CreateFilters still ticks every status through
            // SetStatusDefaults but restores nothing else.
            CreateFilters(defaultFilters);
        }

        /// <summary>
        /// The fields are set without the setters, so restoring dates does not re-run the search.
        /// </summary>
        public void SetDates(DateTime fromDate, DateTime toDate)
        {
            _fromDate = fromDate;
            _toDate = toDate;
            // Both notifications are raised after both fields are set, so bindings never see a
            // half-updated range.
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        public void Refresh(HazOcsParameter filter)
        {
            // The caller's object is kept by reference. The Update methods write the selections
            // into its IncidentFilter, and the restore steps read from it, so this must be set
            // before InitialseFilterItems.
            _hazOccFilter = filter;
        }

        /// <summary>
        /// Callback from the daughter-craft tree. A null selection is ignored. Otherwise the
        /// craft's menu item becomes the vessel filter and the search is re-run.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedVesselFilter = selectedItem.GetUserMenuItemFromObject();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Moves the vessel selector to a given craft. Outside vessel view it sets the lookup's
        /// selected item. In vessel view with daughter craft it moves the daughter tree's
        /// selection. A null craft changes nothing.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup != null && selectedItem != null)
            {
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = selectedItem.VesselId, VesselName = selectedItem.VesselName })
                };
            }
            else if(selectedItem != null && IsVesselView && IsDaughterCraftApplicable && DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {              
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);               
            }
        }

        public void SetSelectedVesselName()
        {
            // This needs DaughterTree to exist. In vessel view with daughter craft, Initialise
            // creates it.
            if(IsVesselView && IsDaughterCraftApplicable && SelectedVesselFilter != null && !string.IsNullOrWhiteSpace(SelectedVesselFilter.Identifier))
            {
                // The selected vessel id is set before the item is chosen from it.
                DaughterTree.SetSelectedVesselId(true, SelectedVesselFilter.Identifier);               
                DaughterTree.SetSelectedItemFromVesselId(SelectedVesselFilter.Identifier, false);
            }
        }
        #endregion METHODS

        #region ACTIONS
        protected override void RaiseFilterChange()
        {
            // Without an ApplyFilterAction, whether from the design-time constructor or after
            // Cleanup, nothing happens here, including the drop-down close.
            if (ApplyFilterAction != null)
            {
                // Choosing a single vessel closes the vessel drop-down before the search is
                // re-run.
                if (SelectedVesselFilter != null && SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    // Setting IsVesselsOpen to false runs OnIsVesselsOpenChanged only when the
                    // drop-down was open.
                    IsVesselsOpen = false;
                }
                ApplyFilterAction();
            }
        }

        #endregion ACTIONS

        #region CLEANUP
        /// <summary>
        /// Releases each filter part that is present and then nulls its field. Fields without a
        /// Cleanup of their own are only nulled. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectAllCbItem != null)
            {
                _selectAllCbItem.Cleanup();
                _selectAllCbItem = null;
            }
            if(_filtersGroup != null)
            {
                _filtersGroup.Cleanup();
                _filtersGroup = null;
            }

            if (_statuses != null)
            {
                _statuses.Cleanup();
                _statuses = null;
            }
            if (_types != null)
            {
                _types.Cleanup();
                _types = null;
            }
            if (_classes != null)
            {
                _classes.Cleanup();
                _classes = null;
            }
            
            if (_deletedCbItem != null)
            {
                _deletedCbItem.Cleanup();
                _deletedCbItem = null;
            }
            
            if (_vessels != null)
            {
                // The handler is detached before cleanup so the vessel filters no longer hold a
                // reference back to this view model.
                Vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }
            if (SelectedVesselFilter != null)
            {
                _selectedVesselFilter = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if(ApplyFilterAction != null)
            {
                // Once this is cleared, later RaiseFilterChange calls do nothing.
                ApplyFilterAction = null;
            }

            if(_hazOccFilter != null)
            {
                _hazOccFilter = null;
            }

            if(_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }
            
            base.Cleanup();
        }
        #endregion CLEANUP
    }
}
