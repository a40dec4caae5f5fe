/*
 * Maps one source record to vessels in three ways: by ticking groups in a left-side tree (offices,
 * clients, flags, vessel types and their sub nodes), by ticking single vessels in a grid, or
 * through a flag that makes it apply to all vessels. The constructor builds an empty mapping
 * detail, the grid collection and a local copy of the grid. RefreshAsync then loads the saved
 * mappings, refreshes the grid and loads the top-level tree, after which saved tree nodes are
 * ticked again and expanded as their children arrive. Each tick change in the tree or grid
 * rebuilds the two mapping lists with soft deletes and new rows, re-filters the grid, marks the
 * screen dirty and raises ExternalChanges. ExecuteSave sends only rows that are new or
 * soft-deleted, and Cleanup detaches the event handlers and releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonVesselTypeMapper : BaseViewModel
    {
        /// <summary>
        /// Invoked through RaiseExternalChanges after changes to tree ticks, vessel ticks or the
        /// all-vessels flag, so a hosting view model can react. Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked only from OnIsAllVesselChanged, after that flag's side effects have run.
        /// </summary>
        public Action OnApplicableForAllVesselsFlagChanged;
        /// <summary>
        /// When true, ExecuteSave clears every MfmId and MtnId before building the request, so
        /// every kept row is sent as if it were new.
        /// </summary>
        protected bool _isUpdateVersion;
        /// <summary>
        /// Also written by ExecuteSave(string) and by the SourceId setter. No load or save request
        /// is built while this is blank.
        /// </summary>
        protected string _sourceId;
        protected MarineVesselMapping _sourceType;
        /// <summary>
        /// IsBusyCustom combines these two flags. Each flag is updated from the IsBusyChanged event
        /// of its own collection.
        /// </summary>
        private bool _isBusyVesselGroup, _isBusyVesselDetails;
        /// <summary>
        /// Counts IsCheckedChanged events that must be ignored. OnAllVesselGroupCheckOrUncheck
        /// raises it before it changes ticks in code, and OnIsCheckedChanged lowers it by one for
        /// each event it ignores.
        /// </summary>
        private int _skipCheckCount = 0;
        /// <summary>
        /// Backing field for IsAllVessel. SetApplicableForAllVessels writes it directly so that the
        /// change handler does not run.
        /// </summary>
        private bool _isAllVessel = false;
        private bool _canSelectAllVessels = true;
        private bool _canSelectApplicableForAllVessels = true;
        /// <summary>
        /// Ticked tree values grouped by menu item type, read by OnVesselListFilterRequest for each
        /// grid row. It stays null until the first filter update, and while it is null every vessel
        /// passes the filter.
        /// </summary>
        private Dictionary<UserMenuItemType, List<string>> _filterMappingRequest;
        /// <summary>
        /// Copy of the grid's rows. UpdateVesselList fills it before the grid is narrowed to ticked
        /// vessels, and ClearAndUpdateVesselList uses it to restore the full list.
        /// </summary>
        protected CommonVesselMappingCollection _localVesselList;
        private List<UserMenuItemType> menuItemTypeExclusionList;
        private List<MarineVesselDetailResponseViewModel> _filterOfficesList;
        /// <summary>
        /// Flat list of the tree items ticked at present. New tree node mapping rows are built from
        /// it, and its count sets how many check events to skip.
        /// </summary>
        private List<CommonCheckableUserMenuItem> _selectedMenuItems;
        /// <summary>
        /// Each tuple holds the category, parent id and sub category of a saved tree node mapping.
        /// ExpandParentChildNodes uses these tuples to tick and expand the saved nodes while the
        /// tree loads.
        /// </summary>
        private List<Tuple<string, string, string>> _parentChildTupleList;
        /// <summary>
        /// Stays false in this class, so GetTopLevelVesselModuleNodeTree removes the top-level
        /// Vessel node from the service result.
        /// </summary>
        private bool _showAllVesselsGroup = false;
        /// <summary>
        /// Vessel ids passed in by the caller. OnVesselIdRequested reports them as selected only
        /// when the loaded mapping has no undeleted vessel rows.
        /// </summary>
        private List<string> _selectedVesIds;
        /// <summary>
        /// The setter runs OnIsAllVesselChanged only when the value actually changes, because Set
        /// returns false for an equal value. That handler changes checkability, unticks tree items,
        /// rebuilds both mapping lists and raises both events.
        /// </summary>
        public bool IsAllVessel
        {
            get { return _isAllVessel; }
            set
            {
                if (Set(() => IsAllVessel, ref _isAllVessel, value))
                {
                    OnIsAllVesselChanged();
                }
            }
        }
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        protected MarineVesselMappingDetailViewModel _vesselmappingDetails;
        public MarineVesselMappingDetailViewModel VesselMappingDetails
        {
            get { return _vesselmappingDetails; }
            set { Set(() => VesselMappingDetails, ref _vesselmappingDetails, value); }
        }


        private CommonVesselGroupItemsViewModel _vesselGroups;
        public CommonVesselGroupItemsViewModel VesselGroups
        {
            get { return _vesselGroups; }
            set { Set(() => VesselGroups, ref _vesselGroups, value); }
        }

        protected CommonVesselMappingCollection _vesselList;
        public CommonVesselMappingCollection VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }


        private SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> _selectedVesselGroups;
        public SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> SelectedVesselGroups
        {
            get { return _selectedVesselGroups; }
            set { Set(() => SelectedVesselGroups, ref _selectedVesselGroups, value); }
        }

        /// <summary>
        /// True while either the tree or the grid reports that it is busy.
        /// </summary>
        public bool IsBusyCustom
        {
            get { return _isBusyVesselGroup || _isBusyVesselDetails; }
        }

        private bool _showSelectedVessel;
        public bool ShowSelectedVessel
        {
            get { return _showSelectedVessel; }
            set { Set(() => ShowSelectedVessel, ref _showSelectedVessel, value); }
        }

        public bool CanSelectAllVessels
        {
            get { return _canSelectAllVessels; }
            set { Set(() => CanSelectAllVessels, ref _canSelectAllVessels, value); }
        }

        public bool CanSelectApplicableForAllVessels
        {
            get { return _canSelectApplicableForAllVessels; }
            set { Set(() => CanSelectApplicableForAllVessels, ref _canSelectApplicableForAllVessels, value); }
        }

        private RelayCommand _viewHideSelectedVesselCommand;
        /// <summary>
        /// The command is created on first use. CanViewHideSelectedVessel decides whether it can
        /// run, and RaiseCommandChanges asks for that check again after each selection change.
        /// </summary>
        public RelayCommand ViewHideSelectedVesselCommand
        {
            get { return _viewHideSelectedVesselCommand ?? (_viewHideSelectedVesselCommand = new RelayCommand(ViewHideSelectedVessel, CanViewHideSelectedVessel)); }
        }



        #region Constructor and Initialisation
        /// <summary>
        /// The order matters. The mapping detail and the grid collection are created before
        /// SubscribeVesselList attaches to the grid, and the local copy is created last. No data is
        /// loaded here: callers must invoke RefreshAsync.
        /// </summary>
        public CommonVesselTypeMapper(INavigationContext context, string sourceId, MarineVesselMapping sourceType, bool isInViewMode, bool isUpdateVersion, List<string> selectedVesselIds = null)
            : base(context)
        {
            _sourceId = sourceId;
            _sourceType = sourceType;
            IsViewMode = isInViewMode;
            _isUpdateVersion = isUpdateVersion;
            _selectedVesIds = selectedVesselIds;

            InitialiseVesselMappingDetails();
            InitialiseVesselList();
            SubscribeVesselList();
            InitialiseLocalVesselList();
        }

        public virtual async Task RefreshAsync()
        {
            await GetDetailsAsync();
        }

        /// <summary>
        /// Returns null when the source id is blank or when no row has changed. Only soft-deleted
        /// rows and rows without a key are included. For example, rows A (saved, kept), B (saved,
        /// deleted) and C (new, no key) give the list B and C. A list that has no changes is sent
        /// as null.
        /// </summary>
        protected VesselTypeMappingRequest GetVesselTypeMappingRequest()
        {
            VesselTypeMappingRequest request = null;
            if (!string.IsNullOrWhiteSpace(_sourceId) && (HasUpdatedTreeNodes() || HasUpdatedVessels()))
            {
                request = new VesselTypeMappingRequest()
                {
                    SourceId = _sourceId,
                    VlkIdSourceType = _sourceType.GetKeyValue(),
                    TreeNodeMappingList = HasUpdatedTreeNodes() ? _vesselmappingDetails.Entity.TreeNodeMappingList.Where(n => n.MtnIsDeleted || string.IsNullOrWhiteSpace(n.MtnId)).ToList() : null,
                    VesselMappingList = HasUpdatedVessels() ? _vesselmappingDetails.Entity.VesselMappingList.Where(v => v.MfmDeleted || string.IsNullOrWhiteSpace(v.MfmId)).ToList() : null
                };
            }
            return request;
        }

        /// <summary>
        /// Sets the flag and notifies bindings without running OnIsAllVesselChanged, so tree ticks,
        /// mapping lists and events stay as they are.
        /// </summary>
        public void SetApplicableForAllVessels(bool isAllVessel)
        {
            _isAllVessel = isAllVessel;
            RaisePropertyChanged(() => IsAllVessel);
        }

        #endregion


        #region Subscribe / Initialise Common VesselMappingList
        /// <summary>
        /// Attaches the grid's busy, selection and vessel-id-request handlers. Cleanup detaches
        /// them.
        /// </summary>
        private void SubscribeVesselList()
        {
            if (VesselList != null)
            {
                VesselList.IsBusyChanged += OnVesselListIsBusyChanged;
                VesselList.IsSelectedChanged += VesselListIsSelectedChanged;
                VesselList.VesselIdRequested += OnVesselIdRequested;
            }
        }

        private void InitialiseLocalVesselList()
        {
            if (_localVesselList == null)
            {
                _localVesselList = new CommonVesselMappingCollection(NavigationContext, _sourceId);
            }
        }

        /// <summary>
        /// Creates an empty detail that carries only the source id. GetMarineMappedVessel replaces
        /// it once the saved data is loaded.
        /// </summary>
        private void InitialiseVesselMappingDetails()
        {
            if (_vesselmappingDetails == null)
            {
                VesselMappingDetails = new MarineVesselMappingDetailViewModel(NavigationContext, false);
                VesselMappingDetails.Entity.SourceId = _sourceId;
            }
        }

        private void InitialiseVesselList()
        {
            if (_vesselList == null)
            {
                // The grid calls SetSelectedVesselList after each refresh. Its view filter is
                // OnVesselListFilterRequest, so UpdateVesseListFiltering only needs to refresh the
                // view.
                VesselList = new CommonVesselMappingCollection(NavigationContext, _sourceId)
                {
                    OnVesselListRefreshComplete = SetSelectedVesselList
                };
                VesselList.View.Filter = OnVesselListFilterRequest;
            }
        }

        /// <summary>
        /// Saved mappings load first, because OnVesselIdRequested during the grid refresh and
        /// SetParentChildTuple during tree setup both read VesselMappingDetails. The tree is built
        /// last.
        /// </summary>
        protected async Task GetDetailsAsync()
        {
            await GetMarineMappedVessel();
            if (_vesselList != null)
            {
                await VesselList.RefreshVesselDetailsAsync();
            }
            await GetTopLevelVesselModuleNodeTree();
        }

        /// <summary>
        /// The tuples are replaced on each refresh, so they always match the loaded saved
        /// mappings.
        /// </summary>
        private void SetParentChildTuple()
        {
            List<Tuple<string, string, string>> parentChildNodes = null;
            if (VesselMappingDetails != null && VesselMappingDetails.Entity != null
                && VesselMappingDetails.Entity.TreeNodeMappingList != null && VesselMappingDetails.Entity.TreeNodeMappingList.Any())
            {
                parentChildNodes = VesselMappingDetails.Entity.TreeNodeMappingList.Select(entity => new Tuple<string, string, string>(entity.VlkIdCategory, entity.ParentId, entity.MtnSubCategory)).ToList();
            }

            // The list is cleared before rows are added, so an empty or missing mapping leaves it
            // empty rather than holding tuples from an earlier load.
            if (_parentChildTupleList != null)
            {
                _parentChildTupleList.Clear();
            }
            if (parentChildNodes != null)
            {
                if (_parentChildTupleList == null)
                {
                    _parentChildTupleList = new List<Tuple<string, string, string>>();
                }
                _parentChildTupleList.AddRange(parentChildNodes);
            }
        }



        /// <summary>
        /// Called when we Mapped Vessel GRID has to indicate what are all the vessels have already been selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vesselIds"></param>
        private void OnVesselIdRequested(object sender, List<string> vesselIds)
        {
            // Undeleted saved vessel rows take priority, and the ids passed in by the caller are
            // used only when there are none. Ids are appended to the list that the grid passes in.
            if (VesselMappingDetails != null && VesselMappingDetails.Entity != null
                && VesselMappingDetails.Entity.VesselMappingList != null && VesselMappingDetails.Entity.VesselMappingList.Any(vessel => !vessel.MfmDeleted))
            {
                vesselIds.AddRange(VesselMappingDetails.Entity.VesselMappingList.Where(vessel => !vessel.MfmDeleted).Select(vessel => vessel.VesId).ToList());
            }
            else if (_selectedVesIds != null && _selectedVesIds.Any())
            {
                vesselIds.AddRange(_selectedVesIds);
            }
        }
        #endregion


        /// <summary>
        /// Makes the view/hide command ask again whether it can run, after a tick or a list change.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ViewHideSelectedVesselCommand != null)
            {
                ViewHideSelectedVesselCommand.RaiseCanExecuteChanged();
            }
        }

        #region Validate and Execute Save
        /// <summary>
        /// Rebuilds the tree node rows from _selectedMenuItems. Unsaved rows (without MtnId) are
        /// dropped and created again from the current ticks, so repeated calls do not pile up
        /// unsaved duplicates.
        /// </summary>
        public void UpdateTreeNodeMappingList()
        {
            if (VesselMappingDetails != null && VesselMappingDetails.Entity != null)
            {
                if (VesselMappingDetails.Entity.TreeNodeMappingList == null)
                {
                    VesselMappingDetails.Entity.TreeNodeMappingList = new List<MarineTreeNodeMappingResponse>();
                }
                VesselMappingDetails.Entity.TreeNodeMappingList = GetFinalListOfMappVesselGroupNode(VesselMappingDetails.Entity.TreeNodeMappingList);
            }
        }

        /// <summary>
        /// Rebuilds the vessel rows from the ticked grid vessels, in the same way as the tree rows,
        /// then updates the command and notifies listeners.
        /// </summary>
        public void UpdateVesselMappingList()
        {
            if (VesselMappingDetails != null && VesselMappingDetails.Entity != null)
            {
                if (VesselMappingDetails.Entity.VesselMappingList == null)
                {
                    VesselMappingDetails.Entity.VesselMappingList = new List<MarineVesselMappingResponse>();
                }
                VesselMappingDetails.Entity.VesselMappingList = GetFinalListOfVesselMappingList(VesselMappingDetails.Entity.VesselMappingList);
            }

            RaiseCommandChanges();
            RaiseExternalChanges();
        }

        /// <summary>
        /// A top-level item gives its own identifier as the category and null as the sub category.
        /// A child gives the top parent's identifier (or its parent's) as the category and its own
        /// identifier as the sub category. A null menu gives null.
        /// </summary>
        private MarineTreeNodeMappingResponse GetMarineTreeNodeMappingResponse(CommonCheckableUserMenuItem menu)
        {
            if (menu != null)
                return new MarineTreeNodeMappingResponse()
                {
                    MtnSourceId = _sourceId,
                    VlkIdSourceType = _sourceType.GetKeyValue(),
                    VlkIdCategory = menu.TopParentIdentifier ?? GetMenuItemIdentifier(menu.ParentRef ?? menu),
                    MtnSubCategory = GetMenuItemIdentifier(menu.ParentRef != null ? menu : null)
                };
            else return null;
        }


        /// <summary>
        /// Example: saved rows X (category A, no sub category) and Y (category B, sub category b1),
        /// with A and C ticked now. X stays undeleted, Y is marked deleted, and a new row for C
        /// without an MtnId is appended.
        /// </summary>
        private List<MarineTreeNodeMappingResponse> GetFinalListOfMappVesselGroupNode(List<MarineTreeNodeMappingResponse> treeNodeMappingList)
        {
            //This list will contain the existing entries, where the MtnId is not NULL
            List<MarineTreeNodeMappingResponse> updatedList = treeNodeMappingList.Where(enitiy => !string.IsNullOrWhiteSpace(enitiy.MtnId)).ToList();
            //This list will contain all the newly found CheckableMenuItem as MarineTreeNodeMappingResponse
            List<MarineTreeNodeMappingResponse> currentList = _selectedMenuItems != null && _selectedMenuItems.Any() ? _selectedMenuItems.Select(menu => GetMarineTreeNodeMappingResponse(menu)).ToList() : new List<MarineTreeNodeMappingResponse>();

            //Do a Soft Delete to the previous list of IDs if MtnId was not NULL with the current Checked Flow of MarineTreeNodeMappingResponse
            //If Element is Present in Current Flow, Leave it untoutched
            //If Element is Absent in Current Flow, Do a SOFT-DELETE by updating the MtnIsDeleted to TRUE
            DeletePreviousListIfNotPresentInCurrentList(updatedList, currentList);

            //Add the current Flow of Elements to the Pool of MarineTreeNodeMappingResponse where the reference is not present in the previous list
            AddCurrentToPrevListAndDeleteIfPresentInPrevList(updatedList, currentList);

            return updatedList;
        }


        /// <summary>
        /// Example: saved rows for V1 and V2, with V2 and V3 ticked now. V1 is marked deleted, V2
        /// stays undeleted, and a new row for V3 without an MfmId is appended.
        /// </summary>
        private List<MarineVesselMappingResponse> GetFinalListOfVesselMappingList(List<MarineVesselMappingResponse> vesselMappingList)
        {
            //This list will contain the existing entries, where the MfmId is not NULL
            List<MarineVesselMappingResponse> updatedList = vesselMappingList.Where(enitiy => !string.IsNullOrWhiteSpace(enitiy.MfmId)).ToList();
            //This list will contain all the selected vessels as MarineVesselMappingResponse
            List<MarineVesselMappingResponse> currentList = VesselList.Where(vessel => vessel.IsSelected.GetValueOrDefault()).Select(menu => new MarineVesselMappingResponse() { VesId = menu.VesselId }).ToList();

            //Do a Soft Delete to the previous list of IDs if MfmId was not NULL with the current Checked Flow of MarineVesselMappingResponse
            //If Element is Present in Current Flow, Leave it untoutched
            //If Element is Absent in Current Flow, Do a SOFT-DELETE by updating the MfmDeleted to TRUE

            DeletePreviousListIfNotPresentInCurrentList(updatedList, currentList);

            //Add the current Flow of Elements to the Pool of MarineVesselMappingResponse where the reference is not present in the previous list

            AddCurrentToPrevListAndDeleteIfPresentInPrevList(updatedList, currentList);
            return updatedList;
        }


        /// <summary>
        /// Appends each current row whose category and sub category pair is not already in the
        /// list. Object.Equals treats two null sub categories as equal, so a ticked top-level item
        /// matches its saved row. Rows already in the list keep their flags here.
        /// </summary>
        private void AddCurrentToPrevListAndDeleteIfPresentInPrevList(List<MarineTreeNodeMappingResponse> originalList, List<MarineTreeNodeMappingResponse> updatedList)
        {
            if (updatedList != null && originalList != null && updatedList.Any())
            {
                foreach (MarineTreeNodeMappingResponse item in updatedList)
                {
                    MarineTreeNodeMappingResponse entity = originalList.FirstOrDefault(x => Object.Equals(x.VlkIdCategory, item.VlkIdCategory) && Object.Equals(x.MtnSubCategory, item.MtnSubCategory));
                    if (entity == null)
                    {
                        originalList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Marks every existing entry as deleted or not, matching on category and sub category.
        /// When nothing is ticked the current list is empty, so every existing entry is marked
        /// deleted.
        /// </summary>
        private void DeletePreviousListIfNotPresentInCurrentList(List<MarineTreeNodeMappingResponse> originalList, List<MarineTreeNodeMappingResponse> updatedListing)
        {
            if (updatedListing != null && originalList != null && originalList.Any())
            {
                foreach (MarineTreeNodeMappingResponse item in originalList)
                {
                    // String == treats null as equal to null, so top-level rows with no sub
                    // category match the ticked top-level item.
                    MarineTreeNodeMappingResponse deviceTypeEntity = updatedListing.FirstOrDefault(x => x.VlkIdCategory == item.VlkIdCategory && x.MtnSubCategory == item.MtnSubCategory);
                    if (deviceTypeEntity != null)
                    {
                        item.MtnIsDeleted = false;
                    }
                    else
                    {
                        item.MtnIsDeleted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Appends each ticked vessel whose VesId is not already in the previous list. A ticked
        /// vessel that is already present is not added a second time.
        /// </summary>
        private void AddCurrentToPrevListAndDeleteIfPresentInPrevList(List<MarineVesselMappingResponse> previousList, List<MarineVesselMappingResponse> currentList)
        {
            if (currentList != null && previousList != null && currentList.Any())
            {
                foreach (MarineVesselMappingResponse item in currentList)
                {
                    MarineVesselMappingResponse entity = previousList.FirstOrDefault(x => Object.Equals(x.VesId, item.VesId));
                    if (entity != null)
                    {
                        item.MfmDeleted = false;
                    }
                    if (entity == null)
                    {
                        previousList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Saved vessel rows are marked deleted when their VesId is no longer ticked, and undeleted
        /// when it is ticked. The caller passes only rows that have an MfmId, so every matched row
        /// takes the undelete branch. An empty current list marks every row deleted.
        /// </summary>
        private void DeletePreviousListIfNotPresentInCurrentList(List<MarineVesselMappingResponse> previousList, List<MarineVesselMappingResponse> currentList)
        {
            if (currentList != null && previousList != null && previousList.Any())
            {
                foreach (MarineVesselMappingResponse item in previousList)
                {
                    MarineVesselMappingResponse entity = currentList.FirstOrDefault(x => Object.Equals(x.VesId, item.VesId));
                    if (entity == null)
                    {
                        item.MfmDeleted = true;
                    }
                    else if (entity != null && !string.IsNullOrWhiteSpace(item.MfmId))
                    {
                        item.MfmDeleted = false;
                    }
                }
            }
        }
        #endregion


        #region VesselGroup Details which comes inside the left side of the Page (PreDefined Structure)
        /// <summary>
        /// A cancelled call leaves the response null, and InitVesselGroups still runs but adds no
        /// items. Busy is removed in finally, so it is cleared even when the service call throws.
        /// </summary>
        private async Task GetTopLevelVesselModuleNodeTree()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<UserMenuItem> response = null;
            try
            {
                response = await VMService.DataService.MaintainerService.GetTopLevelVesselModuleNodeTree(token);
            }
            catch (OperationCanceledException)
            {
                ;
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only the first Vessel-type top node is removed.
            if (!_showAllVesselsGroup && response != null && response.Any(x => x.UserMenuItemType == UserMenuItemType.Vessel))
            {
                response.Remove(response.FirstOrDefault(x => x.UserMenuItemType == UserMenuItemType.Vessel));
            }
            InitVesselGroups(response);
        }

        /// <summary>
        /// The tuples are rebuilt from the saved mapping before items are added, and StartExpanding
        /// runs last, so it can find the added items by identifier.
        /// </summary>
        private void InitVesselGroups(List<UserMenuItem> topLevelTreeItems)
        {
            SetParentChildTuple();
            InitialiseVesselGroups();
            SubscribeVesselGroups();
            AddTopTreeItemsToVesselGroups(topLevelTreeItems);
            StartExpanding();
        }

        /// <summary>
        /// Returns with nothing added when the tree or the response is null. After adding, every
        /// item is left unticked, and the tree is made non-checkable if the mapping applies to all
        /// vessels.
        /// </summary>
        private void AddTopTreeItemsToVesselGroups(List<UserMenuItem> topLevelTreeItems)
        {
            if (_vesselGroups == null || topLevelTreeItems == null)
            {
                return;
            }
            VesselGroups.AddRange(topLevelTreeItems.Select(userMenu => new CommonCheckableUserMenuItem(userMenu, !IsViewMode, NavigationContext)));

            foreach (var item in VesselGroups)
            {
                if (item.MenuItem.UserMenuItemType.Equals(UserMenuItemType.Vessel) && VesselMappingDetails != null && VesselMappingDetails.Entity.TreeNodeMappingList == null)
                {
                    item.UpdateIsCheckedInternally(true);
                }
                else
                {
                    item.UpdateIsCheckedInternally(false);
                }
            }
            VesselGroups.ToList().ForEach(x => x.UpdateIsCheckedInternally(false));
            if (_isAllVessel)
            {
                VesselGroups.SetIsCheckable(!_isAllVessel);
            }
        }

        private void InitialiseVesselGroups()
        {
            // The tree collection is created only once and is reused on later refreshes.
            if (_vesselGroups == null)
            {
                VesselGroups = new CommonVesselGroupItemsViewModel(NavigationContext);
            }
        }

        private void SubscribeVesselGroups()
        {
            if (_vesselGroups != null)
            {
                VesselGroups.IsCheckedChanged += OnIsCheckedChanged;
                VesselGroups.ActualChildItemsAdded += OnActualChildItemsAdded;
                VesselGroups.IsBusyChanged += VesselGroupsIsBusyChanged;
            }
        }
        #endregion



        /// <summary>
        /// Reads the busy state of all tree items and updates the combined busy flag.
        /// </summary>
        private void VesselGroupsIsBusyChanged(object sender, EventArgs e)
        {
            if (VesselGroups != null)
            {
                _isBusyVesselGroup = VesselGroups.IsAnyBusy();
                RaisePropertyChanged(() => IsBusyCustom);
            }
        }

        /// <summary>
        /// Copies the grid's busy state into the combined flag.
        /// </summary>
        private void OnVesselListIsBusyChanged(object sender, EventArgs e)
        {
            if (VesselList != null)
            {
                _isBusyVesselDetails = VesselList.IsBusy;
                RaisePropertyChanged(() => IsBusyCustom);
            }
        }

        /// <summary>
        /// Need to find the correct identifier of MenuItem mostly for the VesselType, as well as for any custom Enum from CommonCheckableUserMenuItem
        /// </summary>
        /// <param name="menuItem"></param>
        /// <returns>identifier for the CommonCheckableUserMenuItem </returns>
        private string GetMenuItemIdentifier(CommonCheckableUserMenuItem menuItem)
        {
            //Considering the menuItem = NULL to be Vessel Indicator
            if (menuItem != null && menuItem.MenuItem != null && string.IsNullOrWhiteSpace(menuItem.MenuItem.Identifier))
            {
                // An item without an identifier uses the key value of its menu item type instead.
                // For example, a Vessel-type node yields the key value of UserMenuItemType.Vessel.
                return menuItem.MenuItem.UserMenuItemType.GetKeyValue();
            }
            else if (menuItem != null && menuItem.MenuItem != null)
            {
                return menuItem.MenuItem.Identifier;
            }
            return null;

        }


        /// <summary>
        /// Expansion and the later filter and command refresh run only when saved tree mappings
        /// exist.
        /// </summary>
        private void StartExpanding()
        {
            if (_parentChildTupleList != null && _parentChildTupleList.Any())
            {
                ExpandParentChildNodes();
                OnInitialisingCompleted();
            }
        }

        /// <summary>
        /// With no source, each top-level tuple is handled. A tuple with no parent and no sub
        /// category means the top item itself was saved, so that item is ticked. Otherwise the item
        /// is set to indeterminate (null) and expanded, so its children can be matched when
        /// OnActualChildItemsAdded calls back with it. For example, tuple (A, null, s) expands A,
        /// then ticks s under A, and tuple (A, p, s) expands A, then p, then ticks s under p.
        /// </summary>
        private void ExpandParentChildNodes(CommonCheckableUserMenuItem source = null)
        {
            if (source == null)
            {
                foreach (var parentMenu in _parentChildTupleList.Where(x => x.Item1 != null))
                {
                    CommonCheckableUserMenuItem sourceMenu = VesselGroups.FindMenuItem(parentMenu.Item1);
                    if (sourceMenu != null && !sourceMenu.IsDummyItem)
                    {
                        if (parentMenu.Item2 == null && parentMenu.Item3 == null)
                        {
                            sourceMenu.UpdateIsCheckedInternally(true);
                            UpdateVesseListFiltering();
                        }
                        else
                        {
                            sourceMenu.UpdateIsCheckedInternally(null);
                            sourceMenu.IsExpanded = true;
                        }
                    }
                }

            }
            else if (source.MenuItem != null)
            {
                if (source.ParentRef == null)
                {
                    // For a top-level source, a tuple for this category that has a parent id
                    // expands the child with that id. A tuple without a parent id ticks the child
                    // named by its sub category directly.
                    foreach (var checkTuple in _parentChildTupleList.Where(x => x.Item3 != null && x.Item1 == source.MenuItem.Identifier))
                    {
                        if (checkTuple.Item2 != null)
                        {
                            CommonCheckableUserMenuItem child = source.ChildItems.FindMenuItem(checkTuple.Item2);
                            if (child != null && !child.IsDummyItem)
                            {
                                child.UpdateIsCheckedInternally(null);
                                child.IsExpanded = true;
                            }
                        }
                        else
                        {
                            CommonCheckableUserMenuItem subChild = source.ChildItems.FindMenuItem(checkTuple.Item3);
                            if (subChild != null && !subChild.IsDummyItem)
                            {
                                subChild.UpdateIsCheckedInternally(true);
                                UpdateVesseListFiltering();
                            }
                        }
                    }
                }
                else
                {
                    // For a second-level source, tuples whose parent id equals this item's
                    // identifier tick the child named by their sub category.
                    foreach (var checkTuple in _parentChildTupleList.Where(x => x.Item2 != null && x.Item3 != null && x.Item2 == source.MenuItem.Identifier))
                    {
                        CommonCheckableUserMenuItem child = source.ChildItems.FindMenuItem(checkTuple.Item3);
                        if (child != null && !child.IsDummyItem)
                        {
                            child.UpdateIsCheckedInternally(true);
                            UpdateVesseListFiltering();
                        }
                    }
                }
            }
        }

        private void OnActualChildItemsAdded(object sender, CommonCheckableUserMenuItem source)
        {
            // Dummy items are skipped, so only real children are matched against the saved tuples.
            if (source != null && !source.IsDummyItem)
            {
                ExpandParentChildNodes(source);
            }
        }

        /// <summary>
        /// While the skip count is above zero, the event only lowers the count and raises
        /// ExternalChanges. Otherwise the ticked list is read again, conflicting ticks are cleared,
        /// the tree rows are rebuilt and the grid is re-filtered. The screen is marked dirty only
        /// for a change that has a source item.
        /// </summary>
        private void OnIsCheckedChanged(object sender, CommonCheckableUserMenuItem source)
        {
            if (!CanSkipCheck() && VesselGroups != null)
            {
                _selectedMenuItems = VesselGroups.GetFlatListOfCheckedMenuItems();
                OnAllVesselGroupCheckOrUncheck(source);

                if (VesselGroups != null)
                {
                    /// Call this to Stop Setting the IsDirty , because of the auto selection code
                    if (!IsViewMode && source != null)
                    {
                        AddIsDirty();
                    }
                    UpdateTreeNodeMappingList();
                }

                UpdateVesseListFiltering();

                if (source != null)
                {
                    AddIsDirty();
                }
                RaiseCommandChanges();
            }
            // Each skipped event uses up one count here.
            if (CanSkipCheck())
            {
                RemoveSkipCheck();
            }
            RaiseExternalChanges();
        }

        /// <summary>
        /// The saved groups are ticked again: the ticked list, the vessel filter and the commands
        /// follow them.
        /// </summary>
        private void OnInitialisingCompleted()
        {
            if (VesselGroups != null)
            {
                _selectedMenuItems = VesselGroups.GetFlatListOfCheckedMenuItems();
            }
            UpdateVesseListFiltering();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A vessel was ticked or unticked: the vessel mappings follow the selection, and the
        /// screen is marked dirty for a user change outside view mode.
        /// </summary>
        private void VesselListIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateVesselMappingList();
            if (!IsViewMode)
            {
                AddIsDirty();
            }
            RaiseCommandChanges();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Reads the current filter from the tree and runs the grid's filter again over every row.
        /// </summary>
        private void UpdateVesseListFiltering()
        {
            if (VesselGroups != null)
            {
                _filterMappingRequest = VesselGroups.GetFilterRequest();
            }
            VesselList.View.Refresh();
        }

        private bool CanSkipCheck()
        {
            return _skipCheckCount > 0;
        }

        private void AddSkipCheck()
        {
            _skipCheckCount++;
        }

        private void RemoveSkipCheck()
        {
            _skipCheckCount--;
        }

        /// <summary>
        /// Adds one skip for each check event expected from a bulk tick change.
        /// </summary>
        private void AddSkipCheck(int skipCount)
        {
            for (int a = 0; a < skipCount; a++)
            {
                AddSkipCheck();
            }
        }

        /// <summary>
        /// Ticking a non-Vessel group unticks the Vessel group (with one skip) and clears the
        /// all-vessels flag. Ticking the Vessel group while other items are ticked, or any call
        /// while the all-vessels flag is on, calls SetIsChecked after adding skips equal to the
        /// ticked count minus one. For example, 3 ticked items add 2 skips. OnIsAllVesselChanged
        /// passes null, and then only the last branch can apply.
        /// </summary>
        protected void OnAllVesselGroupCheckOrUncheck(CommonCheckableUserMenuItem source)
        {
            // An IsChecked of null counts as unticked here, so indeterminate items take neither of
            // the first two branches.
            if (source != null && Convert.ToBoolean(source.IsChecked) && source.MenuItem != null && source.MenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                if (VesselGroups != null && VesselGroups.Any(menu => menu.MenuItem.UserMenuItemType == UserMenuItemType.Vessel))
                {
                    CommonCheckableUserMenuItem vesselItem = VesselGroups.First(menu => menu.MenuItem.UserMenuItemType == UserMenuItemType.Vessel);
                    AddSkipCheck();
                    vesselItem.IsChecked = false;
                    // When the flag was true, setting it false runs OnIsAllVesselChanged, which
                    // rebuilds the lists again.
                    IsAllVessel = false;
                }
            }
            else if (source != null && Convert.ToBoolean(source.IsChecked) && source.MenuItem != null && source.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                if (_selectedMenuItems != null && _selectedMenuItems.Count > 1)
                {
                    AddSkipCheck(_selectedMenuItems.Count - 1);
                    VesselGroups.SetIsChecked(new List<CommonCheckableUserMenuItem>() { source }, false);
                }
            }
            else if (IsAllVessel)
            {
                if (_selectedMenuItems != null && _selectedMenuItems.Count > 1)
                {
                    AddSkipCheck(_selectedMenuItems.Count - 1);
                    VesselGroups.SetIsChecked(new List<CommonCheckableUserMenuItem>() { source }, false);
                }
            }
        }




        /// <summary>
        /// The command is enabled when the grid has rows and either the selected-only view is on,
        /// so it can be turned off, or at least one vessel is ticked.
        /// </summary>
        private bool CanViewHideSelectedVessel()
        {
            return VesselList != null && VesselList.Any() && (ShowSelectedVessel || VesselList.Any(x => x.IsSelected == true));
        }

        /// <summary>
        /// Turns the selected-only view on or off, then swaps the grid contents and updates the
        /// command.
        /// </summary>
        private void ViewHideSelectedVessel()
        {
            ShowSelectedVessel = !ShowSelectedVessel;
            RaisePropertyChanged(() => ShowSelectedVessel);
            ClearAndUpdateVesselList();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Turning the view on copies the grid and narrows it to ticked vessels. Turning it off
        /// restores the copy, sorted by vessel name.
        /// </summary>
        protected void ClearAndUpdateVesselList()
        {
            if (ShowSelectedVessel)
            {
                UpdateVesselList();
            }
            else if (_vesselList != null && _localVesselList != null)
            {
                VesselList.Clear();
                VesselList.AddRange(_localVesselList.OrderBy(x => x.VesselName));
            }
        }

        /// <summary>
        /// Copies every grid row into the local list, then keeps only the ticked vessels, sorted by
        /// name. Nothing happens when the grid is empty.
        /// </summary>
        private void UpdateVesselList()
        {
            if (_localVesselList != null && VesselList != null && VesselList.Any())
            {
                _localVesselList.Clear();
                _localVesselList.AddRange(VesselList);
                VesselList.Clear();
                VesselList.AddRange(_localVesselList.Where(x => x.IsSelected == true).OrderBy(y => y.VesselName));
            }
        }

        /// <summary>
        /// Copies the grid rows into the local list without narrowing the grid.
        /// </summary>
        protected void FillLocalList()
        {
            if (_localVesselList != null && VesselList != null && VesselList.Any())
            {
                _localVesselList.Clear();
                _localVesselList.AddRange(VesselList);
            }
        }

        /// <summary>
        /// Each of the four groups starts unknown (null), and a group present in the request
        /// becomes true if any of its values matches the vessel. Offshore and on-land offices share
        /// one group, and vessel type and sub type share another. A group with no ticks counts as a
        /// match. For example, with Client c1 and Flag f2 ticked, a vessel with client c1 and flag
        /// f3 is hidden. A null item and the selected-only view let every row pass.
        /// </summary>
        private bool OnVesselListFilterRequest(object item)
        {
            Dictionary<UserMenuItemType, bool?> matchCheckList = new Dictionary<UserMenuItemType, bool?>() { { UserMenuItemType.OfficeOffshore, null }, { UserMenuItemType.Client, null }, { UserMenuItemType.Flag, null }, { UserMenuItemType.VesselType, null } };
            if (item != null && !ShowSelectedVessel)
            {
                // The cast requires every grid item to be a MarineVesselDetailResponseViewModel.
                MarineVesselDetailResponseViewModel vessel = (MarineVesselDetailResponseViewModel)item;
                if (_filterMappingRequest != null && _filterMappingRequest.Any())
                {
                    foreach (var typeGroup in _filterMappingRequest)
                    {
                        switch (typeGroup.Key)
                        {
                            case UserMenuItemType.OfficeOffshore:
                                matchCheckList[UserMenuItemType.OfficeOffshore] = matchCheckList[UserMenuItemType.OfficeOffshore].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.OfficeId);
                                break;
                            case UserMenuItemType.OfficeOnLand:
                                matchCheckList[UserMenuItemType.OfficeOffshore] = matchCheckList[UserMenuItemType.OfficeOffshore].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.FleetId);
                                break;
                            case UserMenuItemType.VesselType:
                                matchCheckList[UserMenuItemType.VesselType] = matchCheckList[UserMenuItemType.VesselType].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.VesGenTypeId);
                                break;
                            case UserMenuItemType.VesselSubType:
                                matchCheckList[UserMenuItemType.VesselType] = matchCheckList[UserMenuItemType.VesselType].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.VtyId);
                                break;
                            case UserMenuItemType.Client:
                                matchCheckList[UserMenuItemType.Client] = matchCheckList[UserMenuItemType.Client].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.ClientId);
                                break;
                            case UserMenuItemType.Flag:
                                matchCheckList[UserMenuItemType.Flag] = matchCheckList[UserMenuItemType.Flag].GetValueOrDefault() || typeGroup.Value.Contains(vessel.Entity.Flag);
                                break;
                        }
                    }
                }
            }
            return matchCheckList[UserMenuItemType.OfficeOffshore].GetValueOrDefault(true) && matchCheckList[UserMenuItemType.VesselType].GetValueOrDefault(true) && matchCheckList[UserMenuItemType.Client].GetValueOrDefault(true) && matchCheckList[UserMenuItemType.Flag].GetValueOrDefault(true);

        }

        /// <summary>
        /// Runs after each grid refresh. In view mode the grid is switched to the selected-only
        /// list. When the all-vessels flag is on, the grid becomes non-checkable and its selected
        /// count is set to zero.
        /// </summary>
        private void SetSelectedVesselList()
        {
            if (IsViewMode)
            {
                ShowSelectedVessel = true;
                UpdateVesselList();

            }
            else if (_isAllVessel)
            {
                VesselList.SetIsCheckable(!_isAllVessel);
                VesselList.SelectedVesselsCount = 0;
            }
            RaiseCommandChanges();

        }

        #region Populate Current Selected Values of MappedToVessel
        /// <summary>
        /// No service call is made when the source id is blank. A null or cancelled result gives an
        /// empty detail, so VesselMappingDetails is replaced on every call.
        /// </summary>
        private async Task GetMarineMappedVessel()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            MarineVesselMappingRequest request = GetMarineVesselMappingRequest();
            MarineVesselMappingDetail result = null;
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.SSMarineAPI.GetMarineMappedVessel(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                ;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                VesselMappingDetails = new MarineVesselMappingDetailViewModel(result, NavigationContext);
            }
            else
            {
                VesselMappingDetails = new MarineVesselMappingDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Returns null when the source id is blank, which makes GetMarineMappedVessel skip the
        /// service call.
        /// </summary>
        private MarineVesselMappingRequest GetMarineVesselMappingRequest()
        {
            if (!string.IsNullOrWhiteSpace(_sourceId))
            {
                MarineVesselMappingRequest request = new MarineVesselMappingRequest()
                {
                    SourceId = _sourceId,
                    VlkIdSourceType = _sourceType.GetKeyValue(),
                };
                return request;
            }
            return null;
        }
        #endregion

        #region Validate and Execute Save
        /// <summary>
        /// Sets the source id first, so the request built by the overload below carries it.
        /// </summary>
        public async Task<UpdateResponse<bool>> ExecuteSave(string sourceId)
        {
            _sourceId = sourceId;
            return await ExecuteSave();
        }

        /// <summary>
        /// Returns null when validation fails, when no row has changed (the request is null) or
        /// when the call is cancelled; otherwise it returns the service response. The keys are
        /// cleared before the request is built, so in an update version every row counts as changed
        /// and is sent.
        /// </summary>
        public async Task<UpdateResponse<bool>> ExecuteSave()
        {
            UpdateResponse<bool> response = null;
            if (Validate())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();

                if (_isUpdateVersion)
                {
                    RemovePrimaryKeys();
                }

                var token = CreateCurrentCancelationToken();
                VesselTypeMappingRequest request = GetVesselTypeMappingRequest();
                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.SSMarineAPI.SaveVesselTypeMapping(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    ;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return response;
        }

        /// <summary>
        /// With MfmId and MtnId cleared, HasUpdatedVessels and HasUpdatedTreeNodes are true for any
        /// non-empty list.
        /// </summary>
        public void RemovePrimaryKeys()
        {
            if (_vesselmappingDetails != null && _vesselmappingDetails.Entity != null)
            {
                if (_vesselmappingDetails.Entity.VesselMappingList != null)
                {
                    _vesselmappingDetails.Entity.VesselMappingList.ForEach(x => x.MfmId = null);
                }
                if (_vesselmappingDetails.Entity.TreeNodeMappingList != null)
                {
                    _vesselmappingDetails.Entity.TreeNodeMappingList.ForEach(x => x.MtnId = null);
                }
            }

        }

        /// <summary>
        /// True when any tree row is soft-deleted or has not been saved yet.
        /// </summary>
        public bool HasUpdatedTreeNodes()
        {
            return _vesselmappingDetails != null && _vesselmappingDetails.Entity != null
                && _vesselmappingDetails.Entity.TreeNodeMappingList != null && _vesselmappingDetails.Entity.TreeNodeMappingList.Any(n => n.MtnIsDeleted || string.IsNullOrWhiteSpace(n.MtnId));
        }

        /// <summary>
        /// True when any vessel row is soft-deleted or has not been saved yet.
        /// </summary>
        public bool HasUpdatedVessels()
        {
            return _vesselmappingDetails != null && _vesselmappingDetails.Entity != null
                && _vesselmappingDetails.Entity.VesselMappingList != null && _vesselmappingDetails.Entity.VesselMappingList.Any(v => v.MfmDeleted || string.IsNullOrWhiteSpace(v.MfmId));
        }
        #endregion

        protected void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }


        private void OnIsAllVesselChanged()
        {
            //Set the IsCheckable TRUE/FALSE depending on the All Vessel Flag. This will help in hiding the Header in View Mode
            VesselGroups.SetIsCheckable(!_isAllVessel);
            VesselList.SetIsCheckable(!_isAllVessel);
            //Selected Count to be zero when All Vessel is Checked
            VesselList.SelectedVesselsCount = 0;
            //Un-check any other Child Items
            OnAllVesselGroupCheckOrUncheck(null);
            //Refresh the TreeNodeMappingList
            UpdateTreeNodeMappingList();
            //Refresh the VesselMappingList
            UpdateVesselMappingList();
            UpdateSelectAllVesselsEnability();
            // Listeners are notified only after both mapping lists have been rebuilt and the
            // select-all state has been updated.
            RaiseExternalChanges();
            RaiseOnApplicableForAllVesselsFlagChanged();
        }

        /// <summary>
        /// Ticking all vessels is offered only while the mapping can be edited and is not already
        /// applicable for all vessels.
        /// </summary>
        private void UpdateSelectAllVesselsEnability()
        {
            CanSelectAllVessels = !IsViewMode && !IsAllVessel;
        }

        private void RaiseOnApplicableForAllVesselsFlagChanged()
        {
            if (OnApplicableForAllVesselsFlagChanged != null)
            {
                OnApplicableForAllVesselsFlagChanged();
            }
        }

        /// <summary>
        /// Detaches the handlers added by SubscribeVesselList and SubscribeVesselGroups, cleans up
        /// and releases the collections, and clears both outward delegates. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselMappingDetails != null)
            {
                VesselMappingDetails = null;
            }

            if (VesselList != null)
            {
                VesselList.IsBusyChanged -= OnVesselListIsBusyChanged;
                VesselList.VesselIdRequested -= OnVesselIdRequested;
                VesselList.OnSelectedItemsChanged -= RaiseCommandChanges;
                VesselList.IsSelectedChanged -= VesselListIsSelectedChanged;
                VesselList.Cleanup();
                VesselList = null;
            }
            if (VesselGroups != null)
            {
                _vesselGroups.IsCheckedChanged -= OnIsCheckedChanged;
                _vesselGroups.ActualChildItemsAdded -= OnActualChildItemsAdded;
                _vesselGroups.IsBusyChanged -= VesselGroupsIsBusyChanged;
                _vesselGroups.Cleanup();
                _vesselGroups = null;
            }
            if (_selectedMenuItems != null)
            {
                _selectedMenuItems.Clear();
                _selectedMenuItems = null;
            }
            if (_parentChildTupleList != null)
            {
                _parentChildTupleList.Clear();
                _parentChildTupleList = null;
            }
            if (SelectedVesselGroups != null)
            {
                SelectedVesselGroups.Cleanup();
                SelectedVesselGroups = null;
            }
            if (_localVesselList != null)
            {
                _localVesselList.Cleanup();
                _localVesselList = null;
            }

            _viewHideSelectedVesselCommand = null;
            ExternalChanges = null;
            OnApplicableForAllVesselsFlagChanged = null;
            base.Cleanup();
        }


        /// <summary>
        /// Setting this changes the id used by later loads and saves, but it does not reload any
        /// data.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}
