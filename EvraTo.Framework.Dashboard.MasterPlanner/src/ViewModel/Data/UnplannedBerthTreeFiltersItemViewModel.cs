/*
 * Builds a selectable, expandable tree of unplanned-berth hierarchy nodes for a filter panel,
 * where each node wraps an UnplannedBerthHierarchyItemViewModel and owns its child nodes. Children
 * come from the hierarchy already present on the entity, built recursively in the constructor.
 * Otherwise they are fetched on first expansion from GetOptUnplannedBerthsHierarchy, using a
 * snapshot of the filter values taken when the node was made. Selection flows down by pushing a
 * node's state into every child, and up through the IsSelectedChanged event, where a parent
 * becomes selected only when all its children are. UnplannedTreeSelectedFiltersViewModel carries
 * the filter values each node copies.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using CrewingContract = EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    /// <summary>
    /// Selection and expansion code casts every entry in Items to this type, so only
    /// UnplannedBerthTreeFiltersItemViewModel children may be added.
    /// </summary>
    internal class UnplannedBerthTreeFiltersItemViewModel : FilterItemTree<UnplannedBerthHierarchyItemViewModel>
    {
        #region Fields

        /// <summary>
        /// True once this node's children exist, whether built in the constructor or by LoadItems;
        /// while it is false, expanding the node starts a load.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Raised when the IsSelected setter changes this node or after it recomputes its state
        /// from its children; the parent node subscribes to it. UpdateIsSelectedInternally does not
        /// raise it.
        /// </summary>
        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Private snapshot of the caller's filters, used to build the request in LoadItems and
        /// handed on to lazily loaded children.
        /// </summary>
        private UnplannedTreeSelectedFiltersViewModel _defaultTreeRequestFilters;
        /// <summary>
        /// Group whose busy count LoadItems raises while a request runs; it may be null.
        /// </summary>
        private FilterGroupTree<UnplannedBerthHierarchyItemViewModel> _group;
        #endregion

        #region Constructor

        /// <summary>
        /// Precondition: the four selected-list properties on filters must be non-null, since new
        /// List&lt;string&gt;(null) throws ArgumentNullException.
        /// </summary>
        public UnplannedBerthTreeFiltersItemViewModel(INavigationContext navigationContext, FilterItemTree<UnplannedBerthHierarchyItemViewModel> parent, FilterGroupTree<UnplannedBerthHierarchyItemViewModel> group, UnplannedTreeSelectedFiltersViewModel filters, UnplannedBerthHierarchyItemViewModel currentNode) :
            base(navigationContext, parent, currentNode.Entity.DisplayText, null, string.Empty, currentNode, false)
        {
            // The four lists are copied into new lists, but BerthTypeList is shared by reference
            // with the caller.
            _defaultTreeRequestFilters = new UnplannedTreeSelectedFiltersViewModel
            {
                PlanningDateFilter = filters.PlanningDateFilter,
                EndDateFilter = filters.EndDateFilter,
                PlanningHorizonFilter = filters.PlanningHorizonFilter,
                ReliefStartDateFilter = filters.ReliefStartDateFilter,
                SelectedVesselMainType = filters.SelectedVesselMainType,
                SelectedRankList = new List<string>(filters.SelectedRankList),
                SelectedVesselTypeList = new List<string>(filters.SelectedVesselTypeList),
                SelectedRankCategoryList = new List<string>(filters.SelectedRankCategoryList),
                SelectedDepartmentList = new List<string>(filters.SelectedDepartmentList),
                IncludeOptimiser = filters.IncludeOptimiser,
                BerthTypeList = filters.BerthTypeList,
                IncludeEmptyBerth = filters.IncludeEmptyBerth,
                CrwOptimiserRequestId = filters.CrwOptimiserRequestId
            };

            _group = group;
            // When the hierarchy already carries children, the whole subtree is built now. Each
            // child recurses through this constructor with the caller's original filters, and the
            // node is marked loaded so expanding it makes no request.
            if (currentNode.Entity.Children != null && currentNode.Entity.Children.Any())
            {
                var fs = currentNode.Entity.Children.Select(x => new UnplannedBerthTreeFiltersItemViewModel(navigationContext, this, _group, filters, new UnplannedBerthHierarchyItemViewModel(x, NavigationContext))).ToList();
                if (fs != null && fs.Any())
                {
                    // Subscribing to each child's event lets a change in a child's selection
                    // recompute this node's selection.
                    fs.ForEach(item => item.IsSelectedChanged += OnEntityIsSelectedChanged);
                }
                Items.AddRange(fs);
                _isLoaded = true;
            }
        }

        #endregion

        #region Properties

        public override bool HasItems
        {
            // Precedence groups this as (Entity non-null and HasChildren) or Items non-empty, so
            // an unloaded node whose entity reports children still shows as expandable.
            get { return Entity != null && Entity.HasChildren || (Items != null && Items.Any()); }
        }

        /// <summary>
        /// The getter reads Entity without a null check. The setter does nothing when the value is
        /// unchanged, and the first expansion of a node not yet loaded starts LoadItems.
        /// </summary>
        public override bool IsExpanded
        {
            get { return Entity.IsExpanded; }
            set
            {
                if (Entity != null && !Entity.IsExpanded.Equals(value))
                {
                    Entity.IsExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                    if (value && !_isLoaded)
                    {
                        LoadItems();
                    }
                }
            }
        }

        public override bool IsSelected
        {
            get { return Entity.IsSelected; }
            set
            {
                // Only a real change is stored; OnIsSelectedChanged then pushes the new value into
                // all children and notifies the parent.
                if (Entity != null && !Entity.IsSelected.Equals(value))
                {
                    Entity.IsSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                    OnIsSelectedChanged();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handler for a child's IsSelectedChanged: this node is selected only if it has children
        /// and all of them are selected. With three children, selecting the last unselected one
        /// selects the parent, and deselecting any one clears it. It writes Entity.IsSelected
        /// directly, bypassing the IsSelected setter, so the value is not pushed back down to
        /// deselect every sibling. It then raises its own event so the change climbs to the root.
        /// </summary>
        private void OnEntityIsSelectedChanged(object sender, EventArgs e)
        {
            Entity.IsSelected = Items.Any() && Items.All(X => X.IsSelected);
            RaisePropertyChanged(() => IsSelected);
            RaiseIsSelectedChanged();
        }

        /// <summary>
        /// Sets this node and, recursively, all its descendants to isSelected without raising
        /// IsSelectedChanged, so pushing a value down does not make each parent recompute once per
        /// child. It does nothing when Entity is null.
        /// </summary>
        public void UpdateIsSelectedInternally(bool isSelected)
        {
            if (Entity != null)
            {
                Entity.IsSelected = isSelected;
                RaisePropertyChanged(() => IsSelected);
                if (Items != null)
                {
                    // ToList takes a snapshot of Items before iterating, and IsSelected here reads
                    // back the value just stored.
                    Items.ToList().ForEach(x => ((UnplannedBerthTreeFiltersItemViewModel)x).UpdateIsSelectedInternally(IsSelected));
                }
            }
        }

        /// <summary>
        /// Fetches this node's children from the data service. It runs as async void, so callers
        /// cannot await it; any earlier request token is released first and a new one created.
        /// </summary>
        private async void LoadItems()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // If the node is already busy, nothing is loaded and _isLoaded stays false, so a later
            // collapse and re-expand tries again.
            if (!IsBusy)
            {
                if (Entity != null && Entity.HasChildren)
                {
                    if (Items != null)
                    {
                        // Existing children are cleared before the fetched ones are added.
                        Items.Reset();
                    }


                    CrewingContract.UnplannedBerthHierarchyItem parentItem = Entity.Entity;

                    // The request is built from the snapshot, not from the caller's current
                    // filters. SpecifyKind keeps each date's tick value and only marks its Kind as
                    // Unspecified.
                    var tempItem = new UnplannedBerthTreeFilters
                    {
                        ReliefStartDate = DateTime.SpecifyKind(_defaultTreeRequestFilters.ReliefStartDateFilter, DateTimeKind.Unspecified),
                        ReliefEndDate = DateTime.SpecifyKind(_defaultTreeRequestFilters.EndDateFilter, DateTimeKind.Unspecified),
                        PlanningHorizonInWeeks = _defaultTreeRequestFilters.PlanningHorizonFilter,
                        VesselMainType = _defaultTreeRequestFilters.SelectedVesselMainType,
                        RankIdList = _defaultTreeRequestFilters.SelectedRankList,
                        VesselTypeList = _defaultTreeRequestFilters.SelectedVesselTypeList,
                        DepartmentIdList = _defaultTreeRequestFilters.SelectedDepartmentList,
                        RankCategoryIdList = _defaultTreeRequestFilters.SelectedRankCategoryList,
                        IncludeOptimiser = _defaultTreeRequestFilters.IncludeOptimiser,
                        BerthTypeId = _defaultTreeRequestFilters.BerthTypeList,
                        CrwOptimiserRequestId = _defaultTreeRequestFilters.CrwOptimiserRequestId,
                        Item = parentItem,
                        IncludeEmptyBerth = _defaultTreeRequestFilters.IncludeEmptyBerth
                    };

                    UnplannedBerthHierarchyItem item = null;
                    // The node and its group each count one busy unit for the request, and the
                    // finally block releases both even if the call is cancelled or throws.
                    AddIsBusy();
                    if (_group != null) _group.AddIsBusy();
                    try
                    {
                        // A cancelled request leaves item null, so no children are added, yet the
                        // node is still marked loaded below. Any other exception leaves the method
                        // after the finally block with _isLoaded still false.
                        item = await this.VMService.DataService.CrewingDataserviceAPI.GetOptUnplannedBerthsHierarchy(tempItem, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                        if (_group != null) _group.RemoveIsBusy();
                    }
                    if (item != null && item.Children != null)
                    {
                        // Each new child starts with the parent contract item's IsSelected. The
                        // object initializer runs before the handlers are attached in the next
                        // step, so setting it raises no event into this node.
                        var filters = item.Children.Select(x => new UnplannedBerthTreeFiltersItemViewModel(NavigationContext, this, _group, _defaultTreeRequestFilters, new UnplannedBerthHierarchyItemViewModel(x, NavigationContext)) { IsSelected = (parentItem != null && parentItem.IsSelected) }).ToList();
                        if (filters != null && filters.Any())
                        {
                            filters.ForEach(filter => filter.IsSelectedChanged += OnEntityIsSelectedChanged);
                        }
                        Items.AddRange(filters);
                    }
                }
                // This is also reached when the entity has no children, so such a node is marked
                // loaded and never requests again; raising IsExpanded refreshes the bindings.
                _isLoaded = true;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Called from the IsSelected setter after a change: it pushes the value into each child
        /// subtree and then notifies the parent.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            if (Items != null)
            {
                Items.ToList().ForEach(x => ((UnplannedBerthTreeFiltersItemViewModel)x).UpdateIsSelectedInternally(IsSelected));
            }
            RaiseIsSelectedChanged();
        }
        /// <summary>
        /// True if this node or any loaded descendant is selected; children not yet loaded are not
        /// consulted. For example, an unselected root over an unselected child over a selected
        /// grandchild gives true at both root and child.
        /// </summary>
        public bool IsAnySelected()
        {
            return IsSelected || ((Items != null) && Items.Any(x => ((UnplannedBerthTreeFiltersItemViewModel)x).IsAnySelected()));
        }

        /// <summary>
        /// Expands every loaded node with a selection at or below it and collapses the rest,
        /// recursing into all children. Expanding needs _isLoaded to be true, so this never starts
        /// LoadItems, and a selected leaf collapses because it has no Items.
        /// </summary>
        public void ExpandIsAnySelected()
        {
            IsExpanded = (_isLoaded && Items != null && Items.Any() && IsAnySelected());
            if (Items != null)
            {
                foreach (UnplannedBerthTreeFiltersItemViewModel item in Items)
                {
                    item.ExpandIsAnySelected();
                }
            }
        }

        /// <summary>
        /// Detaches every subscriber of IsSelectedChanged before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= d;
                }
                IsSelectedChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }

    /// <summary>
    /// Holds the filter values chosen in the panel. Each tree node copies them in its constructor,
    /// and the nodes' requests read from those copies.
    /// </summary>
    public class UnplannedTreeSelectedFiltersViewModel : BaseViewModel
    {
        #region Fields

        //Fields to maintain the selected values across Filter items
        private DateTime _reliefStartDateFilter;
        private DateTime _endDateFilter;
        private DateTime _planningDateFilter;
        private int? _planningHorizonFilter;
        private List<string> _selectedRankList;
        private List<string> _selectedVesselTypeList;
        private VesselPlanningType? _selectedVesselMainType;
        private List<string> _selectedRankCategoryList;
        private List<string> _selectedDepartmentList;
        private bool _includeOptimiser;
        private List<string> _berthTypeList;
        private bool _includeEmptyBerth;

        #endregion
        /// <summary>
        /// Nodes built in the tree copy this value.
        /// </summary>
        public string CrwOptimiserRequestId { get; set; }
        #region Properties

        /// <summary>
        /// Gets or sets the relief start date filter.
        /// </summary>
        /// <value>The relief start date filter.</value>
        public DateTime ReliefStartDateFilter { get { return _reliefStartDateFilter; } set { Set(() => ReliefStartDateFilter, ref _reliefStartDateFilter, value); } }

        /// <summary>
        /// Gets or sets the end date filter.
        /// </summary>
        /// <value>The end date filter.</value>
        public DateTime EndDateFilter { get { return _endDateFilter; } set { Set(() => EndDateFilter, ref _endDateFilter, value); } }

        /// <summary>
        /// Gets or sets the planning date filter.
        /// </summary>
        /// <value>The planning date filter.</value>
        public DateTime PlanningDateFilter { get { return _planningDateFilter; } set { Set(() => PlanningDateFilter, ref _planningDateFilter, value); } }

        /// <summary>
        /// Gets or sets the planning horizon filter.
        /// </summary>
        /// <value>The planning horizon filter.</value>
        public int? PlanningHorizonFilter { get { return _planningHorizonFilter; } set { Set(() => PlanningHorizonFilter, ref _planningHorizonFilter, value); } }

        /// <summary>
        /// Gets or sets the selected rank list.
        /// </summary>
        /// <value>The selected rank list.</value>
        public List<string> SelectedRankList { get { return _selectedRankList; } set { Set(() => SelectedRankList, ref _selectedRankList, value); } }

        /// <summary>
        /// Gets or sets the selected vessel type list.
        /// </summary>
        /// <value>The selected vessel type list.</value>
        public List<string> SelectedVesselTypeList { get { return _selectedVesselTypeList; } set { Set(() => SelectedVesselTypeList, ref _selectedVesselTypeList, value); } }

        /// <summary>
        /// Gets or sets the type of the selected vessel main.
        /// </summary>
        /// <value>The type of the selected vessel main.</value>
        public VesselPlanningType? SelectedVesselMainType { get { return _selectedVesselMainType; } set { Set(() => SelectedVesselMainType, ref _selectedVesselMainType, value); } }

        /// <summary>
        /// Gets or sets the selected rank category list.
        /// </summary>
        /// <value>The selected rank category list.</value>
        public List<string> SelectedRankCategoryList { get { return _selectedRankCategoryList; } set { Set(() => SelectedRankCategoryList, ref _selectedRankCategoryList, value); } }

        /// <summary>
        /// Gets or sets the selected department list.
        /// </summary>
        /// <value>The selected department list.</value>
        public List<string> SelectedDepartmentList { get { return _selectedDepartmentList; } set { Set(() => SelectedDepartmentList, ref _selectedDepartmentList, value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [include optimiser].
        /// </summary>
        /// <value><c>true</c> if [include optimiser]; otherwise, <c>false</c>.</value>
        public bool IncludeOptimiser { get { return _includeOptimiser; } set { Set(() => IncludeOptimiser, ref _includeOptimiser, value); } }

        /// <summary>
        /// Gets or sets the berth type list.
        /// </summary>
        /// <value>The berth type list.</value>
        public List<string> BerthTypeList { get { return _berthTypeList; } set { Set(() => BerthTypeList, ref _berthTypeList, value); } }

        /// <summary>
        /// Gets or sets a value indicating whether [include empty berth].
        /// </summary>
        /// <value><c>true</c> if [include empty berth]; otherwise, <c>false</c>.</value>
        public bool IncludeEmptyBerth { get { return _includeEmptyBerth; } set { Set(() => IncludeEmptyBerth, ref _includeEmptyBerth, value); } }

        #endregion


        #region Public Methods

        /// <summary>
        /// Each list is cleared before its reference is dropped. Clear empties the list object
        /// itself, so any holder of the same list sees it empty. The tree nodes keep their own
        /// copies of the four selected lists, but they share BerthTypeList with this object.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedRankList != null)
            {
                SelectedRankList.Clear();
                SelectedRankList = null;
            }
            if (SelectedVesselTypeList != null)
            {
                SelectedVesselTypeList.Clear();
                SelectedVesselTypeList = null;
            }
            if (SelectedDepartmentList != null)
            {
                SelectedDepartmentList.Clear();
                SelectedDepartmentList = null;
            }
            if (SelectedRankCategoryList != null)
            {
                SelectedRankCategoryList.Clear();
                SelectedRankCategoryList = null;
            }
            if (BerthTypeList != null)
            {
                BerthTypeList.Clear();
                BerthTypeList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
