/*
 * Keeps a scrolling, editable list of T that is filled one page at a time from the abstract
 * GetItems, either as a flat list or split into groups supplied by GetGroups. Refresh and
 * RefreshAsync clear everything first. A flat load then fetches page 1, or every page when
 * AutoPage is on. A grouped load adds one placeholder item per group instead; when an item's view
 * reports that it has loaded, OnViewLoaded asks RetrieveItems for the page it needs. AddPage then
 * stamps each arriving item with its absolute Index. Paging state for each list or group lives in
 * the ScrollPageInfo records, which are rebuilt on every refresh. The busy and scrolling counters
 * must be raised and lowered in pairs around each fetch, and the Delete and Add commands are
 * blocked while work is running or a row is being edited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// T needs a parameterless constructor because grouped loading builds placeholder items with
    /// new T(), and Create builds new items the same way.
    /// </summary>
    public abstract class BaseScrollEditableCollectionViewModel<T> : SpecialisedObservableCollection<T>, IScrollCollection, ICleanup, IEditableCollection
        where T : IScrollItem, new()
    {

        private Action _onRefreshComplete;
        public Action AddMethodAction { get { return _addMethodAction; } set { Set(() => AddMethodAction, ref _addMethodAction, value); } }
        /// <summary>
        /// Starts as an empty delegate, so Add does nothing until a caller assigns one. Cleanup
        /// later sets it to null, which Add tolerates through ?.Invoke.
        /// </summary>
        private Action _addMethodAction = () => { };
        private bool _isAllPagesLoaded = false;
        /// <summary>
        /// Set by RetrieveItems once no placeholder remains and every page of the record has been
        /// requested, or by InitialiseItems when AutoPage finds only one page.
        /// </summary>
        public bool IsAllPagesLoaded { get { return _isAllPagesLoaded; } private set { Set(() => IsAllPagesLoaded, ref _isAllPagesLoaded, value); } }
        public Action OnRefreshComplete { get { return _onRefreshComplete; } set { Set(() => OnRefreshComplete, ref _onRefreshComplete, value); } }
        private bool _autoPage;
        /// <summary>
        /// Marks that RetreiveNextPage raised the busy count, so that AddPage can lower it once the
        /// next page's items have been added.
        /// </summary>
        private bool _isTheCallFromRetriveNextPage = false;
        /// <summary>
        /// When true, InitialiseItems selects the first item of page 1, or clears the selection
        /// when the first load returns nothing.
        /// </summary>
        private readonly bool _enableFirstResultDefaultSelection = false;
        public bool AutoPage { get { return _autoPage; } set { Set(() => AutoPage, ref _autoPage, value); } }
        /// <summary>
        /// Holds one paging record in flat mode and one per group in grouped mode. ClearItems
        /// empties it whenever the collection is cleared, so InitialiseItems and InitialiseGroups
        /// rebuild it after each ClearAll.
        /// </summary>
        private List<ScrollPageInfo> _pageInfos;
        private GroupDefinitionCollection _groupDefinitions;
        public GroupDefinitionCollection GroupDefinitions { get { return _groupDefinitions; } }

        private SortDefinitionCollection _sortDefinitions;
        public SortDefinitionCollection SortDefinitions { get { return _sortDefinitions; } }

        /// <summary>
        /// Counts page fetches that are in flight; IsScrolling is true while any of them is
        /// running. RetrieveItems raises and lowers it in pairs.
        /// </summary>
        private int _isScrollingCount;

        public int IsScrollingCount
        {
            get { return _isScrollingCount; }
        }

        public bool IsScrolling { get { return _isScrollingCount > 0; } }

        /// <summary>
        /// Holds the selection from before the last refresh, so that a subclass can find its
        /// replacement in GetMatchingRecordForPreviousSelection.
        /// </summary>
        protected T _previousSelectedItem;

        public virtual T PreviousSelectedItem
        {
            get { return _previousSelectedItem; }
        }

        public virtual T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A subclass may replace the incoming value through the ref parameter. While
                // IgnoreSelectionChanges is set, this hook is skipped but the value is still
                // stored.
                if (!IgnoreSelectionChanges) OnSelectedItemChanging(ref value);
                // OnSelectedItemChanged, and with it the command refresh, runs only when Set
                // reports that the value actually changed.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        protected T _selectedItem;
        private int _totalPages;
        protected bool IgnoreSelectionChanges = false;

        public int TotalPages
        {
            get { return _totalPages; }
        }

        public bool IsInEditMode { get; private set; }

        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Built on first read through the overridable InitialiseContextMenu, and kept until
        /// Cleanup drops it.
        /// </summary>
        public List<MenuItem> ContextMenu { get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); } }

        #region[Props]
        private int _currentPage;

        public int CurrentPage
        {
            get { return _currentPage; }
            private set { Set(() => CurrentPage, ref _currentPage, value); }
        }

        bool _isProgressBarVisible = false;
        public bool IsProgressBarVisible
        {
            get { return _isProgressBarVisible; }
            private set
            {
                Set(() => IsProgressBarVisible, ref _isProgressBarVisible, value);
            }
        }
        #endregion
        /// <summary>
        /// Fetches the one page described by request. The result's PageNumber, PageSize and
        /// TotalPages decide where AddPage places the items and how far paging goes, and cancelled
        /// work is caught as OperationCanceledException by the callers.
        /// </summary>
        protected abstract Task<ScrollResult<List<T>>> GetItems(PagedRequest request, CancellationToken token);

        protected BaseScrollEditableCollectionViewModel(bool enableFirstResultDefaultSelection= false)
        {
            _pageInfos = new List<ScrollPageInfo> { new ScrollPageInfo() };
            _enableFirstResultDefaultSelection = enableFirstResultDefaultSelection;
            // Must run in the constructor so that the sort and group collections exist, and their
            // change events are hooked, before any refresh.
            Initialise();
        }

        protected BaseScrollEditableCollectionViewModel(INavigationContext context, bool autoPage = false, bool enableFirstResultDefaultSelection = false)
            : base(context)
        {
            _pageInfos = new List<ScrollPageInfo> { new ScrollPageInfo() };
            AutoPage = autoPage;
            _enableFirstResultDefaultSelection = enableFirstResultDefaultSelection;
            Initialise();
        }

        /// <summary>
        /// Asks subclasses for their sort and group options and subscribes to their change events,
        /// so choosing a sort or a grouping triggers a full Refresh.
        /// </summary>
        private void Initialise()
        {
            _sortDefinitions = CreateSorts();
            _groupDefinitions = CreateGroups();

            RaisePropertyChanged(() => SortDefinitions);
            RaisePropertyChanged(() => GroupDefinitions);

            SortDefinitions.SortChanged += SortDefinitionsOnSortChanged;
            GroupDefinitions.GroupChanged += GroupDefinitionsOnGroupChanged;
        }

        /// <summary>
        /// Fire-and-forget form of RefreshAsync, used by the sort and group change handlers. It
        /// cannot be awaited, so callers that need to know when loading ends should use
        /// RefreshAsync.
        /// </summary>
        public override async void Refresh()
        {
            // Remembers the selection before ClearAll empties the list, so InitialiseItems can
            // look for its match afterwards. A null selection keeps the older remembered item.
            if (_selectedItem != null)
            {
                _previousSelectedItem = _selectedItem;
            }

            ClearAll();

            // A chosen grouping switches to grouped loading with placeholder items; otherwise the
            // flat list is loaded from page 1.
            if (GroupDefinitions.SelectedDefinition != null)
            {
                await InitialiseGroups();
            }
            else
            {
                await InitialiseItems();
            }
        }

        public abstract Task RefreshItems(CancellationToken token);

        /// <summary>
        /// Takes the same steps as Refresh but returns a Task, so callers can wait for the first
        /// load to finish, and with AutoPage for the remaining pages too.
        /// </summary>
        public async Task RefreshAsync()
        {
            if (_selectedItem != null)
            {
                _previousSelectedItem = _selectedItem;
            }

            ClearAll();

            if (GroupDefinitions.SelectedDefinition != null)
            {
                await InitialiseGroups();
            }
            else
            {
                await InitialiseItems();
            }
        }

        /// <summary>
        /// Order matters here. The pending token is released before new work starts, and the
        /// scrolling count is reset. Items are unhooked and cleaned up before Clear drops them.
        /// Finally the view's grouping and sorting are reset, so a flat load does not keep the
        /// grouped layout.
        /// </summary>
        protected virtual void ClearAll()
        {
            // Clear below calls ClearItems, which empties this list again; the load methods then
            // add the records they need.
            _pageInfos = new List<ScrollPageInfo> { new ScrollPageInfo() };
            ReleaseCurrentCancelationToken();
            ClearIsScrolling();
            CleanupItems();
            Clear();
            View.GroupDescriptions.Clear();
            View.SortDescriptions.Clear();
        }

        protected virtual void OnSelectedItemsChanged(IEnumerable<T> items)
        {
        }
        public override void SelectedItemsChanged(ObservableCollection<T> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            OnSelectedItemsChanged(selectedItems);
            RaiseCommandChanges();
        }


        /// <summary>
        /// Returns null when no sort is chosen or its direction is unset, so the request carries no
        /// sort. Otherwise it returns a single SortInfo taken from the chosen sort.
        /// </summary>
        List<SortInfo> GetCurrentSorts()
        {
            return SortDefinitions == null || SortDefinitions.SelectedSort == null || SortDefinitions.SelectedSort.ListSortDirection == null ?
                null :
                new List<SortInfo> { SortDefinitions.SelectedSort.GetSortInfo() };
        }

        /// <summary>
        /// Does nothing at all while the collection is busy. The view groups items by their Group
        /// and orders the groups by summary description, then orders items by Index, so pages that
        /// arrive in any order still appear in place.
        /// </summary>
        async Task InitialiseGroups()
        {
            if (!IsBusy)
            {
                AddIsBusy();
                View.GroupDescriptions.Add(new PropertyGroupDescription { PropertyName = nameof(IScrollItem.Group) });
                View.SortDescriptions.Add(new SortDescription($"{nameof(IScrollItem.Group)}.{nameof(ScrollGroup.ItemSummary)}.{nameof(GroupedItemSummary.Description)}", ListSortDirection.Ascending));
                View.SortDescriptions.Add(new SortDescription(nameof(IScrollItem.Index), ListSortDirection.Ascending));

                List<SortInfo> currentSort = GetCurrentSorts();

                try
                {
                    // Releases any earlier token before a new one is issued for this load.
                    ReleaseCurrentCancelationToken();

                    CancellationToken token = CreateCurrentCancelationToken();

                    GroupInfo info = GroupDefinitions.SelectedDefinition.GetSortInfo();

                    // Subclasses must override GetGroups to use grouping, because the base version
                    // throws NotImplementedException.
                    List<GroupedItemSummary> result = await GetGroups(info, token);

                    if (result != null)
                    {
                        SuppressNotification = true;

                        foreach (GroupedItemSummary group in result)
                        {
                            ScrollGroup scrollGroup = new ScrollGroup(group);
                            // Each group gets its own paging record, which carries the current
                            // sort and the group's record count. When the record has no positive
                            // page size yet, RetrieveItems fills in its page size and total pages
                            // from the first result.
                            ScrollPageInfo pageInfo = new ScrollPageInfo(scrollGroup, info)
                            {
                                Request =
                                {
                                    Sorts = currentSort
                                },
                                TotalRecords = group.NumberOfRecords
                            };
                            _pageInfos.Add(pageInfo);

                            // A placeholder with Index 0 stands in for the group until its view
                            // loads. OnViewLoaded then fetches the page that contains that index.
                            T dummyItem = new T
                            {
                                Group = scrollGroup,
                                Index = 0
                            };

                            Add(dummyItem);
                        }

                        SuppressNotification = false;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                // Also runs after a cancellation, so the busy count raised above is lowered again.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads page 1 into a fresh single paging record. With AutoPage it first gathers every
        /// page through GetAllItems, then walks pages 2 to TotalPages through RetrieveItems.
        /// </summary>
        async Task InitialiseItems()
        {
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                ScrollPageInfo info = new ScrollPageInfo();
                _pageInfos = new List<ScrollPageInfo> { info };
                // The flat list always starts at page 1. CurrentPage restarts as well, so
                // RetreiveNextPage continues from page 2.
                info.Request.PageNumber = 1;
                CurrentPage = 1;

                info.Request.Sorts = GetCurrentSorts();

                if (IsInitialLoad)
                    IsInitialLoad = false;

                AddIsBusy();

                ScrollResult<List<T>> result;
                if (AutoPage)
                    result = await GetAllItems(info.Request, token);
                else
                    result = await GetItems(info.Request, token);

                // With default selection on, the first returned item is selected before the items
                // are added to the list. An empty or missing result clears the selection.
                if (_enableFirstResultDefaultSelection) SelectedItem = (result == null || result.Result == null || !result.Result.Any()) ? default(T) : result.Result.FirstOrDefault();
                
                if (result?.Result != null)
                {
                    _totalPages = result.TotalPages;
                    info.TotalPages = result.TotalPages;
                    info.TotalRecords = result.TotalRecords;
                    if (AutoPage)
                    {
                        IsProgressBarVisible = true;
                    }
                    // The page size reported in the result is stored before AddPage runs, because
                    // AddPage uses it to compute each item's Index.
                    info.Request.PageSize = result.PageSize;
                    AddPage(result.Result.ToList(), 1, info);

                    // The earlier selection is restored only if a subclass finds a matching record
                    // among the new items. The base version returns default, which leaves the
                    // selection unchanged.
                    if (_previousSelectedItem != null)
                    {
                        T selectedItem = GetMatchingRecordForPreviousSelection();
                        if (selectedItem != null)
                        {
                            SelectedItem = selectedItem;
                        }
                    }

                    if (AutoPage)
                    {
                        int pages = info.TotalPages;
                        if (pages > 1)
                        {
                            // Each page is awaited in turn with a new token, because isAutoPaged
                            // is true. RetrieveItems skips pages that were already requested.
                            for (int x = 2; x <= info.TotalPages; x++)
                            {
                                // Checked again on every pass, because AutoPage can be switched
                                // off, or Cleanup can run, while a page is loading.
                                if (AutoPage && !IsClean)
                                {
                                    await RetrieveItems(info, x, true);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            IsAllPagesLoaded = true;
                        }

                    }
                }

                // Lowers the busy count raised before the fetch; the cancellation path below does
                // the same.
                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
                RemoveIsBusy();
            }

            // Runs after a cancellation as well as after success, so the callback and the
            // OnAllPagesLoaded hook fire either way.
            if (OnRefreshComplete != null) OnRefreshComplete();
            OnAllPagesLoaded();
        }

        private void GroupDefinitionsOnGroupChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void SortDefinitionsOnSortChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        protected virtual void OnSelectedItemChanging(ref T value)
        {

        }

        protected virtual void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        protected virtual SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection();
        }

        protected virtual GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection();
        }

        /// <summary>
        /// Places a page's items at absolute positions using Index = (pageNumber - 1) * PageSize +
        /// x. With PageSize 50, the first item of page 3 gets Index 100 and the last gets 149. An
        /// empty or null page adds nothing.
        /// </summary>
        private void AddPage(List<T> items, int pageNumber, ScrollPageInfo pageInfo)
        {
            if (items != null && items.Any())
            {
                SuppressNotification = true;

                // Recording the page here also covers page 1 from InitialiseItems, which never
                // passes through RetrieveItems.
                if (!pageInfo.RequestedPages.Contains(pageNumber)) pageInfo.RequestedPages.Add(pageNumber);
                
                for (int x = 0; x < items.Count; x++)
                {
                    T item = items[x];
                    int index = ((pageNumber - 1) * pageInfo.Request.PageSize) + x;
                    item.Index = index;
                    Add(item);
                }

                SuppressNotification = false;
                // After the items are added, one range Add event reports the whole page.
                OnCollectionRangeChanged(NotifyCollectionChangedAction.Add, items);

                // Lowers the busy count that RetreiveNextPage raised, then clears the flag so
                // later pages do not lower it again.
                if(_isTheCallFromRetriveNextPage)
                {
                    RemoveIsBusy();
                    _isTheCallFromRetriveNextPage = false;
                }
            }
        }

        /// <summary>
        /// Loads a given page into the first paging record. RetrieveItems ignores pages that were
        /// already requested or lie past TotalPages.
        /// </summary>
        public async Task RetreivePage(int pageNumber)
        {
            ScrollPageInfo pageInfo = _pageInfos.FirstOrDefault();
            await RetrieveItems(pageInfo, pageNumber);
        }

        /// <summary>
        /// Busy is raised here and lowered in AddPage when the page's items arrive. CurrentPage
        /// advances before the fetch, so it counts pages asked for rather than pages received.
        /// </summary>
        public async Task RetreiveNextPage()
        {
            AddIsBusy();
            _isTheCallFromRetriveNextPage = true;
            ScrollPageInfo pageInfo = _pageInfos.FirstOrDefault();
            CurrentPage++;
            await RetrieveItems(pageInfo, CurrentPage);
        }

        /// <summary>
        /// Raised by each item once its view is shown, and matched to its group's paging record
        /// through Equals on Group. A real item prefetches the next page once it is close to that
        /// page's start. A placeholder fetches the page that its own index falls in.
        /// </summary>
        async void OnViewLoaded(object sender, EventArgs e)
        {
            if (_pageInfos != null)
            {
                T item = (T)sender;
                ScrollPageInfo pageInfo = _pageInfos.FirstOrDefault(x => Equals(x.ScrollGroup, item.Group));

                if (pageInfo != null)
                {
                    int itemPage = pageInfo.GetPageFromItemIndex(item.Index);

                    if (!item.IsDummy)
                    {
                        int nextPage = itemPage + 1;
                        // The threshold works out to itemPage * PageSize - 20. With PageSize 50
                        // and an item on page 2, any index above 80 requests page 3.
                        bool isOverThreshhold = item.Index > (nextPage - 1) * pageInfo.Request.PageSize - 20;
                        if (isOverThreshhold)
                        {
                            await RetrieveItems(pageInfo, nextPage);
                        }
                    }
                    else
                    {
                        await RetrieveItems(pageInfo, itemPage);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches one page for a paging record at most once. The page is marked as requested
        /// before the await, so repeated view-loaded events for the same page do nothing. Pages
        /// beyond TotalPages are skipped.
        /// </summary>
        private async Task RetrieveItems(ScrollPageInfo info, int pageNumber, bool isAutoPaged = false)
        {
            if (!info.RequestedPages.Contains(pageNumber) && pageNumber <= info.TotalPages)
            {
                AddIsScrolling();
                info.RequestedPages.Add(pageNumber);
                try
                {
                    info.Request.PageNumber = pageNumber;
                    // Auto-paged calls take a new token each time, while scroll-driven calls use
                    // the current token.
                    ScrollResult<List<T>> result = await GetItems(info.Request, isAutoPaged ? CreateCurrentCancelationToken() : GetCurrentCancellationToken());
                    // A record without a positive page size takes its page size and total pages
                    // from this first result.
                    if (!(info.Request.PageSize > 0))

                    {
                        info.TotalPages = result.TotalPages;
                        info.Request.PageSize = result.PageSize;
                    }

                    // The page number reported in the result, not the one requested, decides where
                    // the items are placed.
                    AddPage(result.Result, result.PageNumber, info);
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsScrolling();
                // All pages count as loaded only when no placeholder remains and this record's
                // requested-page count equals its total pages.
                IsAllPagesLoaded = !Items.Any(x => x.IsDummy) && info.RequestedPages.Count == info.TotalPages;
            }
        }

        /// <summary>
        /// Every item in the list carries one ViewLoaded subscription. It is removed here, added on
        /// insert, and moved to the new item on replacement.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].ViewLoaded -= OnViewLoaded;
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, T item)
        {
            item.ViewLoaded += OnViewLoaded;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Moves the ViewLoaded subscription from the item being replaced to the new item.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            if (index < Count)
            {
                this[index].ViewLoaded -= OnViewLoaded;
            }
            item.ViewLoaded += OnViewLoaded;
            base.SetItem(index, item);
        }

        /// <summary>
        /// Each call must be paired with RemoveIsScrolling. The counter lets overlapping fetches
        /// share one IsScrolling flag.
        /// </summary>
        public void AddIsScrolling()
        {
            _isScrollingCount++;
            OnIsScrollingChanged();
        }

        /// <summary>
        /// The counter never drops below zero; extra calls are ignored.
        /// </summary>
        public void RemoveIsScrolling()
        {
            if (IsScrollingCount > 0)
            {
                _isScrollingCount--;
                OnIsScrollingChanged();
            }
        }

        /// <summary>
        /// Lowers the counter one step at a time, so every change still goes through
        /// OnIsScrollingChanged.
        /// </summary>
        public void ClearIsScrolling()
        {
            while (IsScrolling)
            {
                RemoveIsScrolling();
            }
        }

        protected virtual void OnIsScrollingChanged()
        {
            RaisePropertyChanged(() => IsScrolling);
        }

        /// <summary>
        /// Fetches page 1, then requests pages 2 to TotalPages together, reusing page 1's filter,
        /// sorts and page size. Their items are appended in page order regardless of which request
        /// finishes first; with TotalPages 3, two extra requests run at once.
        /// </summary>
        protected async Task<ScrollResult<List<T>>> GetAllItems(PagedRequest request, CancellationToken token)
        {
            ScrollResult<List<T>> result = await GetItems(request, token);

            List<PagedRequest> otherPageList = new List<PagedRequest>();
            for (int page = 2; page <= result.TotalPages; page++)
            {
                otherPageList.Add(new PagedRequest
                {
                    FieldValueFilter = request.FieldValueFilter,
                    PageNumber = page,
                    PageSize = result.PageSize,
                    SortClauses = request.SortClauses,
                    Sorts= request.Sorts,
                    TotalRecords = result.TotalRecords
                });
            }

            List<Task<ScrollResult<List<T>>>> otherPageTask = new List<Task<ScrollResult<List<T>>>>();

            otherPageTask.AddRange(otherPageList.Select(x => GetItems(x, token)).ToList());

            if (otherPageTask.Any())
            {
                await Task.WhenAll(otherPageTask).WithCatchCancellation();
                // A cancelled token is rethrown after the wait, so InitialiseItems stops instead
                // of merging partial pages.
                token.ThrowIfCancellationRequested();

                foreach (Task<ScrollResult<List<T>>> task in otherPageTask)
                {
                    // Pages that came back null are skipped.
                    if (task.Result != null && task.Result.Result != null)
                    {
                        result.Result.AddRange(task.Result.Result);
                    }
                }
            }

            // Returns the merged list in a new ScrollResult built with page 1's record count.
            ScrollResult<List<T>> scrollResult = new ScrollResult<List<T>>(result.Result, 1, result.TotalRecords, result.TotalRecords.GetValueOrDefault(), 1);

            return scrollResult;
        }

        protected virtual void OnAllPagesLoaded()
        {

        }

        /// <summary>
        /// Override to find, among the newly loaded items, the one that matches
        /// PreviousSelectedItem. Returning default leaves the selection unchanged.
        /// </summary>
        protected virtual T GetMatchingRecordForPreviousSelection()
        {
            return default(T);
        }


        protected virtual Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, CancellationToken token)
        {
            throw new NotImplementedException("GetGroups() must be overrided if grouping required");
        }

        /// <summary>
        /// Unhooks and cleans up the items before removing them. Unlike ClearAll, it leaves the
        /// view's sorting, grouping and token alone.
        /// </summary>
        protected virtual void ResetItems()
        {
            CleanupItems();
            Clear();
        }

        protected virtual List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }

        /// <summary>
        /// Delete needs a selection, and is blocked while busy or while a row is being edited.
        /// </summary>
        protected virtual bool CanDelete()
        {
            return !IsBusy && !IsInEditMode && SelectedItem != null;
        }

        protected virtual void ExecuteDelete()
        {
            throw new NotImplementedException();
        }

        protected virtual void UpdateItem(T item)
        {

        }

        protected virtual bool ValidateItem(T item, IDictionary<string, object> oldValues)
        {
            return true;
        }
        #region [Commands]

        private RelayCommand _deleteCommand;
        private RelayCommand _addCommand;


        public RelayCommand DeleteCommand
        {
            // Created on first read. RaiseCommandChanges refreshes only the commands that already
            // exist.
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        protected virtual void RaiseCommandChanges()
        {
            // Checks the fields rather than the properties, so a refresh does not create commands
            // that nothing has bound.
            if (_deleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        public virtual object Create()
        {
            return new T();
        }

        protected virtual void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
        }

        public virtual string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to delete the selected item?";
        }

        /// <summary>
        /// Busy state feeds CanAdd and CanDelete, so their enabled state is refreshed whenever it
        /// changes.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Asks for confirmation first, and runs ExecuteDelete only when the dialog closes with
        /// true, with busy raised while it runs.
        /// </summary>
        protected void Delete()
        {
            if (CanDelete())
            {
                DialogParameters confirmation = new DialogParameters
                {
                    Content = GetDeleteConfirmationMessage(),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (Equals(value, true))
                        {
                            AddIsBusy();
                            ExecuteDelete();
                            RemoveIsBusy();
                        }
                    }
                };

                VMService.DialogService.Confirm(confirmation);
            }
        }
        protected bool CanAdd()
        {
            return !IsBusy && !IsInEditMode;
        }
        /// <summary>
        /// Hands off to AddMethodAction, and does nothing when it is null.
        /// </summary>
        private void Add()
        {
            AddMethodAction?.Invoke();
        }
        #endregion [Commands]

        #region [IEditable]
        /// <summary>
        /// Entry point from IEditableCollection. It casts the item to T and passes non-null items
        /// to DeleteItem, which does nothing unless overridden.
        /// </summary>
        public void Delete(object item)
        {
            T itemToDelete = (T)item;
            if (itemToDelete != null)
            {
                DeleteItem(itemToDelete);
            }
        }

        protected virtual void DeleteItem(T item)
        {

        }

        /// <summary>
        /// Opening an edit sets IsInEditMode, which disables Add and Delete until EndEdit clears
        /// it.
        /// </summary>
        public void BeginEdit(object item, ref bool cancel)
        {
            T itemToEdit = (T)item;
            if (itemToEdit != null)
            {
                IsInEditMode = true;
                RaiseCommandChanges();
            }
        }

        public void EndEdit(object item)
        {
            T itemToEnd = (T)item;
            if (itemToEnd != null)
            {
                IsInEditMode = false;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Passes the values from before the edit to the overridable Cancel, so a subclass can
        /// restore them.
        /// </summary>
        public void CancelEdit(object item, IDictionary<string, object> oldValues)
        {
            T itemToCancel = (T)item;
            if (itemToCancel != null)
            {
                Cancel(itemToCancel, oldValues);

                RaiseCommandChanges();
            }
        }

        protected virtual void Cancel(T item, IDictionary<string, object> oldValues)
        {
        }

        /// <summary>
        /// The commands are refreshed even when the item is null.
        /// </summary>
        public void Update(object item)
        {
            T itemToUpdate= (T)item;
            if (itemToUpdate != null)
            {
                UpdateItem(itemToUpdate);
            }

            RaiseCommandChanges();
        }
        /// <summary>
        /// A null item fails validation. Otherwise the overridable ValidateItem decides, and by
        /// default it accepts everything.
        /// </summary>
        public bool Validate(object item, IDictionary<string, object> oldValues)
        {
            T itemToValidate = (T)item;
            if (itemToValidate != null)
            {
                return ValidateItem(itemToValidate, oldValues);
            }
            return false;
        }
        #endregion [IEditable]

        /// <summary>
        /// Clearing the collection also drops all paging records, so every Clear must be followed
        /// by rebuilding them.
        /// </summary>
        protected override void ClearItems()
        {
            if (_pageInfos != null)
            {
                _pageInfos.Clear();
            }
            base.ClearItems();
        }

        /// <summary>
        /// Unhooks each item's ViewLoaded handler and calls its Cleanup, but leaves the items in
        /// the list; callers then call Clear.
        /// </summary>
        public override void CleanupItems()
        {
            List<IScrollItem> scrollItems = this.Where(x => x != null).OfType<IScrollItem>().ToList();

            foreach (IScrollItem item in scrollItems)
            {
                item.ViewLoaded -= OnViewLoaded;
                item.Cleanup();
            }
        }
 
        /// <summary>
        /// Tears down in order. Sort and group events are unhooked first so no Refresh can fire.
        /// Then callbacks and selection are dropped, items and paging are cleared through ClearAll,
        /// and the menu and commands are released.
        /// </summary>
        public override void Cleanup()
        {
            if (SortDefinitions != null)
            {
                SortDefinitions.SortChanged -= SortDefinitionsOnSortChanged;
                _sortDefinitions = null;
            }
            if (GroupDefinitions != null)
            {
                GroupDefinitions.GroupChanged -= GroupDefinitionsOnGroupChanged;
                _groupDefinitions = null;
            }

            if (OnRefreshComplete != null) { OnRefreshComplete = null; }
            if (_previousSelectedItem != null) { _previousSelectedItem = default(T); }
            SelectedItem = default(T);
            ClearAll();
            if (_contextMenu != null) { _contextMenu.Clear(); _contextMenu = null; }
            if (_deleteCommand != null) { _deleteCommand = null; }
            if (_addCommand != null) { _addCommand = null; }
            if (_addMethodAction != null) { _addMethodAction = null; }

            if (_selectedItem != null)
            {
                ((ICleanup)_selectedItem)?.Cleanup();
            }

            base.Cleanup();
            // Set last; InitialiseItems checks this flag between auto-paged pages and stops once
            // it is true.
            IsClean = true;
        }

        /// <summary>
        /// Gets whether the collection has been cleaned up; paging stops once it has.
        /// </summary>
        protected bool IsClean { get; private set; }
    }
}
