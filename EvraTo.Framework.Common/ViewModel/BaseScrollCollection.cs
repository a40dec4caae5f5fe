using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A collection that loads its items page by page from a paged query (<see cref="GetItems(PagedRequest, CancellationToken)"/>):
    /// a refresh starts again at page 1, further pages load on demand (when the view scrolls to the end) or all
    /// together when <see cref="AutoPage"/> is set. An item created or updated elsewhere reaches the list through an
    /// <see cref="EntityChangedMessage{TEntity}"/> about the item type.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public abstract class BaseScrollCollection<T> : SpecialisedObservableCollection<T>
    {
        /// <summary>
        /// The page size used when none is set.
        /// </summary>
        public const int DefaultPageSize = 50;

        private readonly bool _enableLoadOnDemand;
        private readonly bool _autoSelect;
        private object _parameter;
        private string _searchText;
        protected T _previousSelectedItem;
        private bool _autoPage;
        private bool _isAllPagesLoaded;
        private bool _isFilteringEnabled;
        private int _pageSize = DefaultPageSize;
        private int _pageNumber;
        private int _totalPages;
        private int? _totalRecords;
        private int _loadVersion;
        private List<GroupedItemSummary> _groupSummaries = new List<GroupedItemSummary>();
        private SortDefinitionCollection _sortDefinitions;
        private GroupDefinitionCollection _groupDefinitions;

        /// <summary>
        /// Creates a collection that loads further pages on demand.
        /// </summary>
        protected BaseScrollCollection()
            : this(null, true)
        {
        }

        /// <summary>
        /// Creates a collection in a navigation context that loads further pages on demand.
        /// </summary>
        protected BaseScrollCollection(INavigationContext navigationContext)
            : this(navigationContext, true)
        {
        }

        /// <summary>
        /// Creates a collection.
        /// </summary>
        /// <param name="enableLoadOnDemand">Whether further pages load when the view asks for them.</param>
        /// <param name="maintainSelection">Whether a refresh selects again the item that matches the earlier selection.</param>
        /// <param name="disablePaging">Whether further pages are never loaded on demand.</param>
        protected BaseScrollCollection(bool enableLoadOnDemand = true, bool maintainSelection = true, bool disablePaging = false)
            : this(null, enableLoadOnDemand && !disablePaging, maintainSelection)
        {
        }

        /// <summary>
        /// Creates a collection in a navigation context.
        /// </summary>
        /// <param name="navigationContext">The context of the view the collection belongs to.</param>
        /// <param name="enableLoadOnDemand">Whether further pages load when the view asks for them.</param>
        /// <param name="autoSelect">Whether a refresh selects again the item that matches the earlier selection.</param>
        /// <param name="autoDownload">Whether the subclass loads its data by itself once created; kept in <see cref="AutoDownload"/>.</param>
        /// <param name="autoCheckNumberOfItemsPerPage">Whether the number of items per page is checked automatically; kept in <see cref="AutoCheckNumberOfItemsPerPage"/>.</param>
        protected BaseScrollCollection(INavigationContext navigationContext, bool enableLoadOnDemand = true, bool autoSelect = true, bool enableGenericNavigation = true, bool autoDownload = true, bool autoCheckNumberOfItemsPerPage = true)
            : base(navigationContext)
        {
            _enableLoadOnDemand = enableLoadOnDemand;
            _autoSelect = autoSelect;
            EnableGenericNavigation = enableGenericNavigation;
            AutoDownload = autoDownload;
            AutoCheckNumberOfItemsPerPage = autoCheckNumberOfItemsPerPage;
            Messenger.Default.Register<EntityChangedMessage<T>>(this, OnEntityChanged);
        }

        /// <summary>
        /// Whether the number of items per page is checked automatically; given by the subclass.
        /// </summary>
        public bool AutoCheckNumberOfItemsPerPage { get; }

        /// <summary>
        /// Whether the subclass loads its data by itself once created; given by the subclass.
        /// </summary>
        protected bool AutoDownload { get; }

        /// <summary>
        /// Whether the items may be opened through the generic navigation; given by the subclass.
        /// </summary>
        public bool EnableGenericNavigation { get; }

        /// <summary>
        /// Creates a collection in a navigation context whose data is paged (loaded page by page on demand) or not.
        /// </summary>
        /// <param name="navigationContext">The context of the view the collection belongs to.</param>
        /// <param name="dataIsPaged">Whether further pages load when the view asks for them.</param>
        protected BaseScrollCollection(INavigationContext navigationContext, bool dataIsPaged)
            : this(navigationContext, dataIsPaged, true)
        {
        }

        /// <summary>
        /// Gets the sorts the list offers (from <see cref="CreateSorts"/>); choosing another reloads the list.
        /// </summary>
        public SortDefinitionCollection SortDefinitions
        {
            get
            {
                if (_sortDefinitions == null)
                {
                    _sortDefinitions = CreateSorts() ?? new SortDefinitionCollection();
                    _sortDefinitions.SortChanged += OnSortOrGroupChanged;
                }

                return _sortDefinitions;
            }
        }

        /// <summary>
        /// Gets the groupings the list offers (from <see cref="CreateGroups"/>); choosing another reloads the list.
        /// </summary>
        public GroupDefinitionCollection GroupDefinitions
        {
            get
            {
                if (_groupDefinitions == null)
                {
                    _groupDefinitions = CreateGroups() ?? new GroupDefinitionCollection();
                    _groupDefinitions.GroupChanged += OnSortOrGroupChanged;
                }

                return _groupDefinitions;
            }
        }

        /// <summary>
        /// Called after a refresh has loaded its pages.
        /// </summary>
        public Action OnRefreshComplete { get; set; }

        /// <summary>
        /// Gets whether further pages load when the view asks for them.
        /// </summary>
        public bool EnableLoadOnDemand
        {
            get { return _enableLoadOnDemand; }
        }

        /// <summary>
        /// Gets whether a refresh selects again the item that matches the earlier selection.
        /// </summary>
        public bool AutoSelect
        {
            get { return _autoSelect; }
        }

        /// <summary>
        /// Gets or sets whether a refresh loads every page, one after another.
        /// </summary>
        public bool AutoPage
        {
            get { return _autoPage; }
            set { Set(() => AutoPage, ref _autoPage, value); }
        }

        /// <summary>
        /// Gets or sets whether the view may filter the items.
        /// </summary>
        public bool IsFilteringEnabled
        {
            get { return _isFilteringEnabled; }
            set { Set(() => IsFilteringEnabled, ref _isFilteringEnabled, value); }
        }

        /// <summary>
        /// Gets or sets the parameter of the query.
        /// </summary>
        public object Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        /// <summary>
        /// Gets or sets the search text of the query.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        /// <summary>
        /// Gets or sets the size of a page.
        /// </summary>
        public int PageSize
        {
            get { return _pageSize; }
            set { Set(() => PageSize, ref _pageSize, value > 0 ? value : DefaultPageSize); }
        }

        /// <summary>
        /// Gets the number of the last loaded page (0 before the first).
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
        }

        /// <summary>
        /// Gets the number of pages the query has.
        /// </summary>
        public int TotalPages
        {
            get { return _totalPages; }
        }

        /// <summary>
        /// Gets the number of records the query has.
        /// </summary>
        public int? TotalRecords
        {
            get { return _totalRecords; }
        }

        /// <summary>
        /// Gets whether the last page has been loaded.
        /// </summary>
        public bool IsAllPagesLoaded
        {
            get { return _isAllPagesLoaded; }
        }

        /// <summary>
        /// Gets the item selected before the current one.
        /// </summary>
        public T PreviousSelectedItem
        {
            get { return _previousSelectedItem; }
        }

        /// <inheritdoc />
        public override T SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }

            set
            {
                if (EqualityComparer<T>.Default.Equals(_selectedItem, value))
                {
                    return;
                }

                _previousSelectedItem = _selectedItem;
                base.SelectedItem = value;
                OnSelectedItemChanged();
            }
        }

        /// <summary>
        /// Called after the selected item changes.
        /// </summary>
        protected new virtual void OnSelectedItemChanged()
        {
        }

        /// <inheritdoc />
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<T> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            OnSelectedItemsChanged(SelectedItems);
        }

        /// <summary>
        /// Called after the multi-selection changes (code outside the collection subscribes to the
        /// <see cref="SpecialisedObservableCollection{T}.OnSelectedItemsChanged"/> callback instead).
        /// </summary>
        protected new virtual void OnSelectedItemsChanged(IEnumerable<T> items)
        {
        }

        /// <summary>
        /// Prepares the collection before its first refresh.
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Reloads from page 1 with a new parameter.
        /// </summary>
        public virtual void Refresh(object parameter)
        {
            Parameter = parameter;
            Refresh();
        }

        /// <summary>
        /// Reloads from page 1.
        /// </summary>
        public override void Refresh()
        {
            var task = RefreshAsync();
        }

        /// <summary>
        /// Reloads from page 1: the running load is cancelled, the items are cleared and the first page (every page
        /// when <see cref="AutoPage"/> is set) is loaded.
        /// </summary>
        public async Task RefreshAsync()
        {
            var token = CreateCurrentCancelationToken();
            var version = ++_loadVersion;
            ResetPaging();
            Clear();
            await LoadPagesAsync(token);
            if (version != _loadVersion)
            {
                return;
            }

            IsInitialLoad = false;
            var previous = _autoSelect ? GetMatchingRecordForPreviousSelection() : default(T);
            if (previous != null)
            {
                SelectedItem = previous;
            }

            OnRefreshComplete?.Invoke();
        }

        /// <summary>
        /// Reloads from page 1 with a new parameter. A load still running is cancelled when
        /// <paramref name="cancelPreviousRefreshTasks"/> is set; otherwise it is left to finish and no reload starts.
        /// </summary>
        public Task RefreshItemsAsync(object parameter, bool cancelPreviousRefreshTasks)
        {
            if (!cancelPreviousRefreshTasks && IsBusy)
            {
                return Task.CompletedTask;
            }

            Parameter = parameter;
            return RefreshAsync();
        }

        /// <summary>
        /// Loads the next page when the view asks for more items.
        /// </summary>
        public async Task LoadNextPageAsync()
        {
            if (!_enableLoadOnDemand || _isAllPagesLoaded || IsBusy)
            {
                return;
            }

            await LoadPagesAsync(GetCurrentCancellationToken());
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            if (_sortDefinitions != null)
            {
                _sortDefinitions.SortChanged -= OnSortOrGroupChanged;
            }

            if (_groupDefinitions != null)
            {
                _groupDefinitions.GroupChanged -= OnSortOrGroupChanged;
            }

            OnRefreshComplete = null;
            _loadVersion++;
            Messenger.Default.Unregister<EntityChangedMessage<T>>(this, OnEntityChanged);
            base.Cleanup();
        }

        /// <summary>
        /// Removes every item and the selection, and starts the paging again from the first page,
        /// before a new search fills the list.
        /// </summary>
        protected void ClearAll()
        {
            ClearList();
            ResetPaging();
        }

        /// <summary>
        /// Clears the items, the selection and the paging.
        /// </summary>
        public override void Reset()
        {
            ResetPaging();
            base.Reset();
        }

        /// <summary>
        /// Records the description of the page the list belongs to (page source parameters) on the page's
        /// navigation view model.
        /// </summary>
        public void SetURL(object pageSourceParameters)
        {
            NavigationContext?.PageSourceDetails?.SetURL(pageSourceParameters);
        }

        /// <summary>
        /// Shows the changes of an item that was updated elsewhere: the item is replaced by itself, so the views
        /// redraw it, and the selection is notified when it is the selected item.
        /// </summary>
        protected virtual void EntityUpdated(T entity)
        {
            var index = IndexOf(entity);
            if (index < 0)
            {
                return;
            }

            SetItem(index, entity);
            if (EqualityComparer<T>.Default.Equals(_selectedItem, entity))
            {
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Shows an item that was created elsewhere: it is added at the top of the list when the list doesn't
        /// hold it yet (nor is loading, as after a subclass's refresh), and becomes the selection.
        /// </summary>
        protected virtual void EntityCreated(T entity)
        {
            if (entity == null)
            {
                return;
            }

            if (IndexOf(entity) < 0 && !IsBusy)
            {
                Insert(0, entity);
            }

            SelectedItem = entity;
        }

        /// <summary>
        /// Creates the sorts the list offers; none by default.
        /// </summary>
        protected virtual SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection();
        }

        /// <summary>
        /// Creates the groupings the list offers; none by default.
        /// </summary>
        protected virtual GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection();
        }

        /// <summary>
        /// Creates the actions menu of a list that shows one; none by default.
        /// </summary>
        protected virtual MenuItem CreateActions()
        {
            return null;
        }

        /// <summary>
        /// Gets the item that matches the one selected before a refresh (<see cref="PreviousSelectedItem"/>), to
        /// select it again; none by default.
        /// </summary>
        protected virtual T GetMatchingRecordForPreviousSelection()
        {
            return default(T);
        }

        /// <summary>
        /// Called when the last page has been loaded.
        /// </summary>
        protected virtual void OnAllPagesLoaded()
        {
        }

        /// <summary>
        /// Gets the summaries of the groups loaded by <see cref="RefreshGroupsAsync"/>.
        /// </summary>
        public List<GroupedItemSummary> GroupSummaries
        {
            get { return _groupSummaries; }
        }

        /// <summary>
        /// Loads the summaries of the groups of a grouping (<see cref="GetGroups(GroupInfo, CancellationToken)"/>).
        /// </summary>
        public async Task RefreshGroupsAsync(GroupInfo groupInfo)
        {
            AddIsBusy();
            try
            {
                _groupSummaries = groupInfo == null
                    ? new List<GroupedItemSummary>()
                    : await GetGroups(groupInfo, GetCurrentCancellationToken()) ?? new List<GroupedItemSummary>();
                RaisePropertyChanged(nameof(GroupSummaries));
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
        /// Gets the summaries of the groups of a grouping; by default there are none.
        /// </summary>
        protected virtual Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, CancellationToken token)
        {
            return Task.FromResult(new List<GroupedItemSummary>());
        }

        /// <summary>
        /// Gets one page of items for the parameter; by default it asks the search-text overload.
        /// </summary>
        protected virtual Task<ScrollResult<List<T>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            return GetItems(request, SearchText, token);
        }

        /// <summary>
        /// Gets one page of items for the search text; by default it asks the plain overload.
        /// </summary>
        protected virtual Task<ScrollResult<List<T>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            return GetItems(request, token);
        }

        /// <summary>
        /// Gets one page of items; by default there are none.
        /// </summary>
        protected virtual Task<ScrollResult<List<T>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return Task.FromResult(ScrollResult<List<T>>.EmptyResult());
        }

        /// <summary>
        /// Hands an item created (<see cref="ChangeTypes.Created"/>, <see cref="ChangeTypes.Added"/>,
        /// <see cref="ChangeTypes.AddCompleted"/>) or updated (<see cref="ChangeTypes.Updated"/>, <see cref="ChangeTypes.Update"/>,
        /// <see cref="ChangeTypes.UpdateCompleted"/>) elsewhere to <see cref="EntityCreated"/> or <see cref="EntityUpdated"/>.
        /// </summary>
        private void OnEntityChanged(EntityChangedMessage<T> message)
        {
            switch (message.ChangeType)
            {
                case ChangeTypes.Created:
                case ChangeTypes.Added:
                case ChangeTypes.AddCompleted:
                    EntityCreated(message.Entity);
                    break;
                case ChangeTypes.Updated:
                case ChangeTypes.Update:
                case ChangeTypes.UpdateCompleted:
                    EntityUpdated(message.Entity);
                    break;
            }
        }

        private void ResetPaging()
        {
            _pageNumber = 0;
            _totalPages = 0;
            _totalRecords = null;
            _isAllPagesLoaded = false;
            RaisePropertyChanged(nameof(PageNumber));
            RaisePropertyChanged(nameof(TotalPages));
            RaisePropertyChanged(nameof(TotalRecords));
            RaisePropertyChanged(nameof(IsAllPagesLoaded));
        }

        /// <summary>
        /// Loads the next page (every page when <see cref="AutoPage"/> is set). A page answered after a newer refresh
        /// or a cleanup is dropped; a loader may start the collection's token anew for its own call, which cancels
        /// <paramref name="token"/> but supersedes no load.
        /// </summary>
        private async Task LoadPagesAsync(CancellationToken token)
        {
            var version = _loadVersion;
            do
            {
                var request = new PagedRequest
                {
                    PageNumber = _pageNumber + 1,
                    PageSize = PageSize,
                    TotalRecords = _totalRecords,
                    Sorts = GetCurrentSorts()
                };

                ScrollResult<List<T>> result;
                AddIsBusy();
                try
                {
                    result = await GetItems(request, Parameter, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (version != _loadVersion)
                {
                    return;
                }

                var items = result?.Result ?? new List<T>();
                for (var i = 0; i < items.Count; i++)
                {
                    var item = items[i] as IScrollItem;
                    if (item != null)
                    {
                        item.Index = Count + i;
                    }
                }

                AddRange(items);
                _pageNumber = request.PageNumber;
                _totalPages = result?.TotalPages ?? _pageNumber;
                _totalRecords = result?.TotalRecords ?? Count;
                _isAllPagesLoaded = items.Count == 0 || _pageNumber >= _totalPages;
                RaisePropertyChanged(nameof(PageNumber));
                RaisePropertyChanged(nameof(TotalPages));
                RaisePropertyChanged(nameof(TotalRecords));
                RaisePropertyChanged(nameof(IsAllPagesLoaded));
                if (_isAllPagesLoaded)
                {
                    OnAllPagesLoaded();
                }
            }
            while (_autoPage && !_isAllPagesLoaded);
        }

        private List<SortInfo> GetCurrentSorts()
        {
            var sort = _sortDefinitions?.SelectedSort;
            return sort == null || sort.ListSortDirection == null ? null : new List<SortInfo> { sort.GetSortInfo() };
        }

        private void OnSortOrGroupChanged(object sender, EventArgs e)
        {
            Refresh();
        }
    }
}
