/*
 * Runs a dialog for picking fleets and vessel groups from a checkable tree, with a vessel list
 * filtered live by what is checked. RefreshAsync reads the incoming selection and reply token,
 * creates the vessel list, attaches the filter and loads the top-level tree. It keeps only three
 * fixed top-level nodes and turns the incoming selection into parent/child identifier pairs, which
 * re-check matching items as their children load. Each check change refreshes vessel details,
 * rebuilds the filter request and re-filters the list. Select sends the flat list of checked items
 * through the default Messenger under the parent id token, then closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.FleetLookup
{
    public partial class MultipleFleetSelectDialogViewModel : BaseNavigationViewModel
    {
        #region Local Variables

        /// <summary>
        /// Holds the selection passed in by the caller until the tree is built; Select overwrites
        /// it with the outgoing selection.
        /// </summary>
        private List<CommonCheckableUserMenuItem> _selectedMenuItems;
        /// <summary>
        /// Used as the Messenger token in Select, so only recipients registered with this id
        /// receive the result.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Rebuilt from VesselGroups after every check change and read by the vessel list filter;
        /// while null or empty, every vessel passes.
        /// </summary>
        private Dictionary<UserMenuItemType, List<string>> _filterMappingRequest;

        // needed to keep track of Parent Child Identifier Pairs in UI for setting isChecked property for all the identifier pairs
        // if we selected only parent i.e. fleet or phase type etc. we have only parent with child is null id
        // if we selected only child then parent and child pair are same in this case

        private List<Tuple<string, string>> _parentChildIdPairs;

        /// <summary>
        /// Top-level tree items; replaced with a new collection each time the tree is loaded,
        /// including when the load returns nothing.
        /// </summary>
        private CommonVesselGroupItemsViewModel _vesselGroups;
        private CopyToVesselItemCollection _vesselList;
        private SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> _selectedVesselGroups;
        private RelayCommand _selectCommand;

        #endregion Local Variables

        #region Bindable Properties

        public CommonVesselGroupItemsViewModel VesselGroups
        {
            get => _vesselGroups;
            set => Set(() => VesselGroups, ref _vesselGroups, value);
        }

        public CopyToVesselItemCollection VesselList
        {
            get => _vesselList;
            set => Set(() => VesselList, ref _vesselList, value);
        }

        public SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> SelectedVesselGroups
        {
            get => _selectedVesselGroups;
            set => Set(() => SelectedVesselGroups, ref _selectedVesselGroups, value);
        }

        #endregion Bindable Properties

        #region Bindable Commands

        public RelayCommand SelectCommand
        {
            // Created on first access; CanSelect is re-evaluated through RaiseCommandChanges after
            // each check change.
            get => _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
        }

        #endregion Bindable Commands

        #region Constructor

        public MultipleFleetSelectDialogViewModel() : base("Select Fleet", "Select Fleet", null)
        {
            // Gives the designer empty collections; at run time both are created during
            // RefreshAsync.
            if (IsInDesignMode)
            {
                VesselGroups = new CommonVesselGroupItemsViewModel();
                VesselList = new CopyToVesselItemCollection();
            }
        }

        #endregion Constructor

        #region Refresh

        public override async Task RefreshAsync(object parameter)
        {
            // The order matters: the selection must be read before the tree is built, and the list
            // must exist before its view can take the filter.
            ExtractParameters(parameter);

            InitialiseVesselList();

            AssignFilterRequestToVesselList();

            await GetDCTopLevelVesselNodeTree();
        }

        #endregion Refresh

        #region Configure Control States

        public override void RaiseCommandChanges()
        {
            // The null check skips the call when the command has never been bound.
            _selectCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion Configure Control States

        #region VesselList Filter

        /// <summary>
        /// Returns true unless a filter category that was evaluated came out false, so categories
        /// with no request entry, such as a null item, pass.
        /// </summary>
        private bool OnVesselListFilterRequest(object item)
        {
            // A null value means the category was not requested; Fleet entries fold into the
            // Office slot and Class entries into the Type slot.
            var filterNames = new Dictionary<UserMenuItemType, bool?>
            {
                { UserMenuItemType.Office, null },
                { UserMenuItemType.Client, null },
                { UserMenuItemType.Flag, null },
                { UserMenuItemType.Type, null },
            };

            if (item != null)
            {
                // Any non-null item that is not a MappingVesselDetailsViewModel throws on this
                // cast.
                MappingVesselDetailsViewModel model = (MappingVesselDetailsViewModel)item;

                if (_filterMappingRequest != null && _filterMappingRequest.Any())
                {
                    foreach (KeyValuePair<UserMenuItemType, List<string>> kvp in _filterMappingRequest)
                    {
                        switch (kvp.Key)
                        {
                            case UserMenuItemType.Office:
                                // Once a slot is true it stays true, so entries in one slot are
                                // ORed. Example: Office request {A} and Fleet request {F1} with a
                                // vessel in office B and fleet F1 gives false, then true, so the
                                // vessel passes.
                                filterNames[UserMenuItemType.Office] = filterNames[UserMenuItemType.Office] == true || kvp.Value.Contains(model.Entity.OfficeId);
                                break;

                            case UserMenuItemType.Fleet:
                                filterNames[UserMenuItemType.Office] = filterNames[UserMenuItemType.Office] == true || kvp.Value.Contains(model.Entity.FleetId);
                                break;

                            case UserMenuItemType.Type:
                                filterNames[UserMenuItemType.Type] = filterNames[UserMenuItemType.Type] == true || kvp.Value.Contains(model.Entity.VesGenTypeId);
                                break;

                            case UserMenuItemType.Class:
                                filterNames[UserMenuItemType.Type] = filterNames[UserMenuItemType.Type] == true || kvp.Value.Contains(model.Entity.VtyId);
                                break;

                            case UserMenuItemType.Client:
                                filterNames[UserMenuItemType.Client] = filterNames[UserMenuItemType.Client] == true || kvp.Value.Contains(model.Entity.ClientId);
                                break;

                            case UserMenuItemType.Flag:
                                filterNames[UserMenuItemType.Flag] = filterNames[UserMenuItemType.Flag] == true || kvp.Value.Contains(model.Entity.Flag);
                                break;

                            case UserMenuItemType.User:
                                // when user is selected we are not filtering vesselList
                                break;
                        }
                    }
                };
            }

            // Slots are ANDed: a vessel must match at least one entry in every requested category.
            return filterNames[UserMenuItemType.Office] != false && filterNames[UserMenuItemType.Type] != false && filterNames[UserMenuItemType.Client] != false && filterNames[UserMenuItemType.Flag] != false;
        }

        #endregion VesselList Filter

        #region Extract Parameters

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, leaving the previous parent id and selection in
            // place.
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter param = parameter as PMSNavigationParameter;
                if (param != null)
                {
                    _parentId = param.ParentId;
                    // The selection is taken only when it is a List of
                    // CommonCheckableUserMenuItem; any other type leaves the earlier value.
                    if (param.SelectedMenuItem != null && param.SelectedMenuItem is List<CommonCheckableUserMenuItem>)
                        _selectedMenuItems = param.SelectedMenuItem as List<CommonCheckableUserMenuItem>;
                }
            }
        }

        #endregion Extract Parameters

        #region Initialise

        private void InitialiseVesselList()
        {
            // Created once and reused on later refreshes.
            if (_vesselList == null)
                VesselList = new CopyToVesselItemCollection(NavigationContext);
        }

        #endregion Initialise

        #region Assign FilterRequest

        private void AssignFilterRequestToVesselList()
        {
            // Reassigned on each refresh, so the view always uses this instance's filter.
            if (_vesselList != null && _vesselList.View != null)
                VesselList.View.Filter = OnVesselListFilterRequest;
        }

        #endregion Assign FilterRequest

        #region DC Vessel Node Tree

        private async Task GetDCTopLevelVesselNodeTree()
        {
            // The busy marker is removed in finally, so it is cleared even when the call is
            // cancelled or throws.
            AddIsBusy();

            // Releases the token of any earlier load before creating a new one for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<UserMenuItem> topLevelNodes = null;

            try
            {
                topLevelNodes = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDCTopLevelVesselNodeTree(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (topLevelNodes != null && topLevelNodes.Any())
            {
                RemoveUnwantedNodes(topLevelNodes);

                // Pairs are built before the items are created, so each item receives the same
                // populated list instance.
                UpdateParentChildIdPairs();

                VesselGroups = new CommonVesselGroupItemsViewModel(NavigationContext);
                // Handlers are attached before the items are added.
                VesselGroups.IsCheckedChanged += OnIsCheckedChanged;
                VesselGroups.ActualChildItemsAdded += OnActualChildItemsAdded;
                if (topLevelNodes != null && topLevelNodes.Any())
                    VesselGroups.AddRange(topLevelNodes.Select(userMenu => new CommonCheckableUserMenuItem(userMenu, true, NavigationContext) { ParentChildIdPairs = _parentChildIdPairs }));

                // Called with false on every top-level item once the tree is built; restoring the
                // incoming selection happens through OnActualChildItemsAdded.
                VesselGroups.ToList().ForEach(x => x.UpdateIsCheckedInternally(false));
            }
            else
            {
                VesselGroups = new CommonVesselGroupItemsViewModel(NavigationContext);
            }
        }

        private void RemoveUnwantedNodes(List<UserMenuItem> topLevelNodes)
        {
            // Removes every node whose identifier is not one of the three listed, leaving at most
            // those three nodes.
            if (topLevelNodes != null && topLevelNodes.Any(n => n.Identifier != "GLAS00000021" && n.Identifier != "GLAS00000022" && n.Identifier != "GLAS00000024"))
            {
                var remNodes = topLevelNodes.Where(n => n.Identifier != "GLAS00000021" && n.Identifier != "GLAS00000022" && n.Identifier != "GLAS00000024").ToList();

                foreach (var n in remNodes)
                {
                    topLevelNodes.Remove(n);
                }
            }
        }

        #endregion DC Vessel Node Tree

        #region OnIsChecked

        /// <summary>
        /// Async void because it is an event handler; exceptions from the awaited refresh are not
        /// returned to the raiser.
        /// </summary>
        private async void OnIsCheckedChanged(object sender, CommonCheckableUserMenuItem source)
        {
            // Runs first so unchecked groups are left out of the filter request built below.
            UncheckTopLevelNodes(source);

            AddIsDirty();
            if (_vesselList != null)
            {
                // The filter request is read only after the details refresh, and the view is
                // refreshed last so the filter uses the new request.
                await VesselList.RefreshVesselDetailsAsync();
                if (_vesselGroups != null)
                    _filterMappingRequest = VesselGroups.GetFilterRequest();

                if (_vesselList.View != null)
                    VesselList.View.Refresh();
            }

            RaiseCommandChanges();
        }

        private void UncheckTopLevelNodes(CommonCheckableUserMenuItem source)
        {
            // Only FleetGroup, Generic and ClassGroup sources trigger this; every top-level item
            // of a different type is unchecked, so checked top-level items share one of these
            // types.
            if (_vesselGroups != null && source != null && source.MenuItem != null && (source.MenuItem.UserMenuItemType == UserMenuItemType.FleetGroup || source.MenuItem.UserMenuItemType == UserMenuItemType.Generic || source.MenuItem.UserMenuItemType == UserMenuItemType.ClassGroup))
            {
                _vesselGroups.Where(n => n.MenuItem != null && n.MenuItem.UserMenuItemType != source.MenuItem.UserMenuItemType).ToList().ForEach(n => n.UnCheckNode());
            }
        }

        #endregion OnIsChecked

        #region Configure CheckableMenuItemTupleHelper

        /// <summary>
        /// Children loaded under a node take the selection the dialog was opened with.
        /// </summary>
        private void OnActualChildItemsAdded(object sender, CommonCheckableUserMenuItem source)
        {
            // Reapplies every stored pair on each load, not just those under the loading node;
            // items already checked are set true again.
            if (_parentChildIdPairs != null && _parentChildIdPairs.Any())
            {
                StartSettingIsCheckedTrueForParentChildIdPairs(_parentChildIdPairs);
            }
        }

        private void StartSettingIsCheckedTrueForParentChildIdPairs(List<Tuple<string, string>> checkableMenuItemPairs)
        {
            // Pairs are grouped by parent id. A group with several pairs checks matching children
            // under a loaded parent; a single pair checks the parent when its child id is blank,
            // otherwise the matching loaded child.
            foreach (var group in checkableMenuItemPairs.GroupBy(pair => pair.Item1))
            {
                if (group.Count() > 1)
                {
                    var parentMenuItem = _vesselGroups.FindMenuItem(group.Key);
                    // Children are matched only once the parent has loaded them; until then
                    // nothing in this group is checked, and the next load event retries.
                    if (parentMenuItem != null && !parentMenuItem.IsDummyItem && parentMenuItem.IsChildItemsLoaded && parentMenuItem.ChildItems != null)
                    {
                        foreach (var child in parentMenuItem.ChildItems)
                        {
                            // Children are compared by GetMenuItemIdentifier, the same key used to
                            // build the pairs.
                            if (!child.IsDummyItem && group.Select(childPair => childPair.Item2).Contains(GetMenuItemIdentifier(child)))
                            {
                                child.UpdateIsCheckedInternally(true);
                            }
                        }
                    }
                }
                else
                {
                    var parentIdentifier = group.First().Item1;
                    var childIdentifier = group.First().Item2;

                    // A blank parent id skips the pair entirely.
                    if (!string.IsNullOrWhiteSpace(parentIdentifier))
                    {
                        var parentMenuItem = _vesselGroups.FindMenuItem(parentIdentifier);
                        if (parentMenuItem != null && !parentMenuItem.IsDummyItem && string.IsNullOrWhiteSpace(childIdentifier))
                        {
                            parentMenuItem.UpdateIsCheckedInternally(true);
                        }
                        else if (parentMenuItem != null && !parentMenuItem.IsDummyItem && parentMenuItem.ChildItems != null && parentMenuItem.IsChildItemsLoaded && !string.IsNullOrWhiteSpace(childIdentifier))
                        {
                            var childMenuItem = parentMenuItem.ChildItems.FindMenuItem(childIdentifier);
                            if (childMenuItem != null && !childMenuItem.IsDummyItem)
                            {
                                childMenuItem.UpdateIsCheckedInternally(true);
                            }
                        }
                    }
                }
            }
        }

        #endregion Configure CheckableMenuItemTupleHelper

        #region Select

        private bool CanSelect()
        {
            // Enables Select when any top-level item is checked or any of its children is.
            return _vesselGroups != null && _vesselGroups.Any(g => g.IsChecked == true || g.IsAnyChildItemChecked());
        }

        private void Select()
        {
            if (_vesselGroups != null)
            {
                _selectedMenuItems = _vesselGroups.GetFlatListOfCheckedMenuItems();
                // Sent even when the list is empty; recipients must be registered with the same
                // parent id token.
                Messenger.Default.Send(_selectedMenuItems, _parentId);
            };

            // Called even when there is no tree, so the dialog always closes.
            CloseAfterSave();
        }

        #endregion Select

        #region UpdateParentChildIdPairs

        private void UpdateParentChildIdPairs()
        {
            List<Tuple<string, string>> selectedIdPairs = null;
            if (_selectedMenuItems != null && _selectedMenuItems.Any())
            {
                // Item1 is the top parent id, else the id of the parent or of the item itself;
                // Item2 is the item's own id only when it has a parent. A top-level pick gives
                // (id, null); a child pick gives (parent id, child id).
                selectedIdPairs = _selectedMenuItems.Select(i =>
                    new Tuple<string, string>(i.TopParentIdentifier ?? GetMenuItemIdentifier(i.ParentRef ?? i), GetMenuItemIdentifier(i.ParentRef != null ? i : null))).ToList();
            }

            // New pairs are appended to an existing list, so repeated loads add duplicate pairs.
            if (_parentChildIdPairs == null) _parentChildIdPairs = new List<Tuple<string, string>>();
            if (selectedIdPairs != null) _parentChildIdPairs.AddRange(selectedIdPairs);
        }

        private string GetMenuItemIdentifier(CommonCheckableUserMenuItem menuItem)
        {
            // Returns the identifier, or the type's key value when the identifier is blank, and
            // null when the item or its MenuItem is null.
            return menuItem != null && menuItem.MenuItem != null && string.IsNullOrWhiteSpace(menuItem.MenuItem.Identifier) ? menuItem.MenuItem.UserMenuItemType.GetKeyValue<UserMenuItemType>() : menuItem != null && menuItem.MenuItem != null ? menuItem.MenuItem.Identifier : null;
        }

        #endregion UpdateParentChildIdPairs

        #region Cleanup

        public override void Cleanup()
        {
            if (_vesselGroups != null)
            {
                // Only IsCheckedChanged is detached here before the tree is cleaned up and
                // released.
                _vesselGroups.IsCheckedChanged -= OnIsCheckedChanged;
                _vesselGroups.Cleanup();
                _vesselGroups = null;
            }

            if (_vesselList != null)
            {
                _vesselList.Cleanup();
                _vesselList = null;
            }

            // Runs after the local collections are released.
            base.Cleanup();
        }

        #endregion Cleanup

        public List<Tuple<string, string>> ParentChildIdPairs
        {
            get { return _parentChildIdPairs; }
            set
            {
                // Replaces the reference only; items created earlier were given the list held at
                // tree load.
                _parentChildIdPairs = value;
                RaisePropertyChanged(() => ParentChildIdPairs);
            }
        }
    }
}
