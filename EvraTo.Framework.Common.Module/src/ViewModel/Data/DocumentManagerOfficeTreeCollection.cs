/*
 * Keeps a folder tree of document-manager directories under one fixed root node and drives its
 * selection, breadcrumb, folder commands and text search. RefreshTree loads the current user and
 * then a flat folder list from the data service. It rebuilds the root's children from that list,
 * walks down to the folder id stored in _selectedDmId, reapplies any search and fires
 * OnRefreshComplete. Selecting a node loads its breadcrumb and mapped roles, which set
 * _loggedInUserHasFolderSecurity, and that flag gates the add, edit, delete and move commands.
 * Each service call is wrapped in AddIsBusy and RemoveIsBusy, mirrored by the OnAddIsBusyCalled
 * and OnRemoveIsBusyCalled callbacks for the owning view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Document.SearchTasks;
using EvraTo.Framework.Common.Module.ViewModel.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class DocumentManagerOfficeTreeCollection : SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel>
    {
        /// <summary>
        /// Plain delegate fields rather than events, so any holder can replace or clear them; each
        /// is raised through a null-checked helper or check, and Cleanup sets them all to null.
        /// </summary>
        public Action OnTreeNodeSelectionChanged;
        public Action OnAddIsBusyCalled;
        public Action OnRemoveIsBusyCalled;
        public Action OnRefreshComplete;
        public Action OnDeleteFolderRetrieveCountUpdate;

        /// <summary>
        /// Folder id the tree should open to on the next RefreshTree. NavigateFolder and NavigateTo
        /// update it, and NavigateTo compares it with the requested id to skip needless navigation.
        /// </summary>
        private string _selectedDmId;
        private User _user;
        /// <summary>
        /// Ids whose nodes and descendants ProcessList marks disabled; when null or empty the
        /// loaded list is left unchanged.
        /// </summary>
        private List<string> _nodesToBeBlockedIds;
        /// <summary>
        /// Last full folder list from the service, kept so that search filtering and hierarchy
        /// extraction can run again without another call.
        /// </summary>
        private List<OfficeDocManDirectoryResponse> _flatList;
        private string _parentId;
        /// <summary>
        /// Result of the role check for the selected folder; it stays false until
        /// GetFolderMappedRoles runs, so add, edit, delete and move are disabled until then.
        /// </summary>
        private bool _loggedInUserHasFolderSecurity = false;
        /// <summary>
        /// Ids captured when a delete confirmation is opened; the dialog's close handler deletes
        /// these.
        /// </summary>
        private List<string> _deleteDmIds;

        private SpecialisedObservableCollection<BreadcrumbItem> _breadcrumbItems;
        private OfficeDocManDirectoryResponseViewModel _selectedTreeNode;
        private SpecialisedObservableCollection<MenuItem> _treeNodeMenuItems;
        private string _searchText;
        private bool _isSearchComplete;
        private RelayCommand<OfficeDocManFileFolderResponseViewModel> _navigateFolderCommand;
        private RelayCommand _addFolderCommand;
        private RelayCommand _createRootFolderCommand;
        private RelayCommand _editFolderCommand;
        private RelayCommand _deleteFolderCommand;
        private bool _isExpanded = false;
        private RelayCommand _viewFolderCommand;
        private RelayCommand<string> _navigationCommand;
        private RelayCommand _moveItemCommand;
        /// <summary>
        /// Folder shown in the right-hand listing. While a search is active it can differ from
        /// SelectedTreeNode, because the tree is kept on a visible ancestor.
        /// </summary>
        public OfficeDocManDirectoryResponseViewModel RightSideListingSelectedTreeNode;
        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;

        public SpecialisedObservableCollection<BreadcrumbItem> BreadcrumbItems { get => _breadcrumbItems; set => _breadcrumbItems = value; }

        public OfficeDocManDirectoryResponseViewModel SelectedTreeNode {
          get => _selectedTreeNode; set => _selectedTreeNode = value; }

        public SpecialisedObservableCollection<MenuItem> TreeNodeMenuItems {
            get => _treeNodeMenuItems; set => _treeNodeMenuItems = value; }

        public string SearchText { get => _searchText; set => _searchText = value; }

        public bool IsSearchComplete { get => _isSearchComplete; set => _isSearchComplete = value; }

        public bool IsExpanded { get => _isExpanded; set => _isExpanded = value; }

        public RelayCommand<OfficeDocManFileFolderResponseViewModel> NavigateFolderCommand =>
            _navigateFolderCommand ?? (_navigateFolderCommand = new RelayCommand<OfficeDocManFileFolderResponseViewModel>(NavigateFolder, CanNavigateFolder));

        public RelayCommand AddFolderCommand =>
            _addFolderCommand ?? (_addFolderCommand = new RelayCommand(AddFolder, CanAddFolder));

        public RelayCommand CreateRootFolderCommand =>
            _createRootFolderCommand ?? (_createRootFolderCommand = new RelayCommand(CreateRootFolder, CanCreateRootFolder));

        public RelayCommand EditFolderCommand =>
            _editFolderCommand ?? (_editFolderCommand = new RelayCommand(EditFolder, CanEditFolder));

        public RelayCommand DeleteFolderCommand =>
            _deleteFolderCommand ?? (_deleteFolderCommand = new RelayCommand(DeleteDirectory, CanDeleteDirectory));

        public RelayCommand ViewFolderCommand =>
            _viewFolderCommand ?? (_viewFolderCommand = new RelayCommand(ViewFolder, CanViewFolder));

        public RelayCommand<string> NavigationCommand =>
            _navigationCommand ?? (_navigationCommand = new RelayCommand<string>(NavigateTo));

        public RelayCommand MoveItemCommand => _moveItemCommand ?? (_moveItemCommand = new RelayCommand(MoveItem, CanMoveItem));

        public RelayCommand SearchCommand =>
            _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand ClearSearchCommand =>
            _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));

        /// <summary>
        /// The order in OnInitialised matters: the breadcrumb collection must exist before anything
        /// adds to it, and the root node must be added before it can be selected.
        /// </summary>
        public DocumentManagerOfficeTreeCollection(INavigationContext context, string parentId) : base(context)
        {
            _parentId = parentId;
            OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it only fills one sample node when
        /// IsInDesignMode is true and skips all other setup.
        /// </summary>
        public DocumentManagerOfficeTreeCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new OfficeDocManDirectoryResponseViewModel(new OfficeDocManDirectoryResponse
                {
                    FolderFileName = "Global Library",
                    IsAutoDownload = true,
                    IsOfficeOnly = true
                }, NavigationContext));
            }
        }

        /// <summary>
        /// The message token is ID plus a fixed suffix, so only refresh messages addressed to this
        /// instance reach OnPageRefresh; Cleanup unregisters the same token.
        /// </summary>
        private void OnInitialised()
        {
            Messenger.Default.Register<bool>(this, ID + "RefreshPage", OnPageRefresh);
            BreadcrumbItems = new SpecialisedObservableCollection<BreadcrumbItem>();
            AddRootFolder();
            SelectRootFolder();
            InitialiseTreeNodeMenuItems();
            AddTreeNodeMenuItems();
        }

        /// <summary>
        /// Builds a parent menu whose children each appear only if the matching security key grants
        /// permission. It offers create root folder but not move, while the tree node context menu
        /// offers move but not create root folder.
        /// </summary>
        public MenuItem CreateFolderActions()
        {
            MenuItem menuItem = new MenuItem();
            if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "DC38BDCB-9F5E-4EE4-9ABF-F3D96EC0DFA1").Permission)
                menuItem.Items.Add(new MenuItem("Create Folder", "Add a new folder under the selected folder", "PlusGeometry", AddFolderCommand)
                {
                    DisplaySize = DisplaySize.Command
                });
            if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "2C5B501C-D214-4D94-A77D-46759AB5EB0E").Permission)
                menuItem.Items.Add(new MenuItem("Create Root Folder", "Add a new root folder", "PlusGeometry", CreateRootFolderCommand)
                {
                    DisplaySize = DisplaySize.Command
                });
            if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "6345D034-A6A5-418A-8E91-DB0529552475").Permission)
                menuItem.Items.Add(new MenuItem("Manage Folder", "Edit the selected folder properties", "ConfigurationGeometry", EditFolderCommand)
                {
                    DisplaySize = DisplaySize.Command
                });
            if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "0A415C42-794D-453C-8BE5-0CABE576F549").Permission)
                menuItem.Items.Add(new MenuItem("Delete Folder", "Delete the selected folder", "DeleteGeometry", DeleteFolderCommand)
                {
                    DisplaySize = DisplaySize.Command
                });
            if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "E1319E91-EF67-4D4A-88BE-2C61B0F9505A").Permission)
                menuItem.Items.Add(new MenuItem("View Folder Details", "View the selected folder", "ViewGeometry", ViewFolderCommand)
                {
                    DisplaySize = DisplaySize.Command
                });
            return menuItem;
        }

        /// <summary>
        /// Enabled only while the root placeholder is selected, because AddRootFolder creates that
        /// node without a DmId, and only for users holding the InformationSystems role.
        /// </summary>
        private bool CanCreateRootFolder() => _selectedTreeNode != null && string.IsNullOrWhiteSpace(_selectedTreeNode.DmId)
             && HasInformationSystemsDepartmentRole();

        /// <summary>
        /// The parent id sent is the root's DmId, which is empty, so the dialog creates a folder at
        /// the top level.
        /// </summary>
        private void CreateRootFolder()
        {
            if (_selectedTreeNode == null)
                return;
            DocumentManagerParameter parameters = new DocumentManagerParameter
            {
                ParentDmId = _selectedTreeNode.DmId,
                ParentId = ID,
                OverviewParentId = _parentId
            };
            this.VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, parameters);
        }


        /// <summary>
        /// The user is loaded first so role checks have data, then the folder list. The tree is
        /// walked to _selectedDmId and the search is reapplied last, so the filter works on the
        /// freshly built nodes.
        /// </summary>
        public async Task RefreshTree()
        {
            await GetCurrentUser();
            await GetDocManFolderHierarchyForOffice();

            var hierarchy = ExtractHierarchy(_selectedDmId, _flatList);
            TraverseThroughDocumentTree(hierarchy);

            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                Search();
            }

            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Stores the target folder, then starts the async refresh without awaiting it, so callers
        /// return before the tree is rebuilt.
        /// </summary>
        public void RefreshTree(string selectedDmId)
        {
            _selectedDmId = selectedDmId;
            var task = RefreshTree();
        }

        /// <summary>
        /// Reloads only the selected node's subtree, not the whole tree, when a true refresh
        /// message arrives.
        /// </summary>
        private void OnPageRefresh(bool shouldRefresh)
        {
            if (shouldRefresh && _selectedTreeNode != null)
            {
                var task = GetDocManFolderHierarchyForOffice(_selectedTreeNode.DmId);
            }
        }

        /// <summary>
        /// Commands are created lazily, so only those already built are told to re-query
        /// CanExecute.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addFolderCommand != null)
            {
                _addFolderCommand.RaiseCanExecuteChanged();
            }
            if (_editFolderCommand != null)
            {
                _editFolderCommand.RaiseCanExecuteChanged();
            }
            if (_deleteFolderCommand != null)
            {
                _deleteFolderCommand.RaiseCanExecuteChanged();
            }
            if (_createRootFolderCommand != null)
            {
                _createRootFolderCommand.RaiseCanExecuteChanged();
            }
            if (_moveItemCommand != null)
            {
                _moveItemCommand.RaiseCanExecuteChanged();
            }
            if (_viewFolderCommand != null)
            {
                _viewFolderCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Loads the full folder list and replaces the root's children with it. A cancelled call
        /// leaves _flatList at its previous value, so the tree is rebuilt from the older list.
        /// </summary>
        private async Task GetDocManFolderHierarchyForOffice()
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();
            DocumentManagerSearchRequest request = GetDocumentManagerSearchRequest();
            try
            {
                _flatList = await VMService.DataService.DocumentManagerAPI.GetDocManFolderHierarchyForOffice(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            // Blocked nodes are flagged on the response objects before the view models are built
            // from them.
            ProcessList(_flatList);

            // A copy of the list is handed to the root so that later changes to the copy leave
            // _flatList intact.
            if (this.Any() && _flatList != null)
            {
                this.FirstOrDefault()?.ClearChildNodes();
                this.FirstOrDefault()?.AddChildNodes(_flatList.ToList(), null, null);
            }
            ExpandRootFolder();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks for every folder only when the user holds the view-all permission key.
        /// </summary>
        private DocumentManagerSearchRequest GetDocumentManagerSearchRequest()
        {
            DocumentManagerSearchRequest request = new DocumentManagerSearchRequest
            {
                HasViewAllFolderRights = VMService.ModuleService.GetSecurityKey("DocumentManager", "E2637212-CF4D-4A84-ACF5-C48BC754239E").Permission
            };
            return request;
        }

        /// <summary>
        /// For each blocked id found in the list, that folder and everything beneath it are flagged
        /// disabled.
        /// </summary>
        private void ProcessList(List<OfficeDocManDirectoryResponse> flatList)
        {
            if (flatList == null || !flatList.Any())
                return;

            if (_nodesToBeBlockedIds != null && _nodesToBeBlockedIds.Any())
            {
                foreach (var id in _nodesToBeBlockedIds)
                {
                    if (flatList.Any(f => f.DmId == id))
                        DisableNodesAndItsChildren(flatList, flatList.Where(f => f.DmId == id).ToList());
                }
            }
        }

        /// <summary>
        /// Returns the chain of folders from the topmost ancestor down to dmId, or null when dmId
        /// is blank or not in the list.
        /// </summary>
        private List<OfficeDocManDirectoryResponse> ExtractHierarchy(string dmId, List<OfficeDocManDirectoryResponse> flatList)
        {
            // Example: A has no parent, B has parent A and C has parent B. Asking for C collects
            // C, B, A, and the reverse turns that into A, B, C.
            if (flatList == null || !flatList.Any(dm => dm.DmId == dmId) || string.IsNullOrWhiteSpace(dmId))
                return null;

            List<OfficeDocManDirectoryResponse> path = new List<OfficeDocManDirectoryResponse>();

            OfficeDocManDirectoryResponse dmDirectory = flatList.FirstOrDefault(dm => dm.DmId == dmId);
            path.Add(dmDirectory);
            dmId = dmDirectory.ParentId;
            // The climb stops at a blank parent id or at a parent that is absent from the list, so
            // a partial list gives a shorter path instead of failing.
            while (!string.IsNullOrWhiteSpace(dmId) && flatList.Any(dm => dm.DmId == dmId))
            {
                OfficeDocManDirectoryResponse parentDirectory = flatList.FirstOrDefault(dm => dm.DmId == dmId);
                path.Add(parentDirectory);
                dmId = parentDirectory.ParentId;
            }

            // Reversed so the walk in TraverseThroughDocumentTree can start at the root's direct
            // child.
            path.Reverse();
            return path;
        }

        /// <summary>
        /// Starts at the root and descends one level per hierarchy entry, matching each entry
        /// against the current node's children, and selects the deepest match.
        /// </summary>
        private void TraverseThroughDocumentTree(List<OfficeDocManDirectoryResponse> hierarchy)
        {
            _selectedTreeNode = this.FirstOrDefault();
            var matchedOpenNode = _selectedTreeNode;

            if (hierarchy != null && hierarchy.Any())
            {
                foreach (var treeNode in hierarchy)
                {
                    // The walk stops at the first level whose node is missing from the tree; the
                    // deepest match so far stays selected.
                    if (_selectedTreeNode == null || _selectedTreeNode.ChildNodes == null || !_selectedTreeNode.ChildNodes.Any(n => n.DmId == treeNode.DmId))
                        break;

                    _selectedTreeNode = _selectedTreeNode.ChildNodes.FirstOrDefault(n => n.DmId == treeNode.DmId);
                    RightSideListingSelectedTreeNode = _selectedTreeNode;
                    // The deepest node that is still visible under the current search is
                    // remembered, so the tree can fall back to it when the final match is filtered
                    // out.
                    if (_selectedTreeNode.IsVisible)
                    {
                        matchedOpenNode = _selectedTreeNode;
                    }
                    _selectedTreeNode.IsExpanded = true;
                    _selectedTreeNode.IsLoadingOnDemand = false;
                    _selectedTreeNode.IsLoadOnDemandEnabled = false;
                }
            }
            // The field is set directly, bypassing the property, so the binding is notified here
            // explicitly.
            RaisePropertyChanged(() => SelectedTreeNode);

            OnSelectedTreeNodeChanged();

            // During a search the tree selection goes back to the last visible node, while
            // RightSideListingSelectedTreeNode keeps the deeper match.
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                SetParentNodeForDisplay(matchedOpenNode);
            }
        }

        /// <summary>
        /// Recursively flags each given node and its descendants as disabled.
        /// </summary>
        private void DisableNodesAndItsChildren(List<OfficeDocManDirectoryResponse> flatList, List<OfficeDocManDirectoryResponse> nodesToBeDisabled)
        {
            if (flatList == null || !flatList.Any() || nodesToBeDisabled == null || !nodesToBeDisabled.Any())
                return;

            foreach (var item in nodesToBeDisabled)
            {
                item.IsNodeDisabled = true;

                // Only children not yet disabled are visited, so each node is processed at most
                // once and the recursion ends even if parent links loop.
                if (flatList.Any(l => l.ParentId == item.DmId && !l.IsNodeDisabled))
                    DisableNodesAndItsChildren(flatList, flatList.Where(l => l.ParentId == item.DmId && !l.IsNodeDisabled).ToList());
            }
        }

        /// <summary>
        /// Fetches the hierarchy for a single folder and rebuilds only the currently selected
        /// node's children from it.
        /// </summary>
        private async Task GetDocManFolderHierarchyForOffice(string dmId)
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();
            List<OfficeDocManDirectoryResponse> flatList = null;
            try
            {
                flatList = await VMService.DataService.DocumentManagerAPI.GetDocManFolderHierarchyForOffice(new DocumentManagerSearchRequest { FolderId = dmId }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            // The selected node is expanded with load-on-demand switched off, so the tree does not
            // ask for these children again.
            if (_selectedTreeNode != null)
            {
                _selectedTreeNode.ClearChildNodes();
                _selectedTreeNode.AddChildNodes(flatList, null, null);
                _selectedTreeNode.IsLoadingOnDemand = false;
                _selectedTreeNode.IsLoadOnDemandEnabled = false;
                _selectedTreeNode.IsExpanded = true;
                RaiseOnTreeNodeSelectionChanged();
            }
        }

        /// <summary>
        /// Rebuilds the root's children from _flatList with the current search text applied, then
        /// restores the previous selection if that folder still exists.
        /// </summary>
        private void GetFilteredData()
        {
            var filterFolders = new List<OfficeDocManDirectoryResponse>();
            String dmId = _selectedTreeNode?.DmId;

            if (_flatList != null && _flatList.Any())
            {
                filterFolders.AddRange(_flatList);
            }

            // Selection is reset to the root first, because the child view models are about to be
            // replaced.
            _selectedTreeNode = this.FirstOrDefault();
            RaisePropertyChanged(() => SelectedTreeNode);
            if (_selectedTreeNode != null && _selectedTreeNode.ChildNodes != null)
            {
                this.FirstOrDefault()?.ClearChildNodes();
                // The search text is passed lowercased, or as null when blank, so an empty search
                // rebuilds the tree unfiltered.
                this.FirstOrDefault()?.AddChildNodes(filterFolders.ToList(), !string.IsNullOrWhiteSpace(SearchText) ? SearchText.ToLower() : null, null);
            }

            if (this != null && this.Any())
            {
                // With an active search and at least one visible top-level match, the whole tree
                // is expanded so every match shows; otherwise only the selected root is expanded.
                if (!string.IsNullOrWhiteSpace(SearchText) && this.FirstOrDefault() != null && this.FirstOrDefault().ChildNodes != null && this.FirstOrDefault().ChildNodes.Any(x => x.IsVisible))
                {
                    IsExpanded = true;
                    ExpandAllFolders(this, true);
                }
                else
                {
                    IsExpanded = false;
                    if (_selectedTreeNode != null)
                    {
                        _selectedTreeNode.IsExpanded = true;
                        _selectedTreeNode.IsLoadingOnDemand = false;
                        _selectedTreeNode.IsLoadOnDemandEnabled = false;
                    }
                }
            }

            // The root has no DmId, so when the root had been selected the id is null and no
            // folder matches; the root is then reselected instead of walking a path.
            if (!filterFolders.Any(x => x.DmId == dmId))
            {
                dmId = null;
                SelectRootFolder();
                if (_selectedTreeNode != null)
                {
                    _selectedTreeNode.IsExpanded = true;
                    _selectedTreeNode.IsLoadingOnDemand = false;
                    _selectedTreeNode.IsLoadOnDemandEnabled = false;
                }
            }
            else
            {
                var dmIdsHierarchy = ExtractHierarchy(dmId, filterFolders);
                TraverseThroughDocumentTree(dmIdsHierarchy);
            }
        }

        /// <summary>
        /// Adds folder's ancestors from allFolders to filterFolders, one level per recursive call,
        /// stopping at an ancestor already present or one with no parent id.
        /// </summary>
        private void AddParentIdForFolder(List<OfficeDocManDirectoryResponse> filterFolders, OfficeDocManDirectoryResponse folder, List<OfficeDocManDirectoryResponse> allFolders)
        {
            if (filterFolders == null || folder == null || allFolders == null)
                return;

            // The Contains check stops the climb at an ancestor already in filterFolders, so no
            // folder is added twice.
            OfficeDocManDirectoryResponse parentFolder = allFolders.FirstOrDefault(x => x.DmId == folder.ParentId && !filterFolders.Contains(x));
            if (parentFolder != null)
            {
                filterFolders.Add(parentFolder);

                if (!string.IsNullOrWhiteSpace(parentFolder.ParentId))
                {
                    AddParentIdForFolder(filterFolders, parentFolder, allFolders);
                }
            }
        }

        /// <summary>
        /// Sets the expansion state of every node in the subtree depth-first and switches off
        /// load-on-demand on each.
        /// </summary>
        private void ExpandAllFolders(SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel> folders, bool isExpand)
        {
            foreach (OfficeDocManDirectoryResponseViewModel folder in folders)
            {
                folder.IsExpanded = isExpand;
                folder.IsLoadingOnDemand = false;
                folder.IsLoadOnDemandEnabled = false;

                if (folder != null && folder.ChildNodes != null && folder.ChildNodes.Any())
                {
                    ExpandAllFolders(folder.ChildNodes, isExpand);
                }
            }

            // When collapsing, the root is re-expanded so its direct children stay visible; this
            // runs again at each recursion level.
            if (!isExpand)
                ExpandRootFolder();
        }

        /// <summary>
        /// The first item is always the fixed root node added by AddRootFolder.
        /// </summary>
        private void ExpandRootFolder()
        {
            if (this.Any())
            {
                this.FirstOrDefault().IsExpanded = true;
                this.FirstOrDefault().IsLoadingOnDemand = false;
                this.FirstOrDefault().IsLoadOnDemandEnabled = false;
            }
        }
        /// <summary>
        /// Expands the new selection, then loads its breadcrumb and mapped roles in order, because
        /// the role result sets the security flag that RaiseCommandChanges relies on.
        /// </summary>
        private async Task OnSelectedTreeNodeChangedAsync()
        {
            RaiseOnAddIsBusyCalled();
            if (_selectedTreeNode != null)
            {
                _selectedTreeNode.IsExpanded = true;
                _selectedTreeNode.IsLoadingOnDemand = false;
                _selectedTreeNode.IsLoadOnDemandEnabled = false;
            }

            await GetDocumentBreadCrumb();

            await GetFolderMappedRoles();
            RaiseOnRemoveIsBusyCalled();
            RaiseOnTreeNodeSelectionChanged();

            RaiseCommandChanges();
        }

        private void RaiseOnTreeNodeSelectionChanged()
        {
            if (OnTreeNodeSelectionChanged != null)
                OnTreeNodeSelectionChanged.Invoke();
        }

        /// <summary>
        /// The root is a placeholder with a fixed label and no DmId; several checks rely on the
        /// missing DmId to recognise it.
        /// </summary>
        private void AddRootFolder()
        {
            OfficeDocManDirectoryResponse rootFolder = new OfficeDocManDirectoryResponse { FolderFileName = "Shipsure" };
            OfficeDocManDirectoryResponseViewModel dmDirectory = new OfficeDocManDirectoryResponseViewModel(rootFolder, NavigationContext)
            {
                IsRootFolder = true,
                IsVisible = true
            };
            Add(dmDirectory);
        }


        /// <summary>
        /// The property setter raises no change notification, so a binding only learns of this
        /// selection when a later RaisePropertyChanged call is made.
        /// </summary>
        private void SelectRootFolder()
        {
            if (this.Any())
            {
                SelectedTreeNode = this.FirstOrDefault();
            }
            else
            {
                SelectedTreeNode = null;
            }
        }

        private void RaiseOnAddIsBusyCalled()
        {
            if (OnAddIsBusyCalled != null)
                OnAddIsBusyCalled.Invoke();
        }

        private void RaiseOnRemoveIsBusyCalled()
        {
            if (OnRemoveIsBusyCalled != null)
                OnRemoveIsBusyCalled.Invoke();
        }

        private void InitialiseTreeNodeMenuItems()
        {
            if (_treeNodeMenuItems == null)
                TreeNodeMenuItems = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
        }

        /// <summary>
        /// Context menu entries are added only when their security key grants permission, so the
        /// menu can end up empty.
        /// </summary>
        private void AddTreeNodeMenuItems()
        {
            if (_treeNodeMenuItems != null)
            {
                if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "DC38BDCB-9F5E-4EE4-9ABF-F3D96EC0DFA1").Permission)
                    _treeNodeMenuItems.Add(new MenuItem("Create Folder", "Add a new folder under the selected folder", "PlusGeometry", AddFolderCommand));
                if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "E1319E91-EF67-4D4A-88BE-2C61B0F9505A").Permission)
                    _treeNodeMenuItems.Add(new MenuItem("View Folder Details", "View the selected folder", "ViewGeometry", ViewFolderCommand));
                if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "6345D034-A6A5-418A-8E91-DB0529552475").Permission)
                    _treeNodeMenuItems.Add(new MenuItem("Manage Folder", "Edit the selected folder properties", "ConfigurationGeometry", EditFolderCommand));
                if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "AD5F58B4-88A2-470A-ADD4-CE5A2DD54E89").Permission)
                    _treeNodeMenuItems.Add(new MenuItem("Move", "Move the selected folder", "SendtoOfficeJobGeometry", MoveItemCommand));
                if (this.VMService.ModuleService.GetSecurityKey("DocumentManager", "0A415C42-794D-453C-8BE5-0CABE576F549").Permission)
                    _treeNodeMenuItems.Add(new MenuItem("Delete", "Delete the selected folder", "DeleteGeometry", DeleteFolderCommand));

            }
        }

        /// <summary>
        /// Needs a real folder to be selected, which excludes the root, and needs the folder role
        /// check to have passed.
        /// </summary>
        private bool CanAddFolder() => _selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId)
            && this._loggedInUserHasFolderSecurity;

        /// <summary>
        /// True when one of the user's role ids equals the key value of the InformationSystems
        /// role; a missing user or role list gives false.
        /// </summary>
        private bool HasInformationSystemsDepartmentRole() => _user != null && _user.Roles != null && _user.Roles.Any(r => r.RoleId == EnumsHelper.GetKeyValue(UserSecurityRole.InformationSystems));

        private void AddFolder()
        {
            if (this._selectedTreeNode == null)
                return;

            DocumentManagerParameter parameters = new DocumentManagerParameter
            {
                ParentDmId = _selectedTreeNode.DmId,
                ParentId = ID,
                OverviewParentId = _parentId
            };

            this.VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Same rule as CanAddFolder: a real folder must be selected and the role check must have
        /// passed.
        /// </summary>
        private bool CanEditFolder() => _selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId)
            && this._loggedInUserHasFolderSecurity;


        /// <summary>
        /// Edit sends the folder's own id plus its parent's id, whereas add sends the selected
        /// folder as the parent.
        /// </summary>
        private void EditFolder()
        {
            if (this._selectedTreeNode == null)
                return;

            DocumentManagerParameter parameters = new DocumentManagerParameter
            {
                ParentDmId = _selectedTreeNode.ParentId,
                DMId = _selectedTreeNode.DmId,
                ParentId = ID,
                OverviewParentId = _parentId
            };
            this.VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, parameters);
        }

        private async Task GetCurrentUser()
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();
            try
            {
                _user = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }
        }

        private bool CanDeleteDirectory() => _selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId)
             && this._loggedInUserHasFolderSecurity;

        /// <summary>
        /// Deletes only the selected folder; the async work runs without being awaited, so this
        /// returns before the confirmation appears.
        /// </summary>
        private void DeleteDirectory()
        {
            if (this._selectedTreeNode == null || string.IsNullOrWhiteSpace(_selectedTreeNode.DmId))
                return;

            List<string> dmIds = new List<string> { this._selectedTreeNode.DmId };
            _ = this.DeleteDirectoryAsync(dmIds);

        }

        /// <summary>
        /// Viewing needs only a real folder and skips the folder role check that gates the editing
        /// commands.
        /// </summary>
        private bool CanViewFolder() => _selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId);

        private void ViewFolder()
        {
            if (this._selectedTreeNode == null)
                return;

            DocumentManagerParameter parameters = new DocumentManagerParameter
            {
                ParentDmId = _selectedTreeNode.ParentId,
                DMId = _selectedTreeNode.DmId,
                ParentId = ID,
                OverviewParentId = _parentId,
                IsViewMode = true
            };
            this.VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Returns folder and file counts for the given ids, or null when the list is empty or the
        /// call is cancelled.
        /// </summary>
        private async Task<DocumentManagerFolderHierarchyDetail> GetDocumentManagerFolderHierarchyDetail(List<string> dmIds)
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();
            DocumentManagerFolderFileActionRequest request = GetDocumentManagerFolderFileActionRequest(dmIds);
            DocumentManagerFolderHierarchyDetail response = null;

            try
            {
                if (request != null)
                {
                    response = await this.VMService.DataService.DocumentManagerAPI.GetDocumentManagerFolderHierarchyDetail(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            return response;
        }

        /// <summary>
        /// Returns null for a null or empty list, and callers then skip the service call.
        /// </summary>
        private DocumentManagerFolderFileActionRequest GetDocumentManagerFolderFileActionRequest(List<string> dmIds)
        {
            if (dmIds != null && dmIds.Any())
                return new DocumentManagerFolderFileActionRequest
                {
                    FolderId = dmIds,
                };
            else return null;
        }

        private DialogParameters GetDeleteFolderAlertDialogParameters(string message)
        => new DialogParameters
        {
            Content = message,
            OkButtonContent = "Delete",
            CancelButtonContent = "Cancel"
        };

        /// <summary>
        /// Example: 2 folders, 3 files and no linked modules give a line for the 2 folders, a line
        /// for the 3 files, a blank line, then the plain confirmation question. Null details give
        /// only the question.
        /// </summary>
        private string GetDeleteFolderMessage(DocumentManagerFolderHierarchyDetail folderDetails, int linkedModulesCount)
        {
            if (folderDetails == null)
                return "Are you sure you want to delete selected folder?";

            string deleteMessage = "";
            // The blank-line separator is added only when there is at least one count line to
            // separate from the question.
            if (folderDetails.FolderCount > 0 || folderDetails.FileCount > 0)
            {
                if (folderDetails.FolderCount > 0)
                {
                    deleteMessage += "Total Folder(s) to be deleted: " + folderDetails.FolderCount.ToString();
                    if (folderDetails.FileCount > 0)
                    {
                        deleteMessage += " \n";
                    }
                }
                if (folderDetails.FileCount > 0)
                {
                    deleteMessage += "Total File(s) to be deleted: " + folderDetails.FileCount.ToString();
                }
                deleteMessage += "\n\n";
            }
            // Any linked module count above zero switches to the warning that files are linked to
            // modules.
            if (linkedModulesCount > 0)
            {
                deleteMessage += $"Files are linked to some modules, are you sure you\nwant to delete selected folder?";
            }
            else
            {
                deleteMessage += $"Are you sure you want to delete selected folder?";
            }

            return deleteMessage;
        }

        /// <summary>
        /// Gathers the counts, builds the message and opens a confirmation; the deletion itself
        /// runs only from the dialog's close handler.
        /// </summary>
        private async Task DeleteDirectoryAsync(List<string> dmIds)
        {
            if (dmIds == null || !dmIds.Any())
                return;

            var folderDetails = await this.GetDocumentManagerFolderHierarchyDetail(dmIds);
            var linkedModulesCount = await GetDocManFilesLinkedModulesCount(dmIds);
            string message = GetDeleteFolderMessage(folderDetails, linkedModulesCount);
            var dialogParameters = this.GetDeleteFolderAlertDialogParameters(message);

            // Ids are stored before the dialog opens, because the close handler reads them from
            // this field and takes no arguments.
            _deleteDmIds = dmIds;
            dialogParameters.Closed = this.OnDeleteTreeFolderAlertClosed;
            this.VMService.DialogService.Confirm(dialogParameters);
        }
        /// <summary>
        /// Returns the total link count reported for the folder, or 0 for an empty list, a
        /// cancelled call or an empty response.
        /// </summary>
        private async Task<int> GetDocManFilesLinkedModulesCount(List<string> dmIds)
        {
            if (dmIds != null && dmIds.Any())
            {
                AddIsBusy();
                List<DocManLinkedModuleCountResponse> response = new List<DocManLinkedModuleCountResponse>();
                // Only the first id in the list is sent in the request.
                var request = new DocManLinkedModuleCountRequest { FolderId = dmIds.FirstOrDefault() };
                try
                {
                    var token = GetCurrentCancellationToken();
                    response = await this.VMService.DataService.DocumentManagerCoreAPI.GetDocManFilesLinkedModulesCount(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    // Sum over nullable counts skips nulls: link counts 2, null and 3 give 5, and
                    // the ?? turns the nullable result into an int.
                    return response.Sum(x => x.LinksCount)??0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Calls the delete service, reports success or failure, then reloads the whole tree in
        /// both cases so the display matches the server.
        /// </summary>
        private async Task DeleteDocumentManagerFolderHierarchy(DocumentManagerFolderFileActionRequest request, string successMessage, string failureMessage)
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();
            UpdateResponse<bool> result = null;

            try
            {
                if (request != null)
                {
                    result = await this.VMService.DataService.DocumentManagerAPI.DeleteDocumentManagerFolderHierarchy(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            // A null result, which includes a cancelled call, counts as failure and shows the
            // error message.
            if (result != null && result.Result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, successMessage);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, failureMessage);
            }
            // After reloading, the root is selected because the deleted folder may have been the
            // selection; the search is reapplied and the delete callback is raised.
            await GetDocManFolderHierarchyForOffice();
            SelectRootFolder();
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                Search();
            }
            if (OnDeleteFolderRetrieveCountUpdate != null)
            {
                OnDeleteFolderRetrieveCountUpdate.Invoke();
            }
        }

        private void OnDeleteTreeFolderAlertClosed(bool? shouldDelete)
        {
            // When the dialog closes, the folders captured when the delete was started are
            // deleted, not the node that is selected at that moment.
            if (shouldDelete == true && _deleteDmIds != null && _deleteDmIds.Any())
            {
                DocumentManagerFolderFileActionRequest request = GetDocumentManagerFolderFileActionRequest(_deleteDmIds);
                _ = this.DeleteDocumentManagerFolderHierarchy(request, "Folder(s)/File(s) deleted successfully.", "Failed to delete Folder(s)/File(s).");
            }
        }

        /// <summary>
        /// Moves to a folder picked in the right-hand listing, looking first among the direct
        /// children of the selected tree node.
        /// </summary>
        public void NavigateFolder(OfficeDocManFileFolderResponseViewModel item)
        {
            if (item != null && !string.IsNullOrWhiteSpace(item.DmId) && _selectedTreeNode != null
                && _selectedTreeNode.ChildNodes != null && _selectedTreeNode.ChildNodes.Any())
            {
                this._selectedDmId = item.DmId;
                var parentTreeNode = _selectedTreeNode;
                var childNode = _selectedTreeNode.ChildNodes.FirstOrDefault(n => n.DmId == item.DmId);

                // While searching, the target may be filtered out of the tree, so the listing gets
                // the target and the tree keeps the parent selected.
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    RightSideListingSelectedTreeNode = childNode;
                    // When the folder is not a direct child, it is searched for at any depth below
                    // the parent, and the tree then goes back to showing the parent.
                    if (childNode == null)
                    {
                        this.TraverseHierarchy(parentTreeNode, item.DmId);
                        SetParentNodeForDisplay(parentTreeNode);
                    }
                    else if (!childNode.IsVisible)
                    {
                        SelectedTreeNode = childNode;
                        SetParentNodeForDisplay(parentTreeNode);
                    }
                    else if (childNode.IsVisible)
                    {
                        SelectedTreeNode = childNode;
                    }
                }
                else
                {
                    SelectedTreeNode = childNode;
                }
            }
        }

        /// <summary>
        /// Sets the field and raises the change so the tree highlights this node without changing
        /// RightSideListingSelectedTreeNode.
        /// </summary>
        private void SetParentNodeForDisplay(OfficeDocManDirectoryResponseViewModel parentNode)
        {
            if (parentNode != null)
            {
                this._selectedTreeNode = parentNode;
                RaisePropertyChanged(() => SelectedTreeNode);
            }
        }

        /// <summary>
        /// Depth-first search below folder for a child with dmId; each match found sets both the
        /// tree selection and the listing selection.
        /// </summary>
        private void TraverseHierarchy(OfficeDocManDirectoryResponseViewModel folder, string dmId)
        {
            if (!string.IsNullOrWhiteSpace(dmId) && folder != null && folder.ChildNodes != null)
            {
                if (folder.ChildNodes.Any(x => x.DmId == dmId))
                {
                    SelectedTreeNode = folder.ChildNodes.FirstOrDefault(n => n.DmId == dmId);
                    RightSideListingSelectedTreeNode = SelectedTreeNode;
                }
                else
                    folder.ChildNodes.ForEach(x => TraverseHierarchy(x, dmId));
            }
        }

        /// <summary>
        /// Rebuilds the breadcrumb trail for the selected folder from the service, or falls back to
        /// a single root entry.
        /// </summary>
        private async Task GetDocumentBreadCrumb()
        {
            // The cancellation token is replaced before the request is made, and the call below
            // then uses the token obtained afterwards.
            ReleaseCurrentCancelationToken();
            CreateCurrentCancelationToken();
            DocumentManagerBreadCrumbRequest request = GetDocumentManagerBreadCrumbRequest();
            List<DocumentManagerBreadCrumbResponse> response = null;

            // Any failure leaves the response null, so the trail falls back to the single root
            // entry.
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.DocumentManagerAPI.GetDocumentBreadCrumb(request, GetCurrentCancellationToken());
                }
            }
            catch (Exception)
            {

            }
            finally
            {
            }
            if (BreadcrumbItems != null)
            {
                BreadcrumbItems.Reset();
            }


            // The root entry has a null folder id, which NavigateTo treats as a request to go back
            // to the root.
            if (response != null && response.Any())
            {
                AddBreadcrumb(null, "Shipsure > ", NavigationCommand);
                // Entries are ordered by OrderNo descending. Example: X with order 1 and Y with
                // order 2 give the root, then "Y > ", then "X", and only the last entry has no
                // separator.
                List<DocumentManagerBreadCrumbResponse> breadCrum = response.OrderByDescending(x => x.OrderNo).ToList();
                for (int i = 0; i < breadCrum.Count; i++)
                {
                    DocumentManagerBreadCrumbResponse item = breadCrum[i];
                    string separator = i == breadCrum.Count - 1 ? string.Empty : " > ";
                    AddBreadcrumb(item.DmId, $"{item.FolderName}{separator}", NavigationCommand);
                }
            }
            else
            {
                AddBreadcrumb(null, "Shipsure", NavigationCommand);
            }

        }

        public void AddBreadcrumb(string folderId, string folderName, ICommand navigationCommand)
        {
            BreadcrumbItems.Add(new BreadcrumbItem { FolderId = folderId, FolderName = folderName, NavigationCommand = navigationCommand });
        }

        /// <summary>
        /// Handles breadcrumb clicks: a null id goes to the root, and any other id is resolved by
        /// walking the tree along the breadcrumb entries.
        /// </summary>
        private void NavigateTo(string dmId)
        {
            // Navigation is skipped only when the id repeats the current selection, no search is
            // active and the id is not blank.
            if ((!string.IsNullOrWhiteSpace(dmId) && string.IsNullOrWhiteSpace(_selectedDmId))
                || (!string.IsNullOrWhiteSpace(_selectedDmId) && !string.IsNullOrWhiteSpace(dmId) && !Equals(_selectedDmId, dmId))
                || (_selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId) && !Equals(_selectedDmId, _selectedTreeNode.DmId))
                || string.IsNullOrWhiteSpace(dmId) || !string.IsNullOrWhiteSpace(SearchText))
            {
                OfficeDocManDirectoryResponseViewModel parentNode = _selectedTreeNode;
                _selectedDmId = dmId;
                if (string.IsNullOrWhiteSpace(dmId))
                {
                    // The root is always the first item, so a blank id selects it directly.
                    var rootNode = Items.First();
                    SelectedTreeNode = rootNode;
                }
                else if (BreadcrumbItems != null && BreadcrumbItems.Any())
                {
                    // Breadcrumb position matches tree depth. Example: entries root, Y, X and a
                    // click on X give index 2, so the loop steps root to Y at i=1 and Y to X at
                    // i=2.
                    int index = BreadcrumbItems.IndexOf(BreadcrumbItems.FirstOrDefault(item => item.FolderId == dmId));
                    int numberOfFolderToBeNavigated = ++index;
                    OfficeDocManDirectoryResponseViewModel folderToBeNavigated = Items.First();
                    for (int i = 1; i < numberOfFolderToBeNavigated; i++)
                    {
                        folderToBeNavigated = folderToBeNavigated.ChildNodes.Where(y => y.DmId == BreadcrumbItems[i].FolderId).FirstOrDefault();
                    }
                    if (folderToBeNavigated != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SearchText))
                        {
                            RightSideListingSelectedTreeNode = folderToBeNavigated;
                            // During a search, the listing always shows the target. Reselecting
                            // the same node reruns the selection hook; a target below the previous
                            // node keeps the tree on that node; any other target is selected in
                            // the tree.
                            if (SelectedTreeNode.Equals(folderToBeNavigated))
                            {
                                OnSelectedTreeNodeChanged();
                            }
                            else if (IsChildOf(dmId, parentNode))
                            {
                                SelectedTreeNode = folderToBeNavigated;
                                SetParentNodeForDisplay(parentNode);
                            }
                            else
                            {
                                SelectedTreeNode = folderToBeNavigated;
                            }
                        }
                        else
                        {
                            SelectedTreeNode = folderToBeNavigated;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when childDmId is found at any depth below parentNode; it returns false for a blank
        /// id or a node without children.
        /// </summary>
        private bool IsChildOf(string childDmId, OfficeDocManDirectoryResponseViewModel parentNode)
        {
            if (!string.IsNullOrWhiteSpace(childDmId) && parentNode != null && parentNode.ChildNodes != null)
            {
                if (parentNode.ChildNodes.Any(x => x.DmId == childDmId))
                {
                    return true;
                }
                else
                {
                   return parentNode.ChildNodes.Any(x=> IsChildOf(childDmId, x));
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Returns null for the root or an empty selection, so no breadcrumb call is made for them.
        /// </summary>
        private DocumentManagerBreadCrumbRequest GetDocumentManagerBreadCrumbRequest()
        {
            if (_selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId))
                return new DocumentManagerBreadCrumbRequest
                {
                    DmId = _selectedTreeNode.DmId
                };
            else return null;
        }
        /// <summary>
        /// Opens the move dialog for the selected folder, passing its current parent; the owning id
        /// passed is _parentId when set, otherwise this collection's ID.
        /// </summary>
        private void MoveItem()
        {
            var dmIds = new List<string>();

            dmIds.Add(_selectedTreeNode.DmId);

            string parentDmId = _selectedTreeNode.ParentId;

            DocumentManagerParameter parameter = new DocumentManagerParameter
            {
                ParentId = !string.IsNullOrWhiteSpace(_parentId) ? _parentId : ID,
                ParentDmId = parentDmId,
                DmIds = dmIds
            };
            this.VMService.ModuleNavigationService.DocumentManager.NavigateMoveToAnotherDirectorDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Unlike the other editing commands, this also rechecks the move permission key each time
        /// it is evaluated.
        /// </summary>
        private bool CanMoveItem() => _selectedTreeNode != null && !string.IsNullOrWhiteSpace(_selectedTreeNode.DmId)
            && this.VMService.ModuleService.GetSecurityKey("DocumentManager", "AD5F58B4-88A2-470A-ADD4-CE5A2DD54E89").Permission
             && this._loggedInUserHasFolderSecurity;

        private bool CanSearch()
            => !string.IsNullOrWhiteSpace(SearchText);

        /// <summary>
        /// Filters the tree by the search text and marks the search as done.
        /// </summary>
        private void Search()
        {
            GetFilteredData();
            IsSearchComplete = true;
        }

        /// <summary>
        /// Enabled after a completed search even if the text has since been cleared, so the
        /// filtered tree can still be reset.
        /// </summary>
        private bool CanClearSearch()
            => IsSearchComplete || !string.IsNullOrWhiteSpace(SearchText);

        private bool CanNavigateFolder(OfficeDocManFileFolderResponseViewModel item)
            => item != null && !string.IsNullOrWhiteSpace(item.DmId);

        /// <summary>
        /// The text is cleared before GetFilteredData runs, so the rebuild passes a null filter and
        /// restores the full tree.
        /// </summary>
        private void ClearSearch()
        {
            SearchText = null;
            IsSearchComplete = false;
            SelectRootFolder();
            GetFilteredData();
        }

        /// <summary>
        /// Loads the roles mapped to the selected folder, including mappings inherited from
        /// parents, and then recomputes the user's folder security flag.
        /// </summary>
        private async Task GetFolderMappedRoles()
        {
            if (_selectedTreeNode != null && !String.IsNullOrWhiteSpace(_selectedTreeNode.DmId))
            {
                List<DocumentManagerRoleMappingDetail> response = null;
                try
                {
                    response = await this.VMService.DataService.DocumentManagerAPI.GetDocManFolderMappedRoles(new DocManFolderMappingRequest { FolderId = SelectedTreeNode.DmId, GetParentMappings = true }, CancellationToken.None);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                }

                // When any role is checked, only checked roles are kept; otherwise the raw
                // response is stored, which may be null or hold only unchecked roles.
                if (response != null && response.Any(x => x.IsChecked))
                    SelectedTreeNode.MappedRoles = response.Where(x => x.IsChecked).ToList();
                else
                    SelectedTreeNode.MappedRoles = response;
            }
            // The flag is recomputed even for the root, and it is copied onto the node so the
            // node's own view can read it.
            _loggedInUserHasFolderSecurity = this.CheckLoggedInUserHasFolderSecurity();
            if (SelectedTreeNode != null)
                SelectedTreeNode.LoggedInUserHasFolderSecurity = this._loggedInUserHasFolderSecurity;
        }

        /// <summary>
        /// Defaults to allowed. Access is denied only when the folder has mapped roles, the user
        /// has roles, and none of the user's role ids is among the folder's role identifiers.
        /// </summary>
        private bool CheckLoggedInUserHasFolderSecurity()
        {
            bool bHasSecurity = true;
            if (this.SelectedTreeNode.MappedRoles != null && this.SelectedTreeNode.MappedRoles.Any())
            {
                IEnumerable<string> roleIds = this.SelectedTreeNode.MappedRoles.Select(x => x.RoleIdentifier);
                if (_user != null && _user.Roles != null && _user.Roles.Any() && roleIds != null && roleIds.Any())
                {
                    bHasSecurity = _user.Roles.Any(x => roleIds.Contains(x.RoleId));
                }
            }
            return bHasSecurity;
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                this.OnRefreshComplete.Invoke();
            }
        }

        /// <summary>
        /// Unregisters with the same token used at registration, cleans up the owned nodes and
        /// breadcrumb collection, and nulls callbacks and cached commands so the lazy getters would
        /// build new ones.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister(this, ID + "RefreshPage", new Action<bool>(OnPageRefresh));

            if (_selectedTreeNode != null)
            {
                _selectedTreeNode.Cleanup();
                _selectedTreeNode = null;
            }

            if (_nodesToBeBlockedIds != null)
            {
                _nodesToBeBlockedIds.Clear();
                _nodesToBeBlockedIds = null;
            }

            if (_flatList != null)
            {
                _flatList.Clear();
                _flatList = null;
            }

            if (_breadcrumbItems != null)
            {
                _breadcrumbItems.Cleanup();
                _breadcrumbItems = null;

            }

            if (RightSideListingSelectedTreeNode != null)
            {
                RightSideListingSelectedTreeNode.Cleanup();
                RightSideListingSelectedTreeNode = null;
            }

            OnTreeNodeSelectionChanged = null;
            OnAddIsBusyCalled = null;
            OnRemoveIsBusyCalled = null;
            _addFolderCommand = null;
            _editFolderCommand = null;
            _deleteFolderCommand = null;
            _moveItemCommand = null;
            _navigateFolderCommand = null;
            _createRootFolderCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _viewFolderCommand = null;
            OnRefreshComplete = null;
            OnDeleteFolderRetrieveCountUpdate = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook called after a new tree selection is set.
        /// </summary>
        partial void OnSelectedTreeNodeChanged();

        /// <summary>
        /// Unlike SelectedTreeNode, this setter raises a change notification, as does the ParentId
        /// setter below.
        /// </summary>
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }
    }
}
