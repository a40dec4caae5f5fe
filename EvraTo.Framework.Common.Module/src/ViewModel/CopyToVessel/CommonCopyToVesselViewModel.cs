/*
 * Lets the user pick vessel groups in a checkable tree and single vessels in a filtered list, and
 * writes both choices back into the shared campaign entity's tree-node and vessel mapping lists.
 * Construction starts an async fetch of the top-level tree. InitVesselGroups then expands each
 * group that has saved child mappings, OnActualChildItemsAdded records each loaded group, and
 * OnExpandingCompleted restores the saved checks. While _isInitialising is set, OnIsCheckedChanged
 * ignores check changes; after that, each change rebuilds the selection snapshot, the tree mapping
 * list, the vessel details and the list filter. A skip counter lets check changes made in code
 * pass through OnIsCheckedChanged without being treated as user edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.RTMomt;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.CopyToVessel
{
    public partial class CommonCopyToVesselViewModel : BaseViewModel
    {
        #region Public Members

        /// <summary>
        /// Called by RaiseCommandChanges after selection, list or validation changes so the host
        /// can react; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// Distinct category ids that have at least one saved sub-category mapping; these groups
        /// must be expanded and their children loaded before saved child checks can be restored.
        /// </summary>
        private List<string> _parentIds;

        /// <summary>
        /// Ids of groups whose real child items have arrived during initialisation; once it covers
        /// _parentIds, expansion counts as complete. An id is added only once.
        /// </summary>
        private List<string> _parentIdsExpandCompletd;

        /// <summary>
        /// Saved (category, sub-category) pairs; a blank second item means the whole category was
        /// mapped.
        /// </summary>
        private List<Tuple<string, string>> _parentChildIdPairs;

        /// <summary>
        /// Flat snapshot of checked tree items taken from VesselGroups; it feeds the tree-node
        /// mapping merge and the skip count used when the all-vessels group is checked.
        /// </summary>
        private List<CommonCheckableUserMenuItem> _selectedMenuItems;

        /// <summary>
        /// Filter ids per menu item type, rebuilt from VesselGroups after check changes and read by
        /// OnVesselListFilterRequest for each vessel.
        /// </summary>
        private Dictionary<UserMenuItemType, List<string>> _filterMappingRequest;

        /// <summary>
        /// Holds the full vessel list while the selected-only view is shown, so it can be put back
        /// when the toggle is turned off.
        /// </summary>
        private CopyToVesselItemCollection _localVesselList;

        private DrillCampaignMaintainerViewModel _sharedObject;

        private bool _isViewMode;

        #region New Vessel Group Structure

        private CommonVesselGroupItemsViewModel _vesselGroups;

        private CopyToVesselItemCollection _vesselList;

        private bool _isBusyVesselGroup;

        private bool _isBusyVesselDetails;

        private SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> _selectedVesselGroups;

        private bool _showSelectedVessel;

        private string _campaignOverdueMessage;

        #endregion New Vessel Group Structure

        private RelayCommand _viewHideSelectedVesselCommand;

        #endregion Private Members

        #region Public Properties

        #region New Vessel Group Structure

        #endregion New Vessel Group Structure

        #endregion Public Properties
        /// <summary>
        /// The two busy flags are set by their own busy handlers, and each handler raises change
        /// for this property.
        /// </summary>
        public bool IsBusyCustom
        {
            get { return _isBusyVesselGroup || _isBusyVesselDetails; }
        }
        #region Additional Initialisation

        /// <summary>
        /// True while saved checks are being restored; OnIsCheckedChanged does nothing and
        /// OnActualChildItemsAdded tracks loaded groups only while it is set.
        /// </summary>
        private bool _isInitialising = false;

        /// <summary>
        /// Number of upcoming OnIsCheckedChanged calls to ignore because they come from checks
        /// changed in code; each ignored call takes one off.
        /// </summary>
        private int _skipCheckCount = 0;

        #endregion Additional Initialisation

        #region Additional Behaviour

        private bool _isTabEnabled = true;

        #region Additional Commands

        /// <summary>
        /// Created on first read; can execute only when the vessel list has items and either the
        /// selected-only view is on or at least one vessel is ticked.
        /// </summary>
        public RelayCommand ViewHideSelectedVesselCommand
        {
            get { return _viewHideSelectedVesselCommand ?? (_viewHideSelectedVesselCommand = new RelayCommand(ViewHideSelectedVessel, CanViewHideSelectedVessel)); }
        }

        #endregion Additional Commands

        #endregion Additional Behaviour


        /// <summary>
        /// The tree fetch is started but not awaited, so construction returns before any groups
        /// exist; InitVesselGroups runs when the response arrives, and a cancelled fetch passes
        /// null so the tree is built without top-level items.
        /// </summary>
        public CommonCopyToVesselViewModel(INavigationContext context, Action externalChanges)
            : base(context)
        {
                SharedObject = null;
                CampaignOverdueMessage = "Since the campaign has already expired " +
                        "and a new vessel is mapped then " +
                        "in the vessel dashboard it will show as overdue.";
                ExternalChanges = externalChanges;

                #region SharedObject PropertyChanged

                if (SharedObject != null)
                    SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;

                #endregion SharedObject PropertyChanged
                VesselList = new CopyToVesselItemCollection(base.NavigationContext);

                #region New Vessel Group Structure

                // DcdId is the campaign's id when one is set and not blank, otherwise null.
                VesselList.DcdId = (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DcdId)) ? SharedObject.DcdId : null;
                // Every item in the view goes through OnVesselListFilterRequest; the filter reads
                // _filterMappingRequest, so View.Refresh is needed each time that is rebuilt.
                VesselList.View.Filter = new Predicate<object>(OnVesselListFilterRequest);
                _localVesselList = new CopyToVesselItemCollection(base.NavigationContext);
                if (VesselList != null)
                {
                    // List reloads rebuild the group headers, busy changes feed IsBusyCustom, a
                    // tick merges the selection into the campaign, and vessel id requests are
                    // answered from the saved mappings.
                    VesselList.CollectionChanged += OnVesselListCollectionChanged;
                    VesselList.CollectionRangeChanged += OnVesselListCollectionRangeChanged;
                    VesselList.IsBusyChanged += OnVesselListIsBusyChanged;
                    VesselList.IsSelectedChanged += VesselListIsSelectedChanged;
                    VesselList.VesselIdRequested += OnVesselIdRequested;
                }
                // Saved tree mappings become (CategoryId, SubCategoryId) pairs; the list stays
                // null when the campaign has none, which InitVesselGroups treats as nothing to
                // restore.
                List<Tuple<string, string>> parentChildIdPairs = null;
                if (SharedObject != null && SharedObject.Entity != null &&
                    SharedObject.Entity.TreeNodeMappingList != null &&
                    SharedObject.Entity.TreeNodeMappingList.Any())
                {
                    parentChildIdPairs = SharedObject.Entity.TreeNodeMappingList.Select(
                        entity =>
                            new Tuple<string, string>(entity.CategoryId, entity.SubCategoryId)).ToList();
                }
                // Any earlier token is released before a fresh one is made for this fetch.
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();
                var task = FetchDcTopLevelVesselNodeTreeAsync(
                    cancellationToken, topLevelTreeItems => InitVesselGroups(topLevelTreeItems, parentChildIdPairs));

                #endregion New Vessel Group Structure
        }

        public CommonCopyToVesselViewModel()
             : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) //Use this for Data Design Mode
        {
            if (IsInDesignMode)
            {
            }
        }


        #region Public Methods

        /// <summary>
        /// Only IsSelected equal to true counts, so a null tick is treated as unticked; the result
        /// is ordered by vessel name and is null once the list has been cleaned up.
        /// </summary>
        public List<MappingVesselDetailsViewModel> GetSelectedVessels()
        {
            if (_vesselList != null)
            {
                return _vesselList.Where(x => x.IsSelected == true).Select(x => x).OrderBy(y => y.VesselName).ToList();
            }
            return null;
        }

        #endregion Public Methods

        #region Event Handlers

        /// <summary>
        /// Appends to the list the collection passes in the ids of saved vessel mappings that are
        /// not flagged deleted; the list is left unchanged when there are none.
        /// </summary>
        private void OnVesselIdRequested(object sender, List<string> vesselIds)
        {
            if (SharedObject != null && SharedObject.Entity != null &&
                        SharedObject.Entity.VesselMappingList != null &&
                        SharedObject.Entity.VesselMappingList.Any(vessel => !vessel.IsDeleted))
            {
                vesselIds.AddRange(SharedObject.Entity.VesselMappingList.Where(vessel => !vessel.IsDeleted).Select(vessel => vessel.VesselId).ToList());
            }
        }

        private void OnSharedObjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // A null IsDefault counts as not default, so the tab is enabled for any campaign that
            // is not explicitly the default one.
            IsTabEnabled = (SharedObject != null && !SharedObject.IsDefault.GetValueOrDefault());
            RefreshTabValidation();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Validation runs only once the campaign has been validated, and is given the campaign's
        /// current validity.
        /// </summary>
        private void RefreshTabValidation()
        {
            if (SharedObject != null && SharedObject.IsValidated)
            {
                var isValid = ValidateCampaign(SharedObject.IsValid);
            }
        }

        /// <summary>
        /// In activate mode or when the status key matches Active, the result is true only if at
        /// least one vessel mapping is not flagged deleted; in any other status it is true whenever
        /// a campaign is present.
        /// </summary>
        public bool ValidateCampaign(bool isCampaignValid)
        {
            if (SharedObject != null && (SharedObject.IsActivateMode || SharedObject.StatusId == EnumsHelper.GetKeyValue(DrillCampaignStatus.Active)))
            {
                return (SharedObject != null && SharedObject.Entity != null &&
                        SharedObject.Entity.VesselMappingList != null &&
                        SharedObject.Entity.VesselMappingList.Any(obj => !obj.IsDeleted));
            }
            else
            {
                return (SharedObject != null);
            }
        }

        /// <summary>
        /// The toggle command's can-execute depends on list contents and ticks, so it is
        /// re-evaluated after every change that reaches here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
            if (ViewHideSelectedVesselCommand != null) 
                ViewHideSelectedVesselCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Replaces the campaign's tree-node mappings with the merge of its saved rows and
        /// _selectedMenuItems; a null list is first replaced by an empty one because the merge
        /// filters it.
        /// </summary>
        public void UpdateTreeNodeMappingList()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                //FOR VESSEL GROUP
                if (SharedObject.Entity.TreeNodeMappingList == null)
                {
                    SharedObject.Entity.TreeNodeMappingList = new List<DrillCampaignTreeNodeMapping>();
                }

                SharedObject.Entity.TreeNodeMappingList =
                    GetFinalListOfMappVesselGroupNode(SharedObject.Entity.TreeNodeMappingList);
            }
        }

        /// <summary>
        /// Same merge for vessel mappings; the host callback and tab validation run even when there
        /// is no campaign.
        /// </summary>
        public void UpdateVesselMappingList()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.VesselMappingList == null)
                {
                    SharedObject.Entity.VesselMappingList = new List<DrillCampaignVesselMapping>();
                }

                SharedObject.Entity.VesselMappingList = GetFinalListOfVesselMappingList(
                                    SharedObject.Entity.VesselMappingList);
            }
            RaiseCommandChanges();
            RefreshTabValidation();
        }

        /// <summary>
        /// Keeps saved rows (non-blank DvfId) and flags each one deleted or not by whether its
        /// vessel is still ticked, then appends a new row for each ticked vessel without a saved
        /// row. Rows with a blank DvfId are dropped and rebuilt from the ticks on every call.
        /// Example: saved A and B, ticked B and C, gives A deleted, B kept, C added.
        /// </summary>
        private List<DrillCampaignVesselMapping> GetFinalListOfVesselMappingList(List<DrillCampaignVesselMapping> vesselMappingList)
        {
            var existingEntityList = vesselMappingList.Where(
                                        enitiy => !string.IsNullOrWhiteSpace(enitiy.DvfId)).ToList();
            // Only ticks equal to true count; a null tick is treated as unticked.
            var newEntityList = VesselList.Where(vessel => vessel.IsSelected.GetValueOrDefault()).Select(
                                                menu => new DrillCampaignVesselMapping
                                                {
                                                    VesselId = menu.VesselId
                                                }).ToList();
            foreach (var item in existingEntityList)
            {
                var existingItem = newEntityList.FirstOrDefault(
                    entity => Equals(entity.VesselId, item.VesselId));
                if (existingItem == null)
                {
                    item.IsDeleted = true;
                }
                else if (existingItem != null && !string.IsNullOrWhiteSpace(item.DvfId))
                {
                    item.IsDeleted = false;
                }
            }
            foreach (var item in newEntityList)
            {
                DrillCampaignVesselMapping existingItem = existingEntityList.FirstOrDefault(
                    entity => Equals(entity.VesselId, item.VesselId));
                if (existingItem != null)
                {
                    item.IsDeleted = false;
                }
                // Only vessels with no saved row are appended, so a vessel is never listed twice.
                if (existingItem == null)
                {
                    existingEntityList.Add(item);
                }
            }

            return existingEntityList;
        }

        /// <summary>
        /// Same merge keyed on the (CategoryId, SubCategoryId) pair, with saved rows being those
        /// with a non-blank DcmId. A checked top-level item maps to (its id, null); a checked child
        /// maps to (TopParentIdentifier, or its parent's id, and its own id). Example: saved
        /// (Office, null), now checked Flag child F1, gives (Office, null) deleted and (Flag, F1)
        /// added.
        /// </summary>
        private List<DrillCampaignTreeNodeMapping> GetFinalListOfMappVesselGroupNode(List<DrillCampaignTreeNodeMapping> treeNodeMappingList)
        {
            var existingEntityList = treeNodeMappingList.Where(
                                        enitiy => !string.IsNullOrWhiteSpace(enitiy.DcmId)).ToList();
            var newEntityList = _selectedMenuItems.Select(
                                                menu => new DrillCampaignTreeNodeMapping
                                                {
                                                    CategoryId = menu.TopParentIdentifier ?? GetMenuItemIdentifier(menu.ParentRef ?? menu),
                                                    SubCategoryId = GetMenuItemIdentifier(menu.ParentRef != null ? menu : null),
                                                }).ToList();
            foreach(var item in existingEntityList)
            {
                var existingItem = newEntityList.FirstOrDefault(
                    entity => Equals(entity.CategoryId, item.CategoryId) && Equals(entity.SubCategoryId, item.SubCategoryId));
                if(existingItem == null)
                {
                    item.IsDeleted = true;
                }
            }
            foreach(var item in newEntityList)
            {
                var existingItem = existingEntityList.FirstOrDefault(
                    entity => Equals(entity.CategoryId, item.CategoryId) && Equals(entity.SubCategoryId, item.SubCategoryId));
                if(existingItem != null)
                {
                    // A saved row that is checked again is reinstated instead of being added a
                    // second time.
                    existingItem.IsDeleted = false;
                }
                if (existingItem == null)
                {
                    existingEntityList.Add(item);
                }
            }

            return existingEntityList;
        }

        /// <summary>
        /// Builds an XML request with one item per node pair; null or empty input yields null
        /// instead of an empty request.
        /// </summary>
        private string GetXmlStringForVesselMappingRequest(List<DrillCampaignTreeNodeMapping> treeNodeMappingList)
        {
            if (treeNodeMappingList != null && treeNodeMappingList.Any())
            {
                VesselMappingRequest request = new VesselMappingRequest
                {
                    Items = treeNodeMappingList.Select(node => new VesselMappingRequestItem
                    { CategoryId = node.CategoryId, SubCategoryId = node.SubCategoryId }).ToList()
                };
                return CommonXmlContractsSerializer<VesselMappingRequest>.GetXmlString(request);
            }
            return null;
        }
        #region New Vessel Group Structure

        /// <summary>
        /// Busy is raised for the call and cleared in finally. Cancellation is swallowed and leaves
        /// the response null, so onCompleted still runs; any other exception leaves the method
        /// before onCompleted and ends up in the returned task.
        /// </summary>
        private async Task FetchDcTopLevelVesselNodeTreeAsync(
            CancellationToken token, Action<List<UserMenuItem>> onCompleted)
        {
            List<UserMenuItem> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.
                    VesselDrillAndCampaignServiceCoreAPI.GetDCTopLevelVesselNodeTree(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (onCompleted != null)
                onCompleted(response);
        }

        /// <summary>
        /// Pairs and parent ids are reset first because StartExpanding reads them. Handlers are
        /// attached before items are added, so child-load and check events from the new items are
        /// seen. Each top-level item is built with the inverse of IsViewMode and the saved pairs.
        /// </summary>
        private void InitVesselGroups(List<UserMenuItem> topLevelTreeItems, List<Tuple<string, string>> parentChildIdPairs)
        {
            UpdateParentChildIdPairs(parentChildIdPairs, true);
            VesselGroups = new CommonVesselGroupItemsViewModel(base.NavigationContext);
            VesselGroups.IsCheckedChanged += OnIsCheckedChanged;
            VesselGroups.ActualChildItemsAdded += OnActualChildItemsAdded;
            VesselGroups.IsBusyChanged += VesselGroupsIsBusyChanged;
            if (topLevelTreeItems != null && topLevelTreeItems.Any())
            {
                VesselGroups.AddRange(topLevelTreeItems.Select(userMenu => new CommonCheckableUserMenuItem(
                    userMenu, !IsViewMode, base.NavigationContext)
                { ParentChildIdPairs = parentChildIdPairs }));
            }
            // Every top-level item is reset to unchecked through UpdateIsCheckedInternally before
            // saved checks are applied.
            VesselGroups.ToList().ForEach(x => x.UpdateIsCheckedInternally(false));
            StartExpanding();
        }

        private void VesselGroupsIsBusyChanged(object sender, EventArgs e)
        {
            if (VesselGroups != null)
            {
                // Busy when any group in the tree reports busy.
                _isBusyVesselGroup = VesselGroups.IsAnyBusy();
                RaisePropertyChanged(() => IsBusyCustom);
            }
        }

        private void OnVesselListIsBusyChanged(object sender, EventArgs e)
        {
            if (VesselList != null)
            {
                _isBusyVesselDetails = VesselList.IsBusy;
                RaisePropertyChanged(() => IsBusyCustom);
            }
        }

        /// <summary>
        /// A blank identifier falls back to the key value of the item's menu type; a null item or
        /// null MenuItem gives null, which the tree-node merge uses for a missing sub-category.
        /// </summary>
        private string GetMenuItemIdentifier(CommonCheckableUserMenuItem menuItem)
        {
            if (menuItem != null && menuItem.MenuItem != null && string.IsNullOrWhiteSpace(menuItem.MenuItem.Identifier))
            {
                return EnumsHelper.GetKeyValue(menuItem.MenuItem.UserMenuItemType);
            }
            else if (menuItem != null && menuItem.MenuItem != null)
            {
                return menuItem.MenuItem.Identifier;
            }
            return null;
        }

        /// <summary>
        /// With resetCollection the incoming pairs replace the stored ones, otherwise they are
        /// appended; parent ids are then derived again with the same flag.
        /// </summary>
        private void UpdateParentChildIdPairs(List<Tuple<string, string>> parentChildIdPairs, bool resetCollection = false)
        {
            if (_parentChildIdPairs == null) _parentChildIdPairs = new List<Tuple<string, string>>();
            else if (resetCollection) _parentChildIdPairs.Clear();
            if (parentChildIdPairs != null) _parentChildIdPairs.AddRange(parentChildIdPairs);
            UpdateParentIds(resetCollection);
        }

        /// <summary>
        /// Takes the distinct categories among pairs with a non-blank sub-category. Example: (A,
        /// null), (B, x), (B, y), (C, z) gives B and C; A needs no expansion because the whole
        /// category is checked.
        /// </summary>
        private void UpdateParentIds(bool resetCollection = false)
        {
            if (_parentIds == null) _parentIds = new List<string>();
            else if (resetCollection) _parentIds.Clear();
            if (_parentChildIdPairs != null)
                _parentIds.AddRange(_parentChildIdPairs.Where(
                pair => !string.IsNullOrWhiteSpace(pair.Item2)).Select(pair => pair.Item1).Distinct().ToList());
        }

        /// <summary>
        /// Blank ids are ignored and each id is recorded at most once.
        /// </summary>
        private void UpdateParentIdsExpandCompletdList(string menuId, bool resetCollection = false)
        {
            if (_parentIdsExpandCompletd == null) _parentIdsExpandCompletd = new List<string>();
            else if (resetCollection) _parentIdsExpandCompletd.Clear();
            if (!string.IsNullOrWhiteSpace(menuId) && !_parentIdsExpandCompletd.Contains(menuId))
            {
                _parentIdsExpandCompletd.Add(menuId);
            }
        }

        /// <summary>
        /// Three cases: if some groups have saved child mappings, the matching top-level groups are
        /// expanded and completion is picked up in OnActualChildItemsAdded; if only whole-category
        /// pairs exist, the checks are restored at once; with no pairs at all _isInitialising stays
        /// false and user checks are handled straight away.
        /// </summary>
        private void StartExpanding()
        {
            if (_parentIds != null && _parentIds.Any())
            {
                _isInitialising = true;
                foreach (var menu in VesselGroups)
                {
                    if (_parentIds.Contains(GetMenuItemIdentifier(menu)))
                    {
                        menu.IsExpanded = true;
                    }
                }
            }
            else if(_parentChildIdPairs != null && _parentChildIdPairs.Any())
            {
                _isInitialising = true;
                OnExpandingCompleted();
            }
        }

        /// <summary>
        /// True when every parent id has been recorded as loaded; an empty parent list counts as
        /// complete.
        /// </summary>
        private bool IsExpandingCompleted(List<string> parentIds, List<string> parentIdsExpandCompletd)
        {
            return parentIds.All(id => parentIdsExpandCompletd.Contains(id));
        }

        /// <summary>
        /// Pairs are grouped by category. A category with several pairs checks each loaded,
        /// non-dummy child whose id is among the group's sub-category ids. A single pair checks the
        /// category itself when its sub-category is blank, otherwise the matching child once
        /// children are loaded. Example: (B, x) and (B, y) check children x and y of B.
        /// </summary>
        private void StartSettingIsCheckedTrueForParentChildIdPairs(List<Tuple<string, string>> checkableMenuItemPairs)
        {
            foreach (var group in checkableMenuItemPairs.GroupBy(pair => pair.Item1))
            {
                if (group.Count() > 1)
                {
                    var menuItem = VesselGroups.FindMenuItem(group.Key);
                    if (menuItem != null && !menuItem.IsDummyItem &&
                        menuItem.IsChildItemsLoaded && menuItem.ChildItems != null)
                    {
                        foreach (var childMenu in menuItem.ChildItems)
                        {
                            if (!childMenu.IsDummyItem && group.Select(childPair => childPair.Item2).Contains(GetMenuItemIdentifier(childMenu)))
                            {
                                childMenu.UpdateIsCheckedInternally(true);
                            }
                        }
                    }
                }
                else
                {
                    var parentId = group.First().Item1;
                    var childId = group.First().Item2;
                    if (!string.IsNullOrWhiteSpace(parentId))
                    {
                        var menuItem = VesselGroups.FindMenuItem(parentId);
                        if (menuItem != null && !menuItem.IsDummyItem && string.IsNullOrWhiteSpace(childId))
                        {
                            menuItem.UpdateIsCheckedInternally(true);
                        }
                        else if (menuItem != null && !menuItem.IsDummyItem && menuItem.ChildItems != null
                                && menuItem.IsChildItemsLoaded && !string.IsNullOrWhiteSpace(childId))
                        {
                            var childMenuItem = menuItem.ChildItems.FindMenuItem(childId);
                            if (childMenuItem != null && !childMenuItem.IsDummyItem)
                            {
                                childMenuItem.UpdateIsCheckedInternally(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While initialising, each real child load records the source's id; once every parent id
        /// has been recorded, the saved checks are restored. Null or dummy sources are ignored.
        /// </summary>
        private void OnActualChildItemsAdded(object sender, CommonCheckableUserMenuItem source)
        {
            if (_isInitialising)
            {
                var isSourceValid = source != null && !source.IsDummyItem;
                if (isSourceValid && source.MenuItem != null)
                {
                    UpdateParentIdsExpandCompletdList(GetMenuItemIdentifier(source));
                }
                if (isSourceValid && IsExpandingCompleted(_parentIds, _parentIdsExpandCompletd))
                {
                    OnExpandingCompleted();
                }
            }
        }

        /// <summary>
        /// Handles user changes only. The selection is read, the all-vessels rule may uncheck items
        /// and queue skips, and the selection is read again so the mapping sees that result. Then
        /// the mapping is written, vessel details reloaded, and the filter rebuilt before the view
        /// refresh. Dirty is set only when a source item is given.
        /// </summary>
        private async void OnIsCheckedChanged(object sender, CommonCheckableUserMenuItem source)
        {
            if (!_isInitialising && !CanSkipCheck())
            {
                _selectedMenuItems = VesselGroups.GetFlatListOfCheckedMenuItems();
                OnAllVesselGroupCheckOrUncheck(source);
                _selectedMenuItems = VesselGroups.GetFlatListOfCheckedMenuItems();
                if (VesselGroups != null)
                {
                    UpdateTreeNodeMappingList();
                }
                await VesselList.RefreshVesselDetailsAsync();
                _filterMappingRequest = VesselGroups.GetFilterRequest();
                VesselList.View.Refresh();
                if (source != null)
                {
                    AddIsDirty();
                }
                RaiseCommandChanges();
            }
            // Runs on every call, so a call ignored for a queued skip uses up one skip.
            if(CanSkipCheck())
            {
                RemoveSkipCheck();
            }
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
        /// Queues skipCount skips; zero or less queues none.
        /// </summary>
        private void AddSkipCheck(int skipCount)
        {
            for(int i = 0; i < skipCount; i++)
            {
                AddSkipCheck();
            }
        }

        /// <summary>
        /// Keeps the all-vessels group (menu type 0) exclusive. Checking another group unchecks it
        /// and queues one skip for that change. Checking all-vessels calls SetIsChecked with it and
        /// false, queuing one skip per other checked item. Example: all-vessels plus two others
        /// checked gives a snapshot of 3, so 2 skips.
        /// </summary>
        private void OnAllVesselGroupCheckOrUncheck(CommonCheckableUserMenuItem source)
        {
            if (source != null && Convert.ToBoolean(source.IsChecked)
                && source.MenuItem != null && source.MenuItem.UserMenuItemType != 0)
            {
                if (VesselGroups != null && VesselGroups.Any(menu => menu.MenuItem.UserMenuItemType == 0))
                {
                    var allVesselGroup = VesselGroups.First(menu => menu.MenuItem.UserMenuItemType == 0);
                    AddSkipCheck();
                    allVesselGroup.IsChecked = false;
                }
            }
            else if (source != null && Convert.ToBoolean(source.IsChecked)
                && source.MenuItem != null && source.MenuItem.UserMenuItemType == 0)
            {
                if (_selectedMenuItems != null && _selectedMenuItems.Count > 1)
                {
                    AddSkipCheck(_selectedMenuItems.Count - 1);
                    VesselGroups.SetIsChecked(new List<CommonCheckableUserMenuItem> { source }, false);
                }
            }
        }

        /// <summary>
        /// Old headers are cleaned up and cleared, or the collection is created. Each real
        /// top-level group adds a header flagged true, followed by "All" when the group is checked
        /// or by each checked loaded child when it is not. Example: Office checked gives Office,
        /// All; Flag unchecked with children F1 and F2 checked gives Flag, F1, F2.
        /// </summary>
        private void UpdateHeaderItems()
        {
            if (SelectedVesselGroups == null)
            {
                SelectedVesselGroups = new SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel>();
            }
            else
            {
                SelectedVesselGroups.CleanupItems();
                SelectedVesselGroups.Clear();
            }
            if (VesselGroups != null)
            {
                foreach (var menu in VesselGroups)
                {
                    if (!menu.IsDummyItem)
                    {
                        SelectedVesselGroups.Add(new CommonVesselMappingHeaderItemViewModel(menu.MenuItem.DisplayText, true));
                    }
                    if (!menu.IsDummyItem && !Convert.ToBoolean(menu.IsChecked) && menu.IsChildItemsLoaded && menu.ChildItems != null)
                    {
                        foreach (var childMenu in menu.ChildItems.Where(child => Convert.ToBoolean(child.IsChecked)).ToList())
                        {
                            SelectedVesselGroups.Add(new CommonVesselMappingHeaderItemViewModel(childMenu.MenuItem.DisplayText));
                        }
                    }
                    else if (!menu.IsDummyItem && Convert.ToBoolean(menu.IsChecked))
                    {
                        SelectedVesselGroups.Add(new CommonVesselMappingHeaderItemViewModel("All"));
                    }
                }
            }
        }

        /// <summary>
        /// Every group with saved child mappings has loaded its children (or none needed loading):
        /// the saved checks are restored, the headers and the vessel list follow them, and user
        /// check changes are handled again from here on.
        /// </summary>
        private async void OnExpandingCompleted()
        {
            if (_parentChildIdPairs != null && _parentChildIdPairs.Any())
            {
                StartSettingIsCheckedTrueForParentChildIdPairs(_parentChildIdPairs);
            }
            // Cleared only after the saved checks are applied, so OnIsCheckedChanged handles check
            // changes from here on.
            _isInitialising = false;
            if (VesselGroups != null)
            {
                _selectedMenuItems = VesselGroups.GetFlatListOfCheckedMenuItems();
                UpdateHeaderItems();
                // Vessel details are reloaded before the filter is rebuilt and the view refreshed,
                // so the filter runs over the new list.
                await VesselList.RefreshVesselDetailsAsync();
                _filterMappingRequest = VesselGroups.GetFilterRequest();
                VesselList.View.Refresh();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The vessel list was reloaded for the checked groups: the headers follow the checks and
        /// the show-selected toggle follows the list.
        /// </summary>
        private void OnVesselListCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateHeaderItems();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Range changes get the same handling as single-item changes.
        /// </summary>
        private void OnVesselListCollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<MappingVesselDetailsViewModel> e)
        {
            UpdateHeaderItems();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A vessel was ticked or unticked: the campaign's vessel mappings follow the selection and
        /// the screen is marked dirty.
        /// </summary>
        private void VesselListIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateVesselMappingList();
            AddIsDirty();
            RefreshTabValidation();
            RaiseCommandChanges();
        }

        #endregion New Vessel Group Structure
        #region New Vessel Drill Handler

        private bool CanViewHideSelectedVessel()
        {
            // Stays enabled while the selected-only view is on, even with no ticks left, so the
            // user can always switch back.
            return (VesselList != null && VesselList.Any() && (ShowSelectedVessel || VesselList.Any(x => x.IsSelected == true)));
        }
        /// <summary>
        /// Turning the view on backs up the full list and shows only ticked vessels; turning it off
        /// puts back the backed-up list sorted by name.
        /// </summary>
        private void ViewHideSelectedVessel()
        {
            ShowSelectedVessel = !ShowSelectedVessel;
            RaisePropertyChanged(() => ShowSelectedVessel);
            if (ShowSelectedVessel)
            {
                UpdateVesselList();
            }
            else
            {
                VesselList.Clear();
                VesselList.AddRange(_localVesselList.OrderBy(x => x.VesselName));
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing when the visible list is empty, so the backup keeps whatever it held
        /// before.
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
        /// Four slots start null, meaning no constraint. Office and FleetGroup share the Office
        /// slot, and VesselType and VesselVariant share the VesselType slot. A slot passes if any
        /// request of its types contains the vessel's id. The slots are combined with AND, and a
        /// slot left null passes. Example: Office [O1] and Flag [F2] hide a vessel with office O1
        /// and flag F3.
        /// </summary>
        private bool OnVesselListFilterRequest(object item)
        {
            var FilterDictionary = new Dictionary<UserMenuItemType, bool?>
            {
                { UserMenuItemType.Office , null },
                { UserMenuItemType.VesselType , null },
                { UserMenuItemType.VesselClient , null },
                { UserMenuItemType.Flag , null },
            };
            // In the selected-only view, or with no filter request, every item passes.
            if (item != null && !ShowSelectedVessel)
            {
                MappingVesselDetailsViewModel vessel = (MappingVesselDetailsViewModel)item;
                if (_filterMappingRequest != null && _filterMappingRequest.Any())
                {
                    foreach (var filterKey in _filterMappingRequest)
                    {
                        switch (filterKey.Key)
                        {
                            case UserMenuItemType.Office:
                                FilterDictionary[UserMenuItemType.Office] = FilterDictionary[UserMenuItemType.Office] ==
                                    true || filterKey.Value.Contains(vessel.Entity.OfficeId);
                                break;

                            case UserMenuItemType.FleetGroup:
                                FilterDictionary[UserMenuItemType.Office] = FilterDictionary[UserMenuItemType.Office] ==
                                    true || filterKey.Value.Contains(vessel.Entity.FleetId);
                                break;
                            case UserMenuItemType.VesselType:
                                FilterDictionary[UserMenuItemType.VesselType] = FilterDictionary[UserMenuItemType.VesselType] ==
                                    true || filterKey.Value.Contains(vessel.Entity.VesGenTypeId);
                                break;
                            case UserMenuItemType.VesselVariant:
                                FilterDictionary[UserMenuItemType.VesselType] = FilterDictionary[UserMenuItemType.VesselType] ==
                                    true || filterKey.Value.Contains(vessel.Entity.VtyId);
                                break;
                            case UserMenuItemType.VesselClient:
                                FilterDictionary[UserMenuItemType.VesselClient] = FilterDictionary[UserMenuItemType.VesselClient] ==
                                    true || filterKey.Value.Contains(vessel.Entity.ClientId);
                                break;
                            case UserMenuItemType.Flag:
                                FilterDictionary[UserMenuItemType.Flag] = FilterDictionary[UserMenuItemType.Flag] ==
                                    true || filterKey.Value.Contains(vessel.Entity.Flag);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // Null means no request touched that slot, so only an explicit false hides the vessel.
            return (FilterDictionary[UserMenuItemType.Office] != false && FilterDictionary[UserMenuItemType.VesselType] != false
                && FilterDictionary[UserMenuItemType.VesselClient] != false && FilterDictionary[UserMenuItemType.Flag] != false);
        }
        #endregion New Vessel Drill Handler

        #endregion Private Methods
        /// <summary>
        /// Clears the host callback, clears and drops the id and filter collections, then calls
        /// Cleanup on the backup list, the shared campaign, the tree, the vessel list and the
        /// headers before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            if (_parentChildIdPairs != null)
            {
                _parentChildIdPairs.Clear();
                _parentChildIdPairs = null;
            }
            if (_parentIds != null)
            {
                _parentIds.Clear();
                _parentIds = null;
            }
            if (_parentIdsExpandCompletd != null)
            {
                _parentIdsExpandCompletd.Clear();
                _parentIdsExpandCompletd = null;
            }
            if (_filterMappingRequest != null)
            {
                _filterMappingRequest.Clear();
                _filterMappingRequest = null;
            }
            if (_localVesselList != null)
            {
                _localVesselList.Cleanup();
                _localVesselList = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_vesselGroups != null)
            {
				_vesselGroups.Cleanup();
                _vesselGroups = null;
            }
            if (_vesselList != null)
            {
				_vesselList.Cleanup();
                _vesselList = null;
            }
            if (_selectedVesselGroups != null)
            {
				_selectedVesselGroups.Cleanup();
                _selectedVesselGroups = null;
            }
            _viewHideSelectedVesselCommand = null;
			
            base.Cleanup();
        }


        /// <summary>
        /// The setter replaces the stored pairs without deriving parent ids again, so it does not
        /// affect expansion that has already started.
        /// </summary>
        public List<Tuple<string, string>> ParentChildIdPairs
        {
            get { return _parentChildIdPairs; }
            set
            {
                _parentChildIdPairs = value;
                RaisePropertyChanged(() => ParentChildIdPairs);
            }
        }

        /// <summary>
        /// The setter only stores and notifies; the property-changed subscription and the list's
        /// DcdId are set up in the constructor only.
        /// </summary>
        public DrillCampaignMaintainerViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                _sharedObject = value;
                RaisePropertyChanged(() => SharedObject);
            }
        }

        /// <summary>
        /// Read when top-level items are built in InitVesselGroups; changing it later does not
        /// affect items already created.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        /// <summary>
        /// The setter attaches no handlers; InitVesselGroups attaches them right after assigning a
        /// new tree.
        /// </summary>
        public CommonVesselGroupItemsViewModel VesselGroups
        {
            get { return _vesselGroups; }
            set
            {
                _vesselGroups = value;
                RaisePropertyChanged(() => VesselGroups);
            }
        }

        public SpecialisedObservableCollection<CommonVesselMappingHeaderItemViewModel> SelectedVesselGroups
        {
            get { return _selectedVesselGroups; }
            set
            {
                _selectedVesselGroups = value;
                RaisePropertyChanged(() => SelectedVesselGroups);
            }
        }

        /// <summary>
        /// While true, the list filter lets every item through, because the list itself holds only
        /// ticked vessels.
        /// </summary>
        public bool ShowSelectedVessel
        {
            get { return _showSelectedVessel; }
            set
            {
                _showSelectedVessel = value;
                RaisePropertyChanged(() => ShowSelectedVessel);
            }
        }

        public string CampaignOverdueMessage
        {
            get { return _campaignOverdueMessage; }
            set
            {
                _campaignOverdueMessage = value;
                RaisePropertyChanged(() => CampaignOverdueMessage);
            }
        }

        /// <summary>
        /// Set by OnSharedObjectPropertyChanged from the campaign's default flag.
        /// </summary>
        public bool IsTabEnabled
        {
            get { return _isTabEnabled; }
            set
            {
                _isTabEnabled = value;
                RaisePropertyChanged(() => IsTabEnabled);
            }
        }

        /// <summary>
        /// The view filter and handlers from the constructor stay on the first instance; a new list
        /// assigned here gets none of them.
        /// </summary>
        public CopyToVesselItemCollection VesselList
        {
            get { return _vesselList; }
            set
            {
                _vesselList = value;
                RaisePropertyChanged(() => VesselList);
            }
        }

    }
}
