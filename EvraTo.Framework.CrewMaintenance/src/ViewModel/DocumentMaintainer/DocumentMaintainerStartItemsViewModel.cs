/*
 * Loads the document type groups from the crewing data service once, wraps them and keeps them as
 * a local cache. Later list requests are answered by filtering that cache by a case-insensitive
 * prefix of the side filter's group name. A change of the filter text and an add or update message
 * for a document type group both call Refresh, but only the message handler also clears the cache
 * flag, so that the groups are fetched again. Cleanup unregisters the message handler and releases
 * the filter and both lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    public class DocumentMaintainerStartItemsViewModel : SideListViewModel<CrewDocTypeGroupWrapper>
    {
        /// <summary>
        /// When false, the next GetItems call goes to the service instead of the cache. It is set
        /// back to false on cancellation and after a group is added or updated.
        /// </summary>
        private bool _refreshFromLocalCache;
        private SideListFilterViewModel _sideListFilter;
        /// <summary>
        /// Wrappers for every fetched group. FilteredItems is either this same list instance or a
        /// prefix-filtered copy of it.
        /// </summary>
        private List<CrewDocTypeGroupWrapper> _allItems;
        private List<CrewDocTypeGroupWrapper> _filteredItems;

        #region Properties

   

        public SideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
        }

        public List<CrewDocTypeGroupWrapper> FilteredItems
        {
            get { return _filteredItems; }
            set { Set(() => FilteredItems, ref _filteredItems, value); }
        }

        #endregion

        #region Start

        public DocumentMaintainerStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Document Maintainer")
        {
            _sideListFilter = new SideListFilterViewModel(navigationContext);
            _sideListFilter.FilterChanged += SideListFilterOnFilterChanged;
          
            Messenger.Default.Register<EntityChangedMessage<CrewDocumentTypeGroup>>(this, DocumentTypeGroupCreated);
      
        }

        /// <summary>
        /// Used only by the designer. It takes a design-time navigation context and, in design
        /// mode, shows one sample wrapper around an empty Lookup.
        /// </summary>
        public DocumentMaintainerStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
                Refresh(new CrewDocTypeGroupWrapper(new DataServices.Shared.Contracts.Common.Lookup()));
            }
        }

        #endregion


        #region ScrollCollection

        protected override async Task<ScrollResult<List<CrewDocTypeGroupWrapper>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // The first call after construction, after a created group or after a cancelled fetch
            // fetches from the crewing service; every later call only filters the cached _allItems
            // locally.
            if (!_refreshFromLocalCache)
            {
                // The flag is set before the await, so a call that arrives while the fetch is
                // pending filters the cache instead of starting a second fetch.
                _refreshFromLocalCache = true;
                var resultList = new List<DataServices.Shared.Contracts.Common.Lookup>();
                try
                {
                    resultList = await VMService.DataService.CrewingDataserviceAPI.GetCrewDocTypeGroupDetails(false, token);

                }
                catch (System.OperationCanceledException)
                {
                    // The flag is reset so the next call tries the service again. resultList stays
                    // empty, so this call falls through to EmptyResult.
                    _refreshFromLocalCache = false;
                }


                // An empty reply leaves the flag true and returns EmptyResult. Later calls then
                // filter an empty cache until a group message resets the flag.
                if (resultList.Any())
                {
                    SelectAllDocuments();
                    // All groups are reported as a single page. PageNumber is never set, so the
                    // result carries the default page number of PagedResponse.
                    var pagedResponse = new PagedResponse<List<DataServices.Shared.Contracts.Common.Lookup>>();
                    pagedResponse.Result = resultList;
                    pagedResponse.TotalPages = 1;
                    pagedResponse.TotalRecords = resultList.Count();
                    pagedResponse.PageSize = 1;

                    _allItems = resultList.Select(x => new CrewDocTypeGroupWrapper(x)).ToList();
                    FilteredItems = _allItems;
                    return new ScrollResult<List<CrewDocTypeGroupWrapper>>(_allItems,
                        pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize,
                        pagedResponse.PageNumber);

                }
            }
            else
            {
                // Guards the case where the first fetch returned nothing, so filtering works on an
                // empty list instead of null.
                if (_allItems == null)
                {
                    _allItems = new List<CrewDocTypeGroupWrapper>();
                }

                if (string.IsNullOrWhiteSpace(_sideListFilter.GroupNameFilter))
                {
                    FilteredItems = _allItems;
                    SelectAllDocuments();
                }
                else
                {
                    // Matches only at the start of the description. For example, filter "cre"
                    // keeps "Crew Certificates" but not "Seafarer Crew".
                    FilteredItems = _allItems.Where(
                                x => x.Entity.Description.StartsWith(
                                    _sideListFilter.GroupNameFilter, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
                    // The selection moves to the first match, or to null when nothing matches.
                    SelectedItem = FilteredItems.FirstOrDefault();
                }
                    

                var pagedResponse = new PagedResponse<List<CrewDocTypeGroupWrapper>>();
                pagedResponse.Result = FilteredItems;
                pagedResponse.TotalPages = 1;
                pagedResponse.TotalRecords = FilteredItems.Count();
                pagedResponse.PageSize = 1;

                return new ScrollResult<List<CrewDocTypeGroupWrapper>>(FilteredItems,
                    pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize,
                    pagedResponse.PageNumber);
            }

            return ScrollResult<List<CrewDocTypeGroupWrapper>>.EmptyResult();
        }

        #endregion

        #region Methods

        private void DocumentTypeGroupCreated(EntityChangedMessage<CrewDocumentTypeGroup> message)
        {
            //Refresh after create or edit of Document Type Group
            if (message.ChangeType == ChangeTypes.Add || message.ChangeType == ChangeTypes.Update)
            {
                _refreshFromLocalCache = false;
                Refresh();
            }
        }

        #endregion

        #region Commands

        private RelayCommand _selectAllCommand;
        public RelayCommand SelectAllCommand
        {
            get { return _selectAllCommand ?? (_selectAllCommand = new RelayCommand(SelectAllDocuments)); }
        }


        /// <summary>
        /// Works as a toggle. If an item is selected, it only clears the selection and sends
        /// nothing. With no selection, it sends a SelectionMessage carrying a null item and the
        /// navigation context ID, or an empty string when there is no context.
        /// </summary>
        private void SelectAllDocuments()
        {
            if (SelectedItem != null)
            {
                //toggle
                SelectedItem = null;
            }
            else
                Messenger.Default.Send(new SelectionMessage<CrewDocTypeGroupWrapper>(SelectedItem, NavigationContext != null ? NavigationContext.ID : string.Empty, null));

        }

        #endregion

        #region Event Handlers

        private void SideListFilterOnFilterChanged(object sender, EventArgs<string> eventArgs)
        {
            // Leaves the cache flag unchanged, so the refresh only filters the cached groups
            // again.
            Refresh();
        }

        #endregion

        #region View Model Methods

        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<CrewDocumentTypeGroup>>(this, DocumentTypeGroupCreated);
         
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }


            if (_allItems != null)
            {
                // Clearing _filteredItems afterwards can hit this same, already-empty list when no
                // filter was active, which does no harm.
                _allItems.Clear();
                _allItems = null;

            }

            if (_filteredItems != null)
            {
                _filteredItems.Clear();
                _filteredItems = null;

            }

            // The base cleanup runs last, after this class has released its own handlers and
            // lists.
            base.Cleanup();
        }

        #endregion

    }
}
