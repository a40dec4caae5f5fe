/*
 * Drives a dialog for browsing a document folder tree and picking files to link back to the
 * caller. RefreshAsync reads the navigation parameter and loads the current user, the allowed file
 * extensions and the storage folder in parallel. It then builds the root tree node and selects it,
 * and each change of the selected node rebuilds the breadcrumb path and reloads the paged file
 * list in Items. When that list first finishes loading, the root node populates its folders and
 * the flat folder list is cached; folder searches later rebuild the tree from that cache. Map
 * sends the chosen file or files through the messenger and the OnItemsSelectedToLink callback,
 * then calls CloseAfterSave. Much of the navigation writes _selectedChildTreeNode directly, so the
 * view can highlight one node while the loaded data belongs to another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentHierarchyExplorer
{
    public partial class DocumentHierarchyExplorerDialogViewModel : BaseNavigationViewModel
    {
        #region Members
        /// <summary>
        /// Callback taken from the navigation parameter; Map invokes it with a list of the chosen
        /// entities, a one-item list in single-select mode.
        /// </summary>
        public Action<object> OnItemsSelectedToLink;
        public Action<bool> OnGuidanceDocumentsMappingSaved;

        private User _user;
        private string _parentId;
        /// <summary>
        /// Ids the caller has already linked. Matching file items are flagged IsAlreadyMapped after
        /// every list refresh, and the list is also handed to the root tree node.
        /// </summary>
        private List<string> _exitingIds;
        /// <summary>
        /// Multi-select picks. Each selection callback replaces the list with the collection's
        /// current selection, and CanMap requires it to be non-empty in multi-select mode.
        /// </summary>
        private List<DocumentManagerFileContent> _selectedFileList;
        /// <summary>
        /// Flat list of every folder, captured from the root node after the first list load;
        /// GetFilteredData copies it to rebuild the tree, so folder search depends on that first
        /// load having finished.
        /// </summary>
        private List<DocManFolderResponse> _allFolders;
        /// <summary>
        /// File extensions allowed in the list, filled once by GetStatusList and passed to the item
        /// collection when it is created.
        /// </summary>
        private List<string> _documentTypeFilters;
        /// <summary>
        /// Folder id of the node whose data is loaded. It is set only by SetSelectedDmId, so it can
        /// differ from the node the view shows after SetParentNodeForDisplay.
        /// </summary>
        private string _selectedDmId;
        /// <summary>
        /// Cloud folder name from GetBucketName, handed to the item collection for file searches.
        /// </summary>
        private string _bucketName;
        private List<string> _requestedEttids;
        private bool _isFinalSave;
        private LinkedModuleDetailRequest _linkedModuleRequest;

        private SpecialisedObservableCollection<BreadcrumbItem> _breadcrumbItems;
        private SpecialisedObservableCollection<DocumentManagerTreeNode> _folderTree;
        /// <summary>
        /// Backing field that several navigation paths write directly to skip the setter's reload,
        /// and which they then pair with an explicit reload or property notification.
        /// </summary>
        private DocumentManagerTreeNode _selectedChildTreeNode;
        private BaseScrollItem<DocumentManagerFileContent> _selectedFile;
        private bool _isMultiSelect;
        private string _searchFolderText;
        private bool _isSearchComplete;
        private bool _isExpanded;
        private DocumentHierarchyExplorerScrollCollection _items;
        private string _searchText;
        private string _highlightText;
        private bool _isFileSearchEnabled;
        private SpecialisedObservableCollection<LabelsAdditionalColumn> _additionalColumns;
        private RelayCommand _mapCommand;
        private RelayCommand<string> _navigationCommand;
        private RelayCommand<DocumentManagerFileContent> _navigateFolderCommand;
        private RelayCommand _doubleClickCommand;
        private RelayCommand _searchFolderCommand;
        private RelayCommand _clearFolderSearchCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;
        private RelayCommand<string> _locateFolderCommand;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<BreadcrumbItem> BreadcrumbItems
        {
            get
            {
                return _breadcrumbItems;
            }
            set
            {
                Set(() => BreadcrumbItems, ref _breadcrumbItems, value);
            }
        }

        public SpecialisedObservableCollection<DocumentManagerTreeNode> FolderTree
        {
            get
            {
                return _folderTree;
            }
            set
            {
                Set(() => FolderTree, ref _folderTree, value);
            }

        }

        public DocumentManagerTreeNode SelectedChildTreeNode
        {
            get
            {
                return _selectedChildTreeNode;
            }
            set
            {
                // Reload runs only when the value actually changes and is non-null. Code that
                // assigns the field directly, or reselects the same node, must call
                // OnSelectedChildTreeNodeChanged itself.
                if (Set(() => SelectedChildTreeNode, ref _selectedChildTreeNode, value))
                {
                    if (_selectedChildTreeNode != null)
                    {
                        OnSelectedChildTreeNodeChanged();
                    }
                }
            }
        }

        public BaseScrollItem<DocumentManagerFileContent> SelectedFile
        {
            get
            {
                return _selectedFile;
            }
            set
            {
                // Runs the partial hook only on a real change. This setter does not re-evaluate
                // MapCommand or DoubleClickCommand; that happens through RaiseCommandChanges.
                if (Set(() => SelectedFile, ref _selectedFile, value))
                {
                    OnSelectedFileChanged();
                }
            }
        }

        public bool IsMultiSelect
        {
            get
            {
                return _isMultiSelect;
            }
            set
            {
                Set(() => IsMultiSelect, ref _isMultiSelect, value);
            }
        }

        public string SearchFolderText
        {
            get
            {
                return _searchFolderText;
            }
            set
            {
                // Only the folder search command is re-evaluated here, so it enables as soon as
                // the text has non-blank content.
                if (Set(() => SearchFolderText, ref _searchFolderText, value))
                {
                    if (_searchFolderCommand != null)
                    {
                        _searchFolderCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Set by SearchFolder and cleared by ClearFolderSearch. While true, the clear folder
        /// search command stays enabled even after the text is emptied.
        /// </summary>
        public bool IsSearchComplete
        {
            get
            {
                return _isSearchComplete;
            }
            set
            {
                Set(() => IsSearchComplete, ref _isSearchComplete, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // Toggling expands or collapses every node recursively; on collapse
                // ExpandAllFolders re-expands the root so the first level stays visible.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    if (FolderTree != null && FolderTree.Any())
                    {
                        ExpandAllFolders(FolderTree, value);
                    }
                }
            }
        }

        public DocumentHierarchyExplorerScrollCollection Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Re-evaluates Map, DoubleClick, Search and ClearSearch, so the search buttons
                // follow the typed text.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string HighlightText
        {
            get
            {
                return _highlightText;
            }
            set
            {
                Set(() => HighlightText, ref _highlightText, value);
            }
        }

        /// <summary>
        /// True once a file search has been applied. ClearSearch uses it to decide whether the list
        /// must be reloaded without search parameters.
        /// </summary>
        public bool IsFileSearchEnabled
        {
            get
            {
                return _isFileSearchEnabled;
            }
            set
            {
                Set(() => IsFileSearchEnabled, ref _isFileSearchEnabled, value);
            }
        }

        /// <summary>
        /// Label columns for the file list, rebuilt for each folder whose node carries a label
        /// type; null when there are none.
        /// </summary>
        public SpecialisedObservableCollection<LabelsAdditionalColumn> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }
        #endregion

        #region Structure
        /// <summary>
        /// Attached property that the view sets on its tree control; its change callback stores the
        /// control for scrolling to a located node.
        /// </summary>
        public static readonly DependencyProperty RadTreeViewProperty = DependencyProperty.RegisterAttached("TreeView", typeof(RadTreeView), typeof(DocumentHierarchyExplorerDialogViewModel), new FrameworkPropertyMetadata(OnRadTreeViewChanged));
        /// <summary>
        /// Static, so one control reference is shared by every instance of this view model, and the
        /// last tree to set the property wins. ScrollToSelectedTreeNode reads it.
        /// </summary>
        static RadTreeView treeView = null;
        /// <summary>
        /// Lets the first completed list refresh trigger PopulateRootNode exactly once; the flag is
        /// cleared before the await.
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// Keeps the tree the attached property was set on.
        /// </summary>
        public static void OnRadTreeViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            treeView = obj as RadTreeView;
        }

        public static RadTreeView GetTreeView(DependencyObject element)
        {
            // Reads the attached value from an element, the getter half of the attached property
            // pattern.
            return (RadTreeView)element.GetValue(RadTreeViewProperty);
        }

        public DocumentHierarchyExplorerDialogViewModel()
            : base("Document Hierarchy Explorer", "Document Hierarchy Explorer")
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created lazily on first read. RaiseCommandChanges and the
        /// SearchFolderText setter skip commands that were never created, and Cleanup drops some of
        /// them so a later read rebuilds them.
        /// </summary>
        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap));
            }
        }

        public RelayCommand<string> NavigationCommand
        {
            get
            {
                return _navigationCommand ?? (_navigationCommand = new RelayCommand<string>(NavigateTo));
            }
        }

        public RelayCommand<DocumentManagerFileContent> NavigateFolderCommand
        {
            get
            {
                return _navigateFolderCommand ?? (_navigateFolderCommand = new RelayCommand<DocumentManagerFileContent>(NavigateFolder));
            }
        }

        public RelayCommand DoubleClickCommand
        {
            get
            {
                return _doubleClickCommand ?? (_doubleClickCommand = new RelayCommand(DoubleClick, CanDoubleClick));
            }
        }

        public RelayCommand SearchFolderCommand
        {
            get
            {
                return _searchFolderCommand ?? (_searchFolderCommand = new RelayCommand(SearchFolder, CanFolderSearch));
            }
        }

        public RelayCommand ClearFolderSearchCommand
        {
            get
            {
                return _clearFolderSearchCommand ?? (_clearFolderSearchCommand = new RelayCommand(ClearFolderSearch, CanClearFolderSearch));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));
            }
        }

        public RelayCommand<string> LocateFolderCommand
        {
            get
            {
                return _locateFolderCommand ?? (_locateFolderCommand = new RelayCommand<string>(LocateFolder));
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refresh all the data for the View
        /// </summary>
        /// <param name="parameter">Navigation parameter</param>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters come first because IsMultiSelect and _exitingIds must be set before the
            // root node and the item collection are built.
            ExtractParameters(parameter);
            // The three loads are independent and run concurrently. All of them must finish before
            // the next steps, since the item collection needs _user and _documentTypeFilters and
            // the root node needs _user.
            await Task.WhenAll(GetCurrentUser(), GetStatusList(), GetBucketName());
            InitialiseFolderTree();
            // The collection must exist before the root is selected, or the selection change skips
            // the list reload.
            InitialiseDocumentItems();
            AddRootNode();
            // Adding the root before selecting it matters: SelectRootNode does nothing on an empty
            // tree. Selecting it fires the first list load, whose completion then populates the
            // folders.
            SelectRootNode();
        }

        public override void RaiseCommandChanges()
        {
            // Only the file-list commands are re-evaluated here; the folder search commands are
            // refreshed from SearchFolderText instead.
            if (_mapCommand != null)
            {
                _mapCommand.RaiseCanExecuteChanged();
            }

            if (_doubleClickCommand != null)
            {
                _doubleClickCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_clearSearchCommand != null)
            {
                _clearSearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Document Explorer Methods

        private void InitialiseDocumentItems()
        {
            // Built once. The extension filters and user passed here are fixed for the
            // collection's lifetime, and later calls leave the existing collection as it is.
            if (_items == null)
            {
                _items = new DocumentHierarchyExplorerScrollCollection(NavigationContext, _documentTypeFilters, _user)
                {
                    OnSelectionChanged = FillSelectedFileList,
                    OnRefreshComplete = OnCollectionRefreshComplete
                };
            }
        }

        /// <summary>
        /// Reloads the document list with its current request; the list shows the items once the
        /// load completes.
        /// </summary>
        private void RefreshDocumentItems()
        {
            if (_items != null)
            {
                _items.Refresh();
            }
            // Raised even when _items is null so bindings re-read the property.
            RaisePropertyChanged(() => Items);
        }

        private void OnCollectionRefreshComplete()
        {
            // The collection's callback is a plain Action, so the async work is started and not
            // awaited; failures inside it are not observed here.
            var task = OnCollectionRefreshCompleteAsync();
        }

        /// <summary>
        /// Executes commands once the items have been fetched
        /// </summary>
        private async Task OnCollectionRefreshCompleteAsync()
        {
            if (_items != null)
            {
                // Items whose entity id is in the caller's existing list are flagged so the view
                // can mark them as already linked. A null or empty list skips the scan.
                if (_exitingIds != null && _exitingIds.Any())
                {
                    foreach (var item in _items)
                    {
                        if (item.Entity != null && _exitingIds.Contains(item.Entity.Id))
                        {
                            item.Entity.IsAlreadyMapped = true;
                        }
                    }
                }
                RaisePropertyChanged(() => Items);
            }

            // On the first completed load the selected node is the root, so PopulateRootNode fills
            // the folder tree and caches the flat folder list.
            if (_isInitialLoad)
            {
                _isInitialLoad = false;
                await PopulateRootNode();
            }

            // Re-expands the selected node and clears its loaded flags after every refresh.
            if (SelectedChildTreeNode != null)
            {
                SelectedChildTreeNode.IsExpanded = true;
                SelectedChildTreeNode.IsLoaded = false;
                SelectedChildTreeNode.IsLoadedOndemand = false;
            }

            // Clears the busy state after the load, including any busy count left by the load's
            // start.
            ClearIsBusy();
        }

        /// <summary>
        /// Fills a list with selected files
        /// </summary>
        private void FillSelectedFileList()
        {
            // In single-select mode the list is left untouched; only the commands are
            // re-evaluated, so Map tracks SelectedFile instead.
            if (IsMultiSelect)
            {
                if (_selectedFileList == null)
                {
                    _selectedFileList = new List<DocumentManagerFileContent>();
                }

                if (Items != null && Items.Any())
                {
                    // Replaces any earlier list, so the result mirrors the collection's current
                    // selection and not an accumulation. With no items, the previous list is kept.
                    _selectedFileList = Items.GetSelectedList();
                }
            }

            RaiseCommandChanges();
        }

        #endregion

        #region Init

        /// <summary>
        /// Extracts the parameters passed in for the navigation
        /// </summary>
        /// <param name="parameter">Incoming Parameter</param>
        private void ExtractParameters(object parameter)
        {
            // A bare string carries only the parent id; IsMultiSelect keeps its current value and
            // no callback is set.
            if (parameter is string)
            {
                _parentId = parameter as string;
            }
            else if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter navigationParameter = (CommonViewNavigationParameter)parameter;
                _parentId = navigationParameter.ParentId;
                IsMultiSelect = navigationParameter.IsMultiSelect;
                // Ids already linked by the caller; they end up flagged in the list and passed to
                // the root node.
                _exitingIds = navigationParameter.ExistingIds;
                OnItemsSelectedToLink = navigationParameter.OnItemsSelectedToLink;
            }
            else if (parameter is LinkGuidanceDocumentManagerParameter)
            {
                // This branch sets no _parentId, so Map's messenger token is just the fixed suffix
                // unless a parent id was set earlier. An unrecognised parameter type changes
                // nothing.
                LinkGuidanceDocumentManagerParameter param = parameter as LinkGuidanceDocumentManagerParameter;
                if (param != null)
                {
                    IsMultiSelect = param.IsMultiSelect;
                    _exitingIds = param.DmfIds;
                    _isFinalSave = param.IsFinalSave;
                    _linkedModuleRequest = param.LinkedModuleRequest;
                    OnItemsSelectedToLink = param.OnGuidanceDocumentsSelected;
                }
            }
        }

        private async Task GetCurrentUser()
        {
            // Busy count is raised for the call and always released in finally. A cancelled
            // request leaves _user null, and AddRootNode then adds nothing.
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Load Document Explorer

        /// <summary>
        /// Initialised the Folder Tree Collection
        /// </summary>
        private void InitialiseFolderTree()
        {
            if (_folderTree == null)
            {
                // Assigned through the property so the view is notified of the new collection; an
                // existing tree is reused.
                FolderTree = new SpecialisedObservableCollection<DocumentManagerTreeNode>(NavigationContext);
            }
        }

        /// <summary>
        /// Adds the root node to the Folder Tree
        /// </summary>
        private void AddRootNode()
        {
            // Without a user or tree no root is added, and the later SelectRootNode finds an empty
            // tree and does nothing.
            if (_user == null || _folderTree == null)
            {
                return;
            }

            // The root gets FillSelectedFileList so selections made inside tree nodes update the
            // multi-select list, and _exitingIds so nodes know which files are already linked.
            var rootFolder = new DocumentManagerTreeNode(NavigationContext, _user.UserId, "Shipsure", null, FillSelectedFileList, _exitingIds)
            {
                IsRootFolder = true,
                IsVisible = true
            };

            _folderTree.Add(rootFolder);
        }

        /// <summary>
        /// Select the root node
        /// </summary>
        private void SelectRootNode()
        {
            // Assigning through the property triggers the reload only if the root was not already
            // selected.
            if (_folderTree != null && _folderTree.Any())
            {
                SelectedChildTreeNode = _folderTree.FirstOrDefault();
                ExpandRootNode();
            }
        }

        /// <summary>
        /// To expand the root node
        /// </summary>
        private void ExpandRootNode()
        {
            // Assumes a non-empty tree, which both callers check first; IsLoaded and
            // IsLoadedOndemand are reset together with the expansion.
            FolderTree.FirstOrDefault().IsExpanded = true;
            FolderTree.FirstOrDefault().IsLoaded = false;
            FolderTree.FirstOrDefault().IsLoadedOndemand = false;
        }

        #endregion

        #region Child Folders

        /// <summary>
        /// Executes commands on when the selected treenode is changed
        /// </summary>
        private void OnSelectedChildTreeNodeChanged()
        {
            if (_selectedChildTreeNode != null)
            {
                // The token is taken before anything else so the breadcrumb request is tied to
                // this selection change.
                CancellationToken currentToken = GetCurrentCancellationToken();
                SetSelectedDmId();
                // Not awaited. The breadcrumb request is built from the current node before the
                // method's first await, so it uses this selection even if the node changes later.
                GetDocumentBreadCrumb(currentToken);
                if (_items != null)
                {
                    RefreshDocumentItems();
                }
            }
        }

        private void SetSelectedDmId()
        {
            if (SelectedChildTreeNode != null)
            {
                // Captures the node's folder id now; a later display-only change of
                // _selectedChildTreeNode does not alter it.
                _selectedDmId = _selectedChildTreeNode.FolderId;
            }
        }

        /// <summary>
        /// Refresh the Document Items
        /// </summary>
        /// <returns>Task</returns>
        private async Task RefreshDocumentItemsAsync()
        {
            // Loads label columns for the selected folder and pushes folder, label and search
            // settings into the collection before refreshing it.
            AddIsBusy();
            int? dmLabelTypeId = null;
            List<SearchLabelResponseDto> labelDetailsList = new List<SearchLabelResponseDto>();

            if (_selectedChildTreeNode != null)
            {
                dmLabelTypeId = _selectedChildTreeNode.DmLabelTypeId;
            }
            AdditionalColumns = null;

            // A null or zero label type skips the lookup; the collection then gets an empty label
            // list and no additional columns.
            if ((dmLabelTypeId ?? 0) != 0)
            {
                labelDetailsList = await GetLabelDetailsByParentId(dmLabelTypeId);
                // Only labels whose ParentLabelId equals the folder's label type become columns.
                // For label type 5, a response with parents 5, 5 and 7 gives two columns.
                if (labelDetailsList != null && labelDetailsList.Any(x => x.ParentLabelId == dmLabelTypeId))
                {
                    SetAdditionalColumn(labelDetailsList.Where(x => x.ParentLabelId == dmLabelTypeId).ToList());
                }
            }

            if (_items != null)
            {
                _items.SetDmLabelTypeId(dmLabelTypeId);
                _items.AddAdditionalColumns(AdditionalColumns);
                _items.SetLabelDetailsList(labelDetailsList);
                // Non-blank search text fetches the published entity ids for the folder first;
                // blank text clears both search parameters.
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    await SetRequestForSearch();
                }
                else
                {
                    _items.SetSearchRequestParams(null, null);
                }
                // The flag and highlight follow the text used for this load, so the view
                // highlights what was actually searched.
                IsFileSearchEnabled = !string.IsNullOrWhiteSpace(SearchText);
                HighlightText = SearchText;
                _items.SetFolderId(_selectedDmId);
                _items.Refresh();
            }
        }

        private async Task<List<SearchLabelResponseDto>> GetLabelDetailsByParentId(int? labelTypeID)
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            List<SearchLabelResponseDto> response = null;
            try
            {
                // The nullable id is sent as text; for null, ToString gives an empty string.
                response = await VMService.DataService.VDocumentAPI.GetLabelDetailsByParentId(labelTypeID.ToString(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Sets the Additional columns
        /// </summary>
        /// <param name="data">Label details</param>
        private void SetAdditionalColumn(List<SearchLabelResponseDto> data)
        {
            if (data != null)
            {
                // One column per label, keyed by the label id. Headers are upper-cased and blank
                // names give an empty header; widths stay between 60 and 180.
                AdditionalColumns = new SpecialisedObservableCollection<LabelsAdditionalColumn>(
               NavigationContext, data.Select(x => new LabelsAdditionalColumn(NavigationContext)
               {
                   Identifier = x.LabelId.ToString(),
                   SubCategoryId = x.LabelId,
                   SubCategoryName = x.LabelName,
                   Header = !string.IsNullOrWhiteSpace(x.LabelName) ? x.LabelName.ToUpper() : string.Empty,
                   ContentTemplate = "LabelAdditionalColumnCellValueTemplate",
                   HeaderStyle = "SubCategoryHeaderStyle",
                   MaxWidth = 180,
                   MinWidth = 60
               }
               ));


            }
        }

        private async Task GetStatusList()
        {
            // Fetched only once per view model; a later refresh keeps the list already loaded.
            if (_documentTypeFilters == null || !_documentTypeFilters.Any())
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<CloudEntityExtensionDetail> response = null;
                try
                {
                    // The same fixed table id is used by GetBucketName.
                    response = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000226", default(string), token);
                }
                catch (OperationCanceledException)
                {
                }

                // An empty or cancelled response leaves the filters null, and the collection and
                // search request then get no type restriction.
                if (response != null && response.Any())
                {
                    // An entry for .url is appended to the server's list so link files are always
                    // allowed whenever the server returns any extensions.
                    response.Add(new CloudEntityExtensionDetail() { DetExtension = ".url", DetName = "URL" });
                    _documentTypeFilters = response.Select(fileType => fileType.DetExtension).ToList();
                }
            }
        }
        #endregion

        #region Navigate Methods

        /// <summary>
        /// Execute when clicked on a breadcrumb item
        /// </summary>
        /// <param name="dmId"> Folder id</param>
        private void NavigateTo(string dmId)
        {
            // Rebuilds the path to the clicked breadcrumb by walking down from the root.
            if (_folderTree != null && _folderTree.Any())
            {
                if (BreadcrumbItems != null && BreadcrumbItems.Any())
                {
                    DocumentManagerTreeNode selectedFolder = _selectedChildTreeNode;
                    // Index 0 is the root entry, whose FolderId is null. Clicking the third folder
                    // of root > A > B > C gives index 3, so the loop below matches A, then B, then
                    // C. A null id matches the root entry, and an id not found gives -1, so both
                    // end on the root.
                    int selectedItemIndex = BreadcrumbItems.IndexOf(BreadcrumbItems.FirstOrDefault(item => item.FolderId == dmId));
                    int itemToSelectIndex = selectedItemIndex + 1;

                    DocumentManagerTreeNode node = _folderTree.First();

                    // loops the hierarchy till it finds the required node
                    for (int i = 1; i < itemToSelectIndex; i++)
                    {
                        // A folder missing from the loaded children makes node null, and the next
                        // step then throws; the path is assumed to be loaded.
                        node = node.ChildTreeNodes.Where(y => y.FolderId == BreadcrumbItems[i].FolderId).FirstOrDefault();
                    }

                    if (node != null)
                    {
                        // With a folder filter applied, the display may differ from the loaded
                        // node, so the choice depends on where the clicked folder sits.
                        if (!string.IsNullOrWhiteSpace(SearchFolderText))
                        {
                            // Reselecting the same node would not fire the setter, so the reload
                            // is called directly.
                            if (SelectedChildTreeNode.Equals(node))
                            {
                                OnSelectedChildTreeNodeChanged();
                            }
                            else if (IsChildOf(dmId, selectedFolder))
                            {
                                SelectedChildTreeNode = node;
                                SetParentNodeForDisplay(selectedFolder);
                            }
                            else
                            {
                                SelectedChildTreeNode = node;
                            }
                        }
                        else
                        {
                            SelectedChildTreeNode = node;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To set the parent node for display
        /// </summary>
        /// <param name="parentNode">Parent Tree Node</param>
        private void SetParentNodeForDisplay(DocumentManagerTreeNode parentNode)
        {
            if (parentNode != null)
            {
                // Writes the field and notifies the view without reloading. The view highlights
                // this node while the list and breadcrumbs stay on the node loaded just before.
                _selectedChildTreeNode = parentNode;
                RaisePropertyChanged(() => SelectedChildTreeNode);
            }
        }

        /// <summary>
        /// returns true if the child is already available in a hierarchy
        /// </summary>
        /// <param name="childDmId">Dm id to be validated</param>
        /// <param name="parentNode">Node where to look for</param>
        /// <returns></returns>
        private bool IsChildOf(string childDmId, DocumentManagerTreeNode parentNode)
        {
            // Depth-first search of the loaded children; a blank id, null node or null child list
            // gives false.
            if (!string.IsNullOrWhiteSpace(childDmId) && parentNode != null && parentNode.ChildTreeNodes != null)
            {
                if (parentNode.ChildTreeNodes.Any(x => x.FolderId == childDmId))
                {
                    return true;
                }
                else
                {
                    return parentNode.ChildTreeNodes.Any(x => IsChildOf(childDmId, x));
                }
            }
            return false;
        }
        /// <summary>
        /// Execute when clicked on a folder navigation button
        /// </summary>
        /// <param name="item">Selected File</param>
        public void NavigateFolder(DocumentManagerFileContent item)
        {
            // Only acts when a folder is selected and has loaded children, since the target is
            // looked up among them.
            if (item != null && !string.IsNullOrWhiteSpace(item.ParentFolderId) && _selectedChildTreeNode != null && _selectedChildTreeNode.ChildTreeNodes != null && _selectedChildTreeNode.ChildTreeNodes.Any())
            {
                DocumentManagerTreeNode alreadyChildNode = _selectedChildTreeNode;
                // The item's ParentFolderId is matched against the selected node's direct
                // children; this is the folder that gets opened.
                DocumentManagerTreeNode parentFolder = _selectedChildTreeNode.ChildTreeNodes.FirstOrDefault(n => n.FolderId == item.ParentFolderId);

                if (!string.IsNullOrWhiteSpace(SearchFolderText))
                {
                    // Not a direct child under a filter: the whole subtree is searched and selects
                    // the first match, then the view is pointed back at the starting node.
                    if (parentFolder == null)
                    {
                        TraverseHierarchy(alreadyChildNode, item.ParentFolderId);
                        SetParentNodeForDisplay(alreadyChildNode);
                    }
                    else if (!parentFolder.IsVisible)
                    {
                        SelectedChildTreeNode = parentFolder;
                        SetParentNodeForDisplay(alreadyChildNode);
                    }
                    else if (parentFolder.IsVisible)
                    {
                        SelectedChildTreeNode = parentFolder;
                    }
                }
                else
                {
                    SelectedChildTreeNode = parentFolder;
                }
            }
        }

        /// <summary>
        /// Locates the folder in the tree without waiting for it.
        /// </summary>
        private void LocateFolder(string folderId)
        {
            // Started without awaiting, since the command passes a plain delegate.
            var task = LocateFolderAsync(folderId);
        }

        /// <summary>
        /// Expands the selected folder node in the treenode and navigated to the location in the document collection
        /// </summary>
        /// <param name="folderId">Folder id of the folder to be located</param>
        private async Task LocateFolderAsync(string folderId)
        {
            // The server returns the folder's ancestors; GetFolderHierarchy sorts them by OrderNo
            // descending, and each entry is matched against the children of the node reached so
            // far, starting at the root.
            List<DocumentManagerBreadCrumbResponse> response = await GetFolderHierarchy(folderId);

            if (response != null && response.Any())
            {
                if (FolderTree != null && FolderTree.Any())
                {
                    DocumentManagerTreeNode selectedFolder = FolderTree.FirstOrDefault();
                    foreach (var folder in response)
                    {
                        // Descent stops once the current node has no loaded children; the
                        // remaining path entries are skipped and the deepest node reached is
                        // selected.
                        if (selectedFolder != null && selectedFolder.ChildTreeNodes != null && selectedFolder.ChildTreeNodes.Any())
                        {
                            selectedFolder.IsExpanded = true;
                            if (selectedFolder.ChildTreeNodes != null && selectedFolder.ChildTreeNodes.Any())
                            {
                                selectedFolder = selectedFolder.ChildTreeNodes.FirstOrDefault(x => x.FolderId == folder.DmId);
                            }
                        }
                    }
                    // Selecting through the property loads the folder's data before the control
                    // scrolls to it.
                    SelectedChildTreeNode = selectedFolder;
                    ScrollToSelectedTreeNode();
                }
            }
        }

        /// <summary>
        /// To scroll to the located tree node
        /// </summary>
        private void ScrollToSelectedTreeNode()
        {
            // Uses the control held in the static field; the returned container is null when the
            // control has not generated one for the node, and then nothing scrolls.
            RadTreeViewItem container = treeView.ContainerFromItemRecursive(SelectedChildTreeNode);
            if (container != null)
            {
                container.BringIntoView();
            }
        }

        /// <summary>
        /// To get the folder hierarchy
        /// </summary>
        /// <param name="folderId">The id of the folder to be located</param>
        private async Task<List<DocumentManagerBreadCrumbResponse>> GetFolderHierarchy(string folderId)
        {
            // Uses no cancellation token, unlike the breadcrumb load.
            DocumentManagerBreadCrumbRequest request = new DocumentManagerBreadCrumbRequest()
            {
                DmId = folderId
            };

            List<DocumentManagerBreadCrumbResponse> response = null;
            AddIsBusy();

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.DocumentManagerAPI.GetDocumentBreadCrumb(request);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Sorted the same way as the breadcrumbs so callers walk the path in one order.
                return response.OrderByDescending(x => x.OrderNo).ToList();
            }
            return null;
        }

        /// <summary>
        /// Traverse through the hierarchy
        /// </summary>
        /// <param name="folder">starting folder node</param>
        /// <param name="dmId">id of the node to be found</param>
        private void TraverseHierarchy(DocumentManagerTreeNode folder, string dmId)
        {
            // Stops at the first level where a direct child matches and selects it through the
            // property, so the folder loads. Otherwise each child subtree is searched in turn.
            if (!string.IsNullOrWhiteSpace(dmId) && folder != null && folder.ChildTreeNodes != null)
            {
                if (folder.ChildTreeNodes.Any(x => x.FolderId == dmId))
                {
                    SelectedChildTreeNode = folder.ChildTreeNodes.FirstOrDefault(n => n.FolderId == dmId);
                }
                else
                {
                    folder.ChildTreeNodes.ForEach(x => TraverseHierarchy(x, dmId));
                }
            }
        }
        #endregion

        #region BreadCrumb Methods

        /// <summary>
        /// Gets the hierarchical path for the selected file
        /// </summary>
        /// <param name="token">Cancellation Token</param>
        private async Task GetDocumentBreadCrumb(CancellationToken token)
        {
            // Raises the busy count for the breadcrumb request and releases it in finally.
            AddIsBusy();
            if (BreadcrumbItems == null)
            {
                BreadcrumbItems = new SpecialisedObservableCollection<BreadcrumbItem>();
            }
            else
            {
                // Reset empties the existing collection, keeping the same instance bound to the
                // view.
                BreadcrumbItems.Reset();
            }

            // Built before the first await, so it reflects the selection at call time.
            DocumentManagerBreadCrumbRequest request = GetDocumentManagerBreadCrumbRequest();
            List<DocumentManagerBreadCrumbResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.DocumentManagerAPI.GetDocumentBreadCrumb(request, token);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // The root entry carries a null id, which NavigateTo treats as the root. For three
                // folders A, B and C the entries read as the root label, A >, B > and C, with no
                // separator after the last one.
                AddBreadcrumb(null, "Shipsure > ", NavigationCommand);
                var breadCrum = response.OrderByDescending(x => x.OrderNo).ToList();
                for (int i = 0; i < breadCrum.Count; i++)
                {
                    var item = breadCrum[i];
                    string separator = i == breadCrum.Count - 1 ? string.Empty : " > ";
                    AddBreadcrumb(item.DmId, item.FolderName + separator, NavigationCommand);
                }
            }
            else
            {
                // With no path, or the root itself selected, only the root label is shown, without
                // a separator.
                AddBreadcrumb(null, "Shipsure", NavigationCommand);
            }
        }

        /// <summary>
        /// adds folder items to be displayed in the breadcrumbs
        /// </summary>
        /// <param name="folderId"> folder Id</param>
        /// <param name="folderName"> folder name</param>
        /// <param name="navigationCommand">relay command on execution</param>
        public void AddBreadcrumb(string folderId, string folderName, ICommand navigationCommand)
        {
            // Assumes BreadcrumbItems exists; only GetDocumentBreadCrumb creates it, and it does
            // so before adding.
            BreadcrumbItems.Add(new BreadcrumbItem() { FolderId = folderId, FolderName = folderName, NavigationCommand = navigationCommand });
        }

        /// <summary>
        /// Gets the Document Manager BreadCrumb Request
        /// </summary>
        /// <returns>Document Manager request</returns>
        private DocumentManagerBreadCrumbRequest GetDocumentManagerBreadCrumbRequest()
        {
            // The request needs a non-blank folder id; otherwise no call is made.
            if (_selectedChildTreeNode != null && !string.IsNullOrWhiteSpace(_selectedChildTreeNode.FolderId))
            {
                return new DocumentManagerBreadCrumbRequest()
                {
                    DmId = _selectedChildTreeNode.FolderId
                };
            }
            return null;
        }
        #endregion

        #region Folder Methods

        /// <summary>
        /// To Populate the root note of the tree
        /// </summary>
        public async Task PopulateRootNode()
        {
            if (_selectedChildTreeNode != null)
            {
                // Runs on the current selection, which is the root on the first load, and then
                // caches its flat list of folders for folder search.
                await _selectedChildTreeNode.PopulateRootNode();
                _allFolders = _selectedChildTreeNode.GetAllFolderList();
            }
        }
        #endregion

        #region Button Commands Executions

        /// <summary>
        /// To check if the command can be executed
        /// </summary>
        /// <returns>If it can be executed</returns>
        private bool CanMap()
        {
            // In single-select mode the picked item must be a file. In multi-select mode the first
            // part is always false, so only a non-empty _selectedFileList enables Map.
            return !(_selectedFile == null ||
                                _selectedFile.Entity == null ||
                                !_selectedFile.Entity.IsFile ||
                                IsMultiSelect) ||
                                (IsMultiSelect && _selectedFileList != null && _selectedFileList.Any());
        }

        /// <summary>
        /// To Map selected file
        /// </summary>
        private void Map()
        {
            if (IsMultiSelect)
            {
                // The messenger token combines the parent id with a fixed suffix, so only
                // receivers registered with the same parent id get the selection.
                Messenger.Default.Send(_selectedFileList, _parentId + "MapDocumentFile");
                if (OnItemsSelectedToLink != null)
                {
                    OnItemsSelectedToLink(_selectedFileList);
                }
            }
            else
            {
                // Relies on CanMap having ensured the selected item holds an entity in
                // single-select mode.
                Messenger.Default.Send(_selectedFile.Entity, _parentId + "MapDocumentFile");
                if (OnItemsSelectedToLink != null)
                {
                    // The callback always gets a list, even for a single file, so callers handle
                    // one shape.
                    OnItemsSelectedToLink(new List<DocumentManagerFileContent> { _selectedFile.Entity });
                }
            }

            CloseAfterSave();
        }

        /// <summary>
        /// Sets the command to enabled or not
        /// </summary>
        /// <returns>True if the command can be executed</returns>
        private bool CanDoubleClick()
        {
            return SelectedFile != null;
        }

        /// <summary>
        /// Double click event function
        /// </summary>
        private void DoubleClick()
        {
            // Only folders navigate on double-click; double-clicking a file does nothing here.
            if (SelectedFile != null && SelectedFile.Entity != null && !SelectedFile.Entity.IsFile)
            {
                NavigateFolder(SelectedFile.Entity);
            }
        }

        /// <summary>
        /// Gets the filtered tree based on search text
        /// </summary>
        private void GetFilteredData()
        {
            List<DocManFolderResponse> allFolders = new List<DocManFolderResponse>();
            // Remembers the folder loaded before filtering so it can be found again in the rebuilt
            // tree.
            string dmId = _selectedChildTreeNode != null ? _selectedChildTreeNode.FolderId : null;

            // Copies the cached list; the cache must already exist, which needs the first list
            // load to have finished.
            allFolders.AddRange(_allFolders);

            if (_folderTree != null && _folderTree.Any())
            {
                // The root is taken as the working node and its children are cleared, then
                // repopulated from a second copy filtered by the lower-cased search text; null
                // text rebuilds the unfiltered tree.
                _selectedChildTreeNode = _folderTree.FirstOrDefault();
                _selectedChildTreeNode.ChildTreeNodes.Cleanup();
                List<DocManFolderResponse> allFoldersCopy = new List<DocManFolderResponse>();
                allFoldersCopy.AddRange(allFolders);

                _selectedChildTreeNode.PopulateRootNode(allFoldersCopy, SearchFolderText != null ? SearchFolderText.ToLower() : null);
            }

            if (_folderTree != null && _folderTree.Any())
            {
                // Expands everything only when a filter is set and it leaves at least one visible
                // first-level folder; otherwise the tree collapses to the root.
                if (!string.IsNullOrWhiteSpace(SearchFolderText) && _folderTree != null && _folderTree.Any() && _folderTree.FirstOrDefault().ChildTreeNodes.Any(x => x.IsVisible))
                {
                    IsExpanded = true;
                    ExpandAllFolders(_folderTree, true);
                }
                else
                {
                    IsExpanded = false;
                    ExpandRootNode();
                }
            }

            // If the earlier folder no longer appears in the folder list, or none was selected,
            // the root is selected and reloaded explicitly, since the field already points at the
            // root and the setter alone might not fire.
            if (!allFolders.Any(x => x.DmId == dmId))
            {
                dmId = null;
                SelectRootNode();
                OnSelectedChildTreeNodeChanged();
            }
            else
            {
                // Otherwise the root-to-folder path is rebuilt and walked so the same folder is
                // reselected in the new tree.
                List<DocManFolderResponse> flatList = ExtractHierarchy(dmId, allFolders);
                TraverseThroughDocumentTree(flatList);
            }
        }

        /// <summary>
        /// Adds the parent id of the folders in the list
        /// </summary>
        /// <param name="filterFolders">Folder that are to be shown</param>
        /// <param name="folder">The selected folder</param>
        /// <param name="allFolders">All the folders</param>
        private void AddParentIdForFolder(List<DocManFolderResponse> filterFolders, DocManFolderResponse folder, List<DocManFolderResponse> allFolders)
        {
            if (filterFolders == null || folder == null || allFolders == null)
            {
                return;
            }

            var parent = allFolders.FirstOrDefault(x => x.DmId == folder.ParentId && !filterFolders.Contains(x));
            if (parent != null)
            {
                filterFolders.Add(parent);
                if (!string.IsNullOrWhiteSpace(parent.ParentId))
                {
                    AddParentIdForFolder(filterFolders, parent, allFolders);
                }
            }
        }

        /// <summary>
        /// Expands the whole document tree
        /// </summary>
        /// <param name="folders">Document Tree Collection</param>
        /// <param name="isExpand">is to expand or collapse</param>
        private void ExpandAllFolders(SpecialisedObservableCollection<DocumentManagerTreeNode> folders, bool isExpand)
        {
            // Recurses over every loaded child; collapsing ends with ExpandRootFolder, so the
            // first level stays visible.
            foreach (var node in folders)
            {
                node.IsExpanded = isExpand;
                _selectedChildTreeNode.IsLoaded = false;
                _selectedChildTreeNode.IsLoadedOndemand = false;

                if (node != null && node.ChildTreeNodes != null && node.ChildTreeNodes.Any())
                {
                    ExpandAllFolders(node.ChildTreeNodes, isExpand);
                }
            }

            if (!isExpand)
            {
                ExpandRootFolder();
            }
        }

        /// <summary>
        /// To expand the root folder in the tree
        /// </summary>
        private void ExpandRootFolder()
        {
            // Unlike ExpandRootNode this checks for an empty tree and leaves IsLoaded unchanged.
            if (FolderTree.Any())
            {
                FolderTree.FirstOrDefault().IsExpanded = true;
                FolderTree.FirstOrDefault().IsLoadedOndemand = false;
            }
        }

        /// <summary>
        /// Extract a list with hierarchical order from all folders based on current dmId
        /// </summary>
        /// <param name="dmId">current dmId</param>
        /// <param name="flatList">all folders list</param>
        /// <returns>Hierarchical list</returns>
        private List<DocManFolderResponse> ExtractHierarchy(string dmId, List<DocManFolderResponse> flatList)
        {
            // Returns null when the id is blank or missing from the list, which the caller treats
            // as nothing to walk.
            if (flatList == null || !flatList.Any(dm => dm.DmId == dmId) || string.IsNullOrWhiteSpace(dmId))
            {
                return null;
            }
            else
            {
                List<DocManFolderResponse> orderedList = new List<DocManFolderResponse>();

                DocManFolderResponse item = flatList.FirstOrDefault(dm => dm.DmId == dmId);
                orderedList.Add(item);

                dmId = item.ParentId;

                // Follows ParentId links until one is blank or not in the list. For folders X, Y
                // under X and Z under Y, the id of Z collects Z, Y and X, and reversing gives X,
                // Y, Z from the top down.
                while (!string.IsNullOrWhiteSpace(dmId) && flatList.Any(dm => dm.DmId == dmId))
                {
                    DocManFolderResponse parent = flatList.FirstOrDefault(dm => dm.DmId == dmId);
                    orderedList.Add(parent);
                    dmId = parent.ParentId;
                }

                orderedList.Reverse();
                return orderedList;
            }
        }

        /// <summary>
        /// To navigate through the document tracking the folders that needed to be reached till the selected dmId
        /// </summary>
        /// <param name="hierarchy">The folders that needed to be reached</param>
        private void TraverseThroughDocumentTree(List<DocManFolderResponse> hierarchy)
        {

            if (hierarchy != null && hierarchy.Any())
            {
                // Walks from the root along the path, writing the field directly so no reload
                // happens at each step.
                _selectedChildTreeNode = _folderTree.FirstOrDefault();
                DocumentManagerTreeNode treenode = _selectedChildTreeNode;

                foreach (var item in hierarchy)
                {
                    if (_selectedChildTreeNode != null && _selectedChildTreeNode.ChildTreeNodes != null && _selectedChildTreeNode.ChildTreeNodes.Any(n => n.FolderId == item.DmId))
                    {
                        _selectedChildTreeNode = _selectedChildTreeNode.ChildTreeNodes.FirstOrDefault(n => n.FolderId == item.DmId);

                        // Remembers the deepest node the filter leaves visible; the walk itself
                        // still goes as deep as the path allows.
                        if (_selectedChildTreeNode.IsVisible)
                        {
                            treenode = _selectedChildTreeNode;
                        }

                        _selectedChildTreeNode.IsExpanded = true;
                        _selectedChildTreeNode.IsLoaded = false;
                        _selectedChildTreeNode.IsLoadedOndemand = false;
                    }
                    else
                    {
                        // Stops at the first path folder not among the loaded children; the node
                        // reached so far is used.
                        break;
                    }
                }
                // The deepest node reached is announced and loaded once.
                RaisePropertyChanged(() => SelectedChildTreeNode);
                OnSelectedChildTreeNodeChanged();

                if (!string.IsNullOrWhiteSpace(SearchFolderText))
                {
                    // Under a filter, the view is then pointed at the deepest visible ancestor,
                    // while the loaded data stays on the deepest node.
                    SetParentNodeForDisplay(treenode);
                }
            }
        }
        #endregion

        #region Search Methods

        /// <summary>
        /// Filters the folder tree by the search text and marks the search as done.
        /// </summary>
        private void SearchFolder()
        {
            // Rebuilds the tree filtered by the text, then flags the search so the clear command
            // stays available.
            GetFilteredData();
            IsSearchComplete = true;
        }

        private bool CanClearFolderSearch()
        {
            return IsSearchComplete || !string.IsNullOrWhiteSpace(SearchFolderText);
        }

        /// <summary>
        /// To check if the search folder tree command can be executed
        /// </summary>
        /// <returns>If it can be executed</returns>
        private bool CanFolderSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchFolderText);
        }

        /// <summary>
        /// Clears the search folder tree filtered data
        /// </summary>
        private void ClearFolderSearch()
        {
            // The text is cleared first so GetFilteredData repopulates the full tree, and the root
            // is selected beforehand so an unmatched folder falls back to it.
            SearchFolderText = null;
            IsSearchComplete = false;
            SelectRootNode();
            GetFilteredData();
        }

        /// <summary>
        /// To check if the search clear command can be executed
        /// </summary>
        /// <returns>if it can be executed</returns>
        private bool CanClearSearch()
        {
            // Stays enabled after the text is emptied while a search is still applied, so the list
            // can be reloaded without it.
            return !string.IsNullOrWhiteSpace(SearchText) || _isFileSearchEnabled;
        }

        /// <summary>
        /// To clear the search query
        /// </summary>
        private void ClearSearch()
        {
            // Clearing the text also re-evaluates the commands through the SearchText setter.
            SearchText = null;
            if (_isFileSearchEnabled)
            {
                IsFileSearchEnabled = false;
                // Search parameters are dropped before reloading so the list returns to the
                // folder's full contents; SearchText is already null here.
                _items.SetSearchRequestParams(null, SearchText);
                InitialiseDocumentItems();
                RefreshDocumentItems();
            }
        }

        /// <summary>
        /// To check if the search command can be executed
        /// </summary>
        /// <returns>if it can be executed</returns>
        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// To search for the files present the database
        /// </summary>
        private void Search()
        {
            InitialiseDocumentItems();
            // The flag is set before the reload so ClearSearch knows a search was applied.
            IsFileSearchEnabled = true;
            RefreshDocumentItems();
        }

        private async Task SetRequestForSearch()
        {
            if (_items != null)
            {
                // A cancelled lookup gives null entity ids, which are passed on together with the
                // search text.
                List<DocumentManagerSearchResponse> publishEttids = await GetEttIdsForDocumentSearch();
                _items.SetSearchRequestParams(publishEttids, SearchText);
                _items.SetBucketName(_bucketName);
            }
        }

        private async Task<List<DocumentManagerSearchResponse>> GetEttIdsForDocumentSearch()
        {
            List<DocumentManagerSearchResponse> ettIds = null;

            List<string> statusIds = new List<string>();
            // Only the published file status is requested.
            statusIds.Add(EnumsHelper.GetKeyValue(DocumentManagerFileStatus.Publish));
            DocumentManagerSearchRequest requestEttIds = new DocumentManagerSearchRequest()
            {
                FileVersionStatusId = statusIds,
                FolderId = _selectedDmId,
                DocumentTypeList = _documentTypeFilters != null && _documentTypeFilters.Any() ? _documentTypeFilters : null,
                HasViewAllFolderRights = VMService.ModuleService.GetSecurityKey("DocumentManager", "E2637212-CF4D-4A84-ACF5-C48BC754239E").Permission,
            };
            try
            {
                // The busy count is released in finally even when the request is cancelled.
                ettIds = await VMService.DataService.DocumentManagerCoreAPI.GetEttIdsForDocumentSearch(requestEttIds, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return ettIds;
        }

        private List<string> GetTypeListForSearch()
        {
            List<string> searches = new List<string>();
            if (_documentTypeFilters != null && _documentTypeFilters.Any())
            {
                searches.AddRange(_documentTypeFilters.Where(f => f.ToLowerInvariant() == ".pdf" || f.ToLowerInvariant() == ".docx"));
            }

            return searches;
        }
        #endregion

        #region bucket name Methods

        private async Task GetBucketName()
        {
            AddIsBusy();
            CloudEntityTableDetail table = null;

            string etxId = "GLAS00000226";

            try
            {
                // The id is a fixed non-blank constant, so the lookup always runs; the same table
                // id is used for the extension list.
                if (!string.IsNullOrWhiteSpace(etxId))
                {
                    table = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudTableDetailByTableName(etxId, default(string), GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A missing table or a cancellation leaves the bucket name unset for searches.
            if (table != null)
            {
                _bucketName = table.EtxCloudFolder;
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_user != null)
            {
                // Dropping the user means a later AddRootNode adds nothing until RefreshAsync
                // loads a user again.
                _user = null;
            }

            if (_folderTree != null)
            {
                // The tree and the selected node are cleaned separately; the selected node is
                // usually a member of the tree.
                _folderTree.Cleanup();
                _folderTree = null;
            }

            if (_selectedChildTreeNode != null)
            {
                _selectedChildTreeNode.Cleanup();
                _selectedChildTreeNode = null;
            }

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                // Set through the property so bound views see the list disappear.
                Items = null;
            }

            // Dropped commands are rebuilt on their next read by the lazy getters.
            _doubleClickCommand = null;
            _mapCommand = null;
            _searchFolderCommand = null;
            _clearFolderSearchCommand = null;

            base.Cleanup();
        }
        #endregion
        partial void OnSelectedFileChanged();

        public User User
        {
            // The setter raises a change on every assignment, even for the same user.
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }
    }
}
