/*
 * Drives the port planning side filter, where a vessel tree, a vessel search lookup and a status
 * multi-select all feed one PortPlanningStartParameter. The owner hears about changes through the
 * public Action fields. Construction builds, in order, the status labels, the status filter, the
 * Filters collection, the parameter, the lookup and the tree, and then starts tree initialisation.
 * Tree selections and lookup picks both write the parameter's MenuItem, close the tree when a
 * vessel was chosen and raise ApplyFilterAction. ExpandTill walks a root-to-node path to reselect
 * a node, the Get methods read the chosen item back, and Cleanup detaches the tree handlers and
 * releases the lookup, tree, parameter and status filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter
{
    public class PortPlanningSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Invoked with the current parameter each time RaiseFilterChange runs: on tree or lookup
        /// picks that qualify, and when the status filter closes.
        /// </summary>
        public Action<PortPlanningStartParameter> ApplyFilterAction;
        /// <summary>
        /// Invoked through the parameter's FilterChanged callback, which
        /// InitialisePortPlanningParameter points at RaiseBlueRibbonFilterChanged.
        /// </summary>
        public Action<PortPlanningStartParameter> BlueRibbonFilterChanged;
        /// <summary>
        /// Invoked last during tree set-up, after SetVesselName has completed when IsVesselView is
        /// true.
        /// </summary>
        public Action OnVesselTreeInitialised;
        /// <summary>
        /// Invoked when TraversePath ends, including when it had no path to walk.
        /// </summary>
        public Action OnNodeSelected;

        /// <summary>
        /// Labels used to build one checkbox per status; it must be filled before
        /// InitialiseStatusFilter runs.
        /// </summary>
        private List<string> _filterStatusList;
        /// <summary>
        /// Vessel given to the second constructor; once the tree is initialised it takes precedence
        /// over the tree's own selection for the parameter's MenuItem.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private PortPlanningStartParameter _portPlanningParameter;
        private bool _canSelectFleets;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private bool _isVesselsOpen;
        private MenuItemMultiSelection _statusFilter;
        private SpecialisedObservableCollection<object> _filters;

        public PortPlanningStartParameter PortPlanningParameter
        {
            get => _portPlanningParameter;
            set => Set(() => PortPlanningParameter, ref _portPlanningParameter, value);
        }

        public bool CanSelectFleets
        {
            get => _canSelectFleets;
            set => Set(() => CanSelectFleets, ref _canSelectFleets, value);
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public VesselFilters Vessels
        {
            get => _vessels;
            set
            {
                Set(() => Vessels, ref _vessels, value);
            }
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged();
            }
        }

        public MenuItemMultiSelection StatusFilter
        {
            get => _statusFilter;
            set => Set(() => StatusFilter, ref _statusFilter, value);
        }

        public SpecialisedObservableCollection<object> Filters
        {
            get => _filters;
            set => Set(() => Filters, ref _filters, value);
        }

        public PortPlanningSideFilterViewModel(INavigationContext context) : base(context)
        {
            Initialise();
        }

        public PortPlanningSideFilterViewModel(INavigationContext context, UserMenuItem selectedVessel) : base(context)
        {
            _selectedVessel = selectedVessel;
            Initialise();
        }

        /// <summary>
        /// Design-time constructor; it skips Initialise, so no filter, parameter, lookup or tree is
        /// created.
        /// </summary>
        public PortPlanningSideFilterViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void RaiseFilterChange()
        {
            RaiseApplyFilterAction();
        }

        /// <summary>
        /// Selects the first top-level node and then collapses every top-level node. Nothing
        /// happens to the selection on an empty or missing tree.
        /// </summary>
        public void SetDefaults()
        {
            if (_vessels != null && _vessels.Any())
            {
                _vessels.FirstOrDefault().IsSelected = true;
            }

            CollapseNodes();
        }

        private void CollapseNodes()
        {
            if (_vessels != null && _vessels.Any())
            {
                _vessels.ToList().ForEach(vessel => vessel.IsExpanded = false);
            }
        }

        /// <summary>
        /// Walks Parent links up from the selected node and reverses the result, so the root comes
        /// first; for example, a vessel under a fleet under an office gives [office, fleet,
        /// vessel]. Returns null when nothing is selected.
        /// </summary>
        public List<UserMenuItem> GetFilterParents()
        {
            if (_vessels != null && _vessels.SelectedItem != null)
            {
                List<UserMenuItem> parents = new List<UserMenuItem>();
                for (FilterItemTree<UserMenuItem> current = _vessels.SelectedItem; current != null; current = current.Parent)
                {
                    parents.Add(current.Entity);
                }

                parents.Reverse();
                return parents;
            }

            return null;
        }

        private void RaiseOnVesselTreeInitialised()
        {
            OnVesselTreeInitialised?.Invoke();
        }

        /// <summary>
        /// The traversal is started and not awaited, so this returns before selection finishes;
        /// callers learn of completion through OnNodeSelected.
        /// </summary>
        public void ExpandTill(FilterItemTree<UserMenuItem> selectedUserMenuItem)
        {
            var task = TraversePath(GetPath(selectedUserMenuItem));
        }

        /// <summary>
        /// Consumes the root-first path one element per loop pass, matching each element against
        /// the current tree level and then descending into the matched node's children. The busy
        /// indicator is raised only while a non-empty path is walked.
        /// </summary>
        private async Task TraversePath(List<FilterItemTree<UserMenuItem>> path)
        {
            if (path != null && path.Any() && _vessels != null)
            {
                AddIsBusy();
                List<FilterItemTree<UserMenuItem>> nodes = _vessels.ToList();
                while (path.Any())
                {
                    FilterItemTree<UserMenuItem> topmostParent = path.FirstOrDefault();
                    // An element with no match at this level is dropped without descending, so the
                    // next element is searched at the same level.
                    if (nodes.Any(node => HasSameNode(node, topmostParent)))
                    {
                        // Only the first selected top-level node is cleared, before a new
                        // selection is made.
                        if (_vessels.Any(x => x.IsSelected == true))
                        {
                            _vessels.FirstOrDefault(x => x.IsSelected == true).IsSelected = false;
                        }

                        FilterItemTree<UserMenuItem> matchedNode = nodes.FirstOrDefault(node => HasSameNode(node, topmostParent));
                        // The last path element becomes the selected node; earlier elements only
                        // select a child by identifier on their way down.
                        if (path.Count() == 1)
                        {
                            matchedNode.IsSelected = true;
                        }
                        else
                        {
                            // Intermediate matched nodes must be VesselFilterItem instances. The
                            // identifier passed is that of the same path node that was just
                            // matched.
                            await (matchedNode as VesselFilterItem).SetChildItemSelected(topmostParent.Entity.Identifier);
                        }

                        // The next pass searches among the matched node's children.
                        nodes = matchedNode.Items.ToList();
                    }

                    path.Remove(topmostParent);
                }

                RemoveIsBusy();
            }

            RaiseOnNodeSelected();
        }

        /// <summary>
        /// Nodes match only when both Identifier and UserMenuItemType are equal. Any null node or
        /// entity gives false, so such path elements never match.
        /// </summary>
        private bool HasSameNode(FilterItemTree<UserMenuItem> currentNode, FilterItemTree<UserMenuItem> nodeToMatch)
        {
            if (currentNode != null && currentNode.Entity != null && nodeToMatch != null && nodeToMatch.Entity != null)
            {
                return currentNode.Entity.Identifier == nodeToMatch.Entity.Identifier && currentNode.Entity.UserMenuItemType == nodeToMatch.Entity.UserMenuItemType;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the same root-first chain as GetFilterParents, but keeps the tree nodes instead
        /// of their entities. A null input gives null, which TraversePath treats as nothing to
        /// walk.
        /// </summary>
        private List<FilterItemTree<UserMenuItem>> GetPath(FilterItemTree<UserMenuItem> selectedUserMenuItem)
        {
            if (selectedUserMenuItem != null)
            {
                List<FilterItemTree<UserMenuItem>> parents = new List<FilterItemTree<UserMenuItem>>();
                for (; selectedUserMenuItem != null; selectedUserMenuItem = selectedUserMenuItem.Parent)
                {
                    parents.Add(selectedUserMenuItem);
                }

                parents.Reverse();
                return parents;
            }

            return null;
        }

        private void RaiseBlueRibbonFilterChanged()
        {
            BlueRibbonFilterChanged?.Invoke(PortPlanningParameter);
        }

        private void RaiseApplyFilterAction()
        {
            ApplyFilterAction?.Invoke(PortPlanningParameter);
        }

        private void AddDummyStatusFilterText()
        {
            _filterStatusList = new List<string>()
            {
                "Pending",
                "Completed",
                "Cancelled"
            };
        }

        private void OnIsVesselsOpenChanged()
        {
        }

        /// <summary>
        /// Order matters: the status list must exist before checkboxes are built, the status filter
        /// before it is added to Filters, and the parameter before the lookup and tree, whose
        /// handlers write its MenuItem.
        /// </summary>
        private void Initialise()
        {
           
            AddDummyStatusFilterText();
            InitialiseStatusFilter();
            InitialiseFilter();
            InitialisePortPlanningParameter();
            InitialiseVesselLookup();
            InitialiseVesselTree();
        }

        private void InitialiseFilter()
        {
            if (_filters == null)
            {
                Filters = new SpecialisedObservableCollection<object>(NavigationContext);
                // Filters holds only the status filter.
                Filters.Add(_statusFilter);
            }
        }

        private void InitialisePortPlanningParameter()
        {
            if (_portPlanningParameter == null)
            {
                // Changes signalled by the parameter itself are forwarded to
                // BlueRibbonFilterChanged, not to ApplyFilterAction.
                PortPlanningParameter = new PortPlanningStartParameter(NavigationContext) { FilterChanged = RaiseBlueRibbonFilterChanged };
            }
        }

        private void InitialiseVesselLookup()
        {
            if (_vesselLookup == null)
            {
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectionChanged, true);
            }
        }

        /// <summary>
        /// Reads the lookup's own SelectedItem rather than the argument. A null entity clears
        /// MenuItem; otherwise a Vessel-typed menu item is built from the vessel name and id, the
        /// tree is closed and the filter change is raised.
        /// </summary>
        private void VesselLookup_SelectionChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                PortPlanningParameter.MenuItem = VesselLookup.SelectedItem.Entity == null
                    ? null
                    : new UserMenuItem
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                CloseVesselTree();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Writes through the property so OnIsVesselsOpenChanged and change notification run, and
        /// only when the tree is currently open.
        /// </summary>
        private void CloseVesselTree()
        {
            if (_isVesselsOpen)
            {
                IsVesselsOpen = false;
            }
        }

        private void InitialiseVesselTree()
        {
            if (_vessels == null)
            {
                Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.Office, UserMenuItemType.TechnicalOffice);
                Vessels.IsVesselWithoutCoyRequired = 1;
                // Handlers are attached before Initialise is called so that the Initialised event
                // is not missed; Cleanup detaches both.
                _vessels.ValueChanged += VesselsOnValueChanged;
                _vessels.Initialised += VesselTreeInitialised;
            }

            // Initialise runs only for a tree that has not been initialised yet.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        public void SetDates(DateTime fromDate, DateTime toDate)
        {
            PortPlanningParameter.SetDates(fromDate, toDate);
        }

        /// <summary>
        /// Copies the tree selection into MenuItem, then raises the filter change only for
        /// qualifying types. For example, selecting an Office node updates MenuItem but raises
        /// nothing, because Office is neither Vessel nor in HasOtherTypesSelected's list.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (PortPlanningParameter != null && Vessels != null && Vessels.SelectedItem != null)
            {
                PortPlanningParameter.MenuItem = Vessels.SelectedItem.Entity;
            }

            if (IsSelectedType(UserMenuItemType.Vessel) || HasOtherTypesSelected())
            {
                // Only a vessel pick closes the tree; group picks leave it open.
                if (IsSelectedType(UserMenuItemType.Vessel))
                {
                    CloseVesselTree();
                }

                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Always false while CanSelectFleets is false. Vessel and Office are not in this list.
        /// </summary>
        private bool HasOtherTypesSelected()
        {
            return CanSelectFleets
                   && (IsSelectedType(UserMenuItemType.Fleet)
                   || IsSelectedType(UserMenuItemType.Companies)
                   || IsSelectedType(UserMenuItemType.Company)
                   || IsSelectedType(UserMenuItemType.VesselType)
                   || IsSelectedType(UserMenuItemType.VesselTypes)
                   || IsSelectedType(UserMenuItemType.Area)
                   || IsSelectedType(UserMenuItemType.Areas)
                   || IsSelectedType(UserMenuItemType.Region)
                   || IsSelectedType(UserMenuItemType.Regions)
                   || IsSelectedType(UserMenuItemType.FleetType)
                   || IsSelectedType(UserMenuItemType.FleetTypes)
                   || IsSelectedType(UserMenuItemType.FleetGroup)
                   || IsSelectedType(UserMenuItemType.FleetGroups)
                   || IsSelectedType(UserMenuItemType.TechnicalOffice)
                   || IsSelectedType(UserMenuItemType.Officer));
        }

        /// <summary>
        /// GetVesselId and GetIdentifier are exclusive: a Vessel-typed MenuItem yields only the
        /// vessel id, and any other type yields only the identifier.
        /// </summary>
        public string GetVesselId()
        {
            if (IsSelectedType(UserMenuItemType.Vessel) && PortPlanningParameter != null && PortPlanningParameter.MenuItem != null)
            {
                return PortPlanningParameter.MenuItem.Identifier;
            }

            return null;
        }

        public string GetIdentifier()
        {
            if (!IsSelectedType(UserMenuItemType.Vessel) && PortPlanningParameter != null && PortPlanningParameter.MenuItem != null)
            {
                return PortPlanningParameter.MenuItem.Identifier;
            }

            return null;
        }

        /// <summary>
        /// Mapping the type to a string is left to SharedFunctions.
        /// </summary>
        public string GetMenuType()
        {
            UserMenuItemType selectedItemType = FindSelectedItemType();

            string menuType = SharedFunctions.GetSelectedUserMenuType(selectedItemType);

            return menuType;
        }

        public string GetDisplayText()
        {
            // Returns null for a missing item and for empty or whitespace text.
            if (_portPlanningParameter != null && _portPlanningParameter.MenuItem != null && !string.IsNullOrWhiteSpace(_portPlanningParameter.MenuItem.DisplayText))
            {
                return _portPlanningParameter.MenuItem.DisplayText;
            }

            return null;
        }

        /// <summary>
        /// A vessel MenuItem decides directly. Otherwise, a selected top-level node or an empty
        /// tree is handled in the first branch, and a selection deeper down is searched for in the
        /// second.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType userMenuItemType;
            if (_portPlanningParameter != null && _portPlanningParameter.MenuItem != null && PortPlanningParameter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                userMenuItemType = PortPlanningParameter.MenuItem.UserMenuItemType;
            }
            else
            {
                if (_vessels.Any(x => x.IsSelected) || _vessels.Count == 0)
                {
                    // An empty tree falls back to the type stored on the parameter. If MenuItem is
                    // also null, this goes to the else branch, which gives 0 on the empty tree.
                    if (_portPlanningParameter != null && _portPlanningParameter.MenuItem != null && _vessels.Count == 0)
                    {
                        userMenuItemType = PortPlanningParameter.MenuItem.UserMenuItemType;
                    }
                    else
                    {
                        // A selected top-level node gives its type; an empty tree gives 0.
                        userMenuItemType = _vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).FirstOrDefault();
                    }
                }
                else
                {
                    // Looks only two levels below each root and reports the root's type. For
                    // example, a selected fleet under an Office root gives Office, not the fleet's
                    // type.
                    foreach (FilterItemTree<UserMenuItem> node in _vessels)
                    {
                        if (node.Items.Any(x => x.IsSelected))
                        {
                            userMenuItemType = node.Entity.UserMenuItemType;
                            return userMenuItemType;
                        }

                        foreach (FilterItemTree<UserMenuItem> subNode in node.Items)
                        {
                            if (subNode.Items != null && subNode.Items.Any(x => x.IsSelected))
                            {
                                userMenuItemType = node.Entity.UserMenuItemType;
                                return userMenuItemType;
                            }
                        }
                    }

                    // No selection within the searched levels, including anything three or more
                    // levels below a root, gives 0.
                    userMenuItemType = 0;
                }
            }

            return userMenuItemType;
        }

        private bool IsSelectedType(UserMenuItemType type)
        {
            return PortPlanningParameter != null && PortPlanningParameter.MenuItem != null && PortPlanningParameter.MenuItem.UserMenuItemType == type;
        }

        /// <summary>
        /// Event handlers cannot await, so the async set-up is started and not awaited.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node is replaced and the technical office node added before the extra
                // nodes are fetched; RemoveIsBusy runs even if fetching throws.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext,Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }

            // Outside vessel view the first root is selected when nothing is selected yet, so
            // MenuItem has a value below.
            if (_vessels.SelectedItem == null && !IsVesselView)
            {
                _vessels.FirstOrDefault().IsSelected = true;
            }

            if (PortPlanningParameter != null && !IsVesselView)
            {
                // A vessel given to the constructor wins over the tree's default selection.
                if (_selectedVessel != null)
                {
                    PortPlanningParameter.MenuItem = _selectedVessel;
                }
                else if (Vessels != null && Vessels.SelectedItem != null)
                {
                    PortPlanningParameter.MenuItem = Vessels.SelectedItem.Entity;
                }
            }

            // Same qualifying rule as VesselsOnValueChanged, except that the tree is closed for
            // group types too.
            if (IsSelectedType(UserMenuItemType.Vessel) || HasOtherTypesSelected())
            {
                CloseVesselTree();
                RaiseFilterChange();
            }
            // Started and not awaited; OnVesselTreeInitialised is raised from inside it.
            var task = SetNameForVesselView();
        }

        // this fn is used to set Vessel name if user is in vessel view
        private async Task SetNameForVesselView()
        {
            if (IsVesselView && PortPlanningParameter != null)
            {
                await PortPlanningParameter.SetVesselName();
            }
            // Runs in both views, and in vessel view only after SetVesselName has completed.
            RaiseOnVesselTreeInitialised();
        }

        /// <summary>
        /// CreateAllStatus supplies the All checkbox to the constructor, and each label becomes a
        /// checkbox that reports to OnStatusChecked.
        /// </summary>
        private void InitialiseStatusFilter()
        {
            StatusFilter = new MenuItemMultiSelection("Status", CloseStatusFilterAction, CreateAllStatus())
            {
                DisplaySize = DisplaySize.Medium,
                Icon = "FilterGeometry"
            };

            if (_filterStatusList != null && _filterStatusList.Any())
            {
                foreach (string status in _filterStatusList)
                {
                    StatusFilter.Items.Add(new MenuItemCheckbox(status, null, OnStatusChecked));
                }
            }
        }

        /// <summary>
        /// Checking a box when every status box is now checked also checks the first
        /// MultiSelectItems entry. Any other change, including checking while others remain
        /// unchecked, calls UnSelectMulti.
        /// </summary>
        private void OnStatusChecked(MenuItem menu, bool isChecked)
        {
            if (_statusFilter != null)
            {
                if (isChecked && !_statusFilter.Items.Any(status => !status.IsChecked))
                {
                    var allStatus = _statusFilter.MultiSelectItems.FirstOrDefault();
                    if (allStatus != null)
                    {
                        allStatus.Check();
                    }
                }
                else
                {
                    _statusFilter.UnSelectMulti();
                }

            }
        }

        private MenuItemCheckbox CreateAllStatus()
        {
            return new MenuItemCheckbox("All", null, OnAllStatusChecked);
        }

        /// <summary>
        /// Checks or unchecks every status box together; nothing happens when there are no boxes.
        /// </summary>
        private void OnAllStatusChecked(MenuItem allCheckBox, bool isChecked)
        {
            if (_statusFilter != null && _statusFilter.Items != null && _statusFilter.Items.Any())
            {
                if (isChecked)
                {
                    _statusFilter.Items.ToList().ForEach(status => status.Check());
                }
                else
                {
                    _statusFilter.Items.ToList().ForEach(status => status.UnCheck());
                }
            }
        }

        /// <summary>
        /// Status selections are applied as a filter change only when the status menu closes.
        /// </summary>
        private void CloseStatusFilterAction(MenuItem item)
        {
            RaiseFilterChange();
        }

        private void RaiseOnNodeSelected()
        {
            OnNodeSelected?.Invoke();
        }

        /// <summary>
        /// Handlers are detached before the tree is cleaned up, so tree events no longer reach this
        /// instance. Each child is nulled after its Cleanup so a second call skips it.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_vessels != null)
            {
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_portPlanningParameter != null)
            {
                _portPlanningParameter.Cleanup();
                _portPlanningParameter = null;
            }

            if (_statusFilter != null)
            {
                _statusFilter.Cleanup();
                _statusFilter = null;
            }

            ApplyFilterAction = null;
            BlueRibbonFilterChanged = null;
            OnVesselTreeInitialised = null;
            base.Cleanup();
        }
    }
}
