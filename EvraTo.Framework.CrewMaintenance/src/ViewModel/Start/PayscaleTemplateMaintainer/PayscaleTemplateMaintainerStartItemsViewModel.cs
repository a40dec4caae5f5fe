/*
 * Shows payscale templates as a side list that can be filtered by a status option and by a name
 * prefix. The first load fetches templates from the crewing data service, wraps each one and
 * caches the result in _allItems. Later loads filter that cache locally until an Add or Delete
 * message for a template clears the cache flag. Changing the status option after the first load
 * fetches again through GetPayscaleTemplateList, which also rebuilds the cache and reapplies the
 * name filter itself. Cleanup unregisters the message handler and releases the lists.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer
{
    public class PayscaleTemplateMaintainerStartItemsViewModel : SideListViewModel<CrewPayscaleTemplateWrapper>
    {
        #region "PRIVATE VARIABLES"

        private SideListFilterViewModel _sideListFilter;
        private List<CrewPayscaleTemplateWrapper> _filteredItems;
        private List<Lookup> _payscaleTemplateType;
        private Lookup _selectedPayscaleTemplateType;
        /// <summary>
        /// Stays false until the first GetItems call has fetched data; EntityUpdated sets it back
        /// to false so the next Refresh fetches again.
        /// </summary>
        private bool _refreshFromLocalCache = false;
        private List<CrewPayscaleTemplateWrapper> _allItems;
        private List<Lookup> _resultList;

        #endregion

        #region PROPERTIES

        public SideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
        }

        public List<CrewPayscaleTemplateWrapper> FilteredItems
        {
            get { return _filteredItems; }
            set { Set(() => FilteredItems, ref _filteredItems, value); }
        }

        public List<Lookup> PayscaleTemplateType
        {
            get { return _payscaleTemplateType; }
            set { Set(() => PayscaleTemplateType, ref _payscaleTemplateType, value); }
        }

        public Lookup SelectedPayscaleTemplateType
        {
            get => _selectedPayscaleTemplateType;
            set
            {
                // Set returns true only when the value changed, so picking the same option again
                // does nothing.
                if (Set(() => SelectedPayscaleTemplateType, ref _selectedPayscaleTemplateType, value))
                {
                    // Blocks fetches during construction and before the first load; the task from
                    // Task.WhenAll is not awaited, so the setter returns before the fetch ends.
                    if (!IsInitialLoad && !_isSelectedItemChanged)
                    {
                        Task.WhenAll(GetPayscaleTemplateList(SelectedPayscaleTemplateType, GetCurrentCancellationToken()));
                    }
                }
            }
        }

        /// <summary>
        /// Starts true so the selections made by GetPayscaleTemplateType in the constructor do not
        /// fetch; the first GetItems call clears it.
        /// </summary>
        private bool _isSelectedItemChanged = true;
        #endregion

        public PayscaleTemplateMaintainerStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Payscale Template Maintainer")
        {
            // Runs before _sideListFilter is created, which is fine because no fetch can run yet
            // while _isSelectedItemChanged is true.
            GetPayscaleTemplateType();

            _sideListFilter = new SideListFilterViewModel(navigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;

            Messenger.Default.Register<EntityChangedMessage<PayrollPayscaleTemplateMain>>(this, EntityUpdated);
        }

        /// <summary>
        /// Design-time constructor; it fills sample rows only when IsInDesignMode is true.
        /// </summary>
        public PayscaleTemplateMaintainerStartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
                FilteredItems = new List<CrewPayscaleTemplateWrapper>()
                {
                    new CrewPayscaleTemplateWrapper(new Lookup{ Identifier = "CONT0001", Description ="Demo Payscale Template" }),
                    new CrewPayscaleTemplateWrapper(new Lookup{ Identifier = "CONT0002", Description ="COMPANY STANDARD" }),
                };
                _allItems = FilteredItems;
                SelectedItem = FilteredItems.FirstOrDefault();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Has two modes, chosen by _refreshFromLocalCache: fetch and wrap the templates, or filter
        /// the cached wrappers by name.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewPayscaleTemplateWrapper>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            if (!_refreshFromLocalCache)
            {
                // A fresh empty list means a cancelled fetch, whose exception is swallowed, takes
                // the empty branch below.
                _resultList = new List<Lookup>();
                await GetPayscaleTemplateList(SelectedPayscaleTemplateType, token);
                // Set even when the fetch returned nothing, so later refreshes filter an empty
                // cache until an Add or Delete message or a status change fetches again.
                _refreshFromLocalCache = true;
                IsInitialLoad = false;
                _isSelectedItemChanged = false;
                if (_resultList != null && _resultList.Any())
                {
                    // Everything is reported as one page; for example 12 templates give
                    // TotalRecords 12, TotalPages 1 and PageSize 1, while PageNumber keeps its
                    // default.
                    var models = new PagedResponse<List<Lookup>>()
                    {
                        Result = _resultList,
                        TotalPages = 1,
                        TotalRecords = _resultList.Count(),
                        PageSize = 1
                    };
                    _allItems = _resultList.Select(x => new CrewPayscaleTemplateWrapper(x)).ToList();

                    // The first load shows every template and does not apply the name filter text.
                    FilteredItems = _allItems;
                    SelectedItem = FilteredItems.FirstOrDefault();

                    return new ScrollResult<List<CrewPayscaleTemplateWrapper>>(_allItems, models.TotalPages, models.TotalRecords, models.PageSize, models.PageNumber);
                }
                // No templates or a cancelled fetch leaves empty lists and ends with EmptyResult.
                _allItems = new List<CrewPayscaleTemplateWrapper>();
                FilteredItems = _allItems;
                SelectedItem = FilteredItems.FirstOrDefault();
            }
            else
            {
                if (_allItems == null)
                {
                    _allItems = new List<CrewPayscaleTemplateWrapper>();
                }

                // Blank or whitespace filter text shows the whole cache.
                if (string.IsNullOrWhiteSpace(_sideListFilter.PayscaleTemplateName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    // A case-insensitive prefix match on Description; "com" keeps "COMPANY
                    // STANDARD" but drops "Demo Payscale Template".
                    FilteredItems = _allItems.Where(item => item.Entity.Description.StartsWith(_sideListFilter.PayscaleTemplateName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }

                SelectedItem = FilteredItems.FirstOrDefault();


                var models = new PagedResponse<List<CrewPayscaleTemplateWrapper>>()
                {
                    Result = FilteredItems,
                    TotalPages = 1,
                    TotalRecords = FilteredItems.Count(),
                    PageSize = 1
                };

                return new ScrollResult<List<CrewPayscaleTemplateWrapper>>(FilteredItems, models.TotalPages, models.TotalRecords, models.PageSize, models.PageNumber);
            }

            return ScrollResult<List<CrewPayscaleTemplateWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Wrappers are rebuilt on each fetch, so the earlier selection is found again by its
        /// Identifier rather than by reference.
        /// </summary>
        protected override CrewPayscaleTemplateWrapper GetMatchingRecordForPreviousSelection()
        {
            if (Items != null && PreviousSelectedItem != null)
            {
                return Items.FirstOrDefault(x => x.Entity.Identifier == this.PreviousSelectedItem.Entity.Identifier);
            }
            return null;
        }

        /// <summary>
        /// Sets _resultList from the data service, then, only after the first load, rebuilds the
        /// cache and the filtered list from it.
        /// </summary>
        private async Task GetPayscaleTemplateList(Lookup selectedStatus, CancellationToken token)
        {
            // With no status selected, nothing is fetched and _resultList keeps its previous
            // contents.
            if(selectedStatus != null)
            {
                // Only the ShowAll option fetches every template; any other option, including an
                // empty Lookup, asks for active templates only.
                if (selectedStatus.Identifier == StatusFilter.ShowAll.ToString())
                {
                    AddIsBusy();
                    try
                    {
                        _resultList = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplates(StatusFilter.ShowAll, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // In a finally block, so any other exception still lowers the busy count.
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    AddIsBusy();
                    try
                    {
                        _resultList = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplates(StatusFilter.ShowActiveOnly, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }

            // Skipped during the first GetItems call, which wraps the results itself; after an
            // entity message both this block and GetItems build the lists.
            if (!IsInitialLoad && !_isSelectedItemChanged)
            {
                if (_resultList != null && _resultList.Any())
                {
                    _allItems = _resultList.Select(x => new CrewPayscaleTemplateWrapper(x)).ToList();
                }
                else
                {
                    _allItems = new List<CrewPayscaleTemplateWrapper>();
                }
                
                if (string.IsNullOrWhiteSpace(_sideListFilter.PayscaleTemplateName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    FilteredItems = _allItems.Where(item => item.Entity.Description.StartsWith(_sideListFilter.PayscaleTemplateName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }

                // The selection moves to the first match, or to null when nothing matches.
                SelectedItem = FilteredItems.FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds one option per StatusFilter value and selects the entry whose Identifier equals
        /// the name of ShowAll.
        /// </summary>
        private void GetPayscaleTemplateType()
        {
            PayscaleTemplateType = new List<Lookup>();
            // Assigned before the list is filled, so the setter runs once with an empty Lookup
            // before the real default is chosen.
            SelectedPayscaleTemplateType = new Lookup();
            foreach (var value in Enum.GetValues(typeof(StatusFilter)))
            {
                PayscaleTemplateType.Add(new Lookup { Identifier = ((StatusFilter)value).GetKeyValue(), Description = ((StatusFilter)value).GetDescription() });
            }

            // FirstOrDefault leaves the selection null if no option's Identifier matches the
            // ShowAll name.
            SelectedPayscaleTemplateType = PayscaleTemplateType.Where(x => x.Identifier == StatusFilter.ShowAll.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// The filter text is read from _sideListFilter in GetItems, so this only calls Refresh;
        /// once the cache flag is set, no fetch runs.
        /// </summary>
        private void SideListFilter_FilterChanged(object sender, Common.Events.EventArgs<string> e)
        {
            Refresh();
        }

        private void EntityUpdated(EntityChangedMessage<PayrollPayscaleTemplateMain> message)
        {
            // Only Add and Delete force a fetch; any other change type leaves the cached list as
            // it is.
            if (message != null && (message.ChangeType == ChangeTypes.Add || message.ChangeType == ChangeTypes.Delete))
            {
                _refreshFromLocalCache = false;
                Refresh();
            }
        }

        public override void Cleanup()
        {
            // Unregisters first so no message arrives while the fields below are being cleared.
            Messenger.Default.Unregister<EntityChangedMessage<PayrollPayscaleTemplateMain>>(this, EntityUpdated);

            if (_payscaleTemplateType != null)
            {
                _payscaleTemplateType.Clear();
                _payscaleTemplateType = null;
            }
            if (_sideListFilter != null)
            {
                // The filter view model is cleaned up but its FilterChanged handler is left
                // attached.
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_filteredItems != null)
            {
                _filteredItems.Clear();
                _filteredItems = null;
            }
            _selectedPayscaleTemplateType = null;
            _allItems = null;
            _resultList = null;           
            base.Cleanup();
        }
    }
}
