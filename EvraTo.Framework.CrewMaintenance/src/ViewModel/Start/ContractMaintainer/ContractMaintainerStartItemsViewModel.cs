/*
 * Supplies the side list of payroll contracts, fetched from the crewing data service by in-use or
 * unused status and narrowed locally by a name prefix typed into the side list filter. The first
 * GetItems call fetches through GetContractList, caches the wrapped results in _allItems and sets
 * _refreshFromLocalCache, so later refreshes raised by filter changes only re-filter that cache
 * without calling the service. After the first load, changing SelectedContractType fetches again
 * at once. An add or update message for PayrollContractMain clears the cache flag, so the next
 * refresh goes back to the service. IsInitialLoad and _isSelectedItemChanged keep the setter and
 * GetContractList from rebuilding the list before the first load has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class ContractMaintainerStartItemsViewModel:SideListViewModel<CrewContractWrapper>
    {
        private SideListFilterViewModel _sideListFilter;
        /// <summary>
        /// Subset of _allItems currently shown; it is the same list instance as _allItems when the
        /// filter text is blank or whitespace.
        /// </summary>
        private List<CrewContractWrapper> _filteredItems;
        /// <summary>
        /// Status choices built from every StatusFilter value in GetContractType.
        /// </summary>
        private List<Lookup> _contractType;
        private Lookup _selectedContractType;
        /// <summary>
        /// False until GetItems has made its first service fetch, and set false again by
        /// EntityUpdated; while true, GetItems filters _allItems instead of calling the service.
        /// </summary>
        private bool _refreshFromLocalCache;
        /// <summary>
        /// Wrapped copy of the last fetched contracts, and the source that every name filter is
        /// applied to.
        /// </summary>
        private List<CrewContractWrapper> _allItems;
        /// <summary>
        /// Raw lookups from the last GetPayrollContracts call; a cancelled call leaves the previous
        /// value in place.
        /// </summary>
        private List<Lookup> _resultList;

        #region Properties

        /// <summary>
        /// SideListFilter
        /// </summary>
        public SideListFilterViewModel SideListFilter => _sideListFilter;

        /// <summary>
        /// Gets the FilteredItems.
        /// </summary>
        public List<CrewContractWrapper> FilteredItems
        {
            get => _filteredItems;
            set => Set(() => FilteredItems, ref _filteredItems, value);
        }

        /// <summary>
        /// Gets or set the ContractType. 
        /// </summary>
        public List<Lookup> ContractType
        {
            get => _contractType;
            set => Set(() => ContractType, ref _contractType, value);
        }

        /// <summary>
        /// Gets or sets the selected ContractType. 
        /// </summary>
        public Lookup SelectedContractType
        {
            get => _selectedContractType;
            set
            {
                // Fetches only when the value really changed and the first load is over; during
                // construction _isSelectedItemChanged is still true, so the assignments in
                // GetContractType start no fetch.
                if (Set(ref _selectedContractType, value) && !IsInitialLoad&& !_isSelectedItemChanged)
                {
                    // The task is discarded, so the setter returns at once and FilteredItems and
                    // SelectedItem are replaced only when the fetch completes.
                    var _ = GetContractList(SelectedContractType, GetCurrentCancellationToken());
                }
            }
        }
        /// <summary>
        /// Starts true so that no fetch runs before GetItems; GetItems sets it false after the
        /// first fetch and nothing sets it back.
        /// </summary>
        private bool _isSelectedItemChanged = true;

        #endregion

        #region Constructors

        public ContractMaintainerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Contract Maintainer")
        {
            // Runs before the filter exists, which works only because GetContractList, which reads
            // _sideListFilter.ContractName, is not reached from the setter while
            // _isSelectedItemChanged is true.
            GetContractType();
            _sideListFilter = new SideListFilterViewModel(navigationContext);
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            // Add and update messages for payroll contracts send the next refresh back to the
            // service; Cleanup unregisters this handler.
            Messenger.Default.Register<EntityChangedMessage<PayrollContractMain>>(this, EntityUpdated);
        }

        public ContractMaintainerStartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            // to provide the design-time data source
            if (IsInDesignMode)
            {
                // Fixed sample contracts for the designer; no service is called in this
                // constructor.
                FilteredItems = new List<CrewContractWrapper>
                {
                    new CrewContractWrapper(new Lookup { Description = "AMOSUP 2015", Identifier = "CONT0001"}),
                    new CrewContractWrapper(new Lookup { Description = "Filipion ITF IBF TCC AMOSUP", Identifier = "CONT0002" }),
                    new CrewContractWrapper(new Lookup { Description = "FKSU CBA", Identifier = "CONT0003" })
                };
                SelectedItem = FilteredItems.FirstOrDefault();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executed when the SelectedItem has been changed to a different one.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The method called to get the items.
        /// </summary>
        /// <param name="request">Indicates the current request</param>
        /// <param name="parameter">Indicates the custom paremter for the call for identifier/param.</param>
        /// <param name="token">Represents the CancellationToken for async operation.</param>
        /// <returns>A Task of ScrollResult.</returns>
        protected override async System.Threading.Tasks.Task<ScrollResult<List<CrewContractWrapper>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            // Taken on the first load and on the first load after EntityUpdated: fetch from the
            // service for the selected status.
            if (!_refreshFromLocalCache)
            {
                // Starting from an empty list means a cancelled fetch ends in the empty result
                // below rather than reusing older data.
                _resultList = new List<Lookup>();

                await GetContractList(SelectedContractType, token);
                // Set before the result is checked, so even an empty or cancelled fetch makes the
                // next refresh filter the local cache, where a null _allItems becomes an empty
                // list.
                _refreshFromLocalCache = true;

                IsInitialLoad = false;
                // From here on, status changes fetch directly through the setter, and
                // GetContractList rebuilds the list itself.
                _isSelectedItemChanged = false;

                if (_resultList != null && _resultList.Any())
                {
                    // Everything is returned as one page; PageNumber is left at its default.
                    var pagedData = new PagedResponse<List<Lookup>>
                    {
                        Result = _resultList,
                        TotalPages = 1,
                        TotalRecords = _resultList.Count(),
                        PageSize = 1
                    };

                    _allItems = _resultList.Select(x => new CrewContractWrapper(x)).ToList();

                    FilteredItems = _allItems;
                    SelectedItem = FilteredItems.FirstOrDefault();

                    return new ScrollResult<List<CrewContractWrapper>>(_allItems, pagedData.TotalPages, pagedData.TotalRecords, pagedData.PageSize, pagedData.PageNumber);
                }
            }
            else
            {
                // Null here when the service load returned nothing to cache.
                if (_allItems == null)
                {
                    _allItems = new List<CrewContractWrapper>();
                }

                if (string.IsNullOrWhiteSpace(_sideListFilter.ContractName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    // Case-insensitive prefix match on LongDescription using the invariant
                    // culture; for example, the filter "fk" keeps an entry whose LongDescription
                    // is "FKSU CBA" and drops one whose LongDescription is "AMOSUP 2015".
                    FilteredItems = _allItems.Where(item => item.Entity.LongDescription.StartsWith(_sideListFilter.ContractName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }

                // Selects the first match, or null when nothing matches.
                SelectedItem = FilteredItems.FirstOrDefault();

                var pagedResult = new PagedResponse<List<CrewContractWrapper>>
                {
                    Result = FilteredItems,
                    TotalPages = 1,
                    TotalRecords = FilteredItems.Count,
                    PageSize = 1
                };

                return new ScrollResult<List<CrewContractWrapper>>(FilteredItems, pagedResult.TotalPages, pagedResult.TotalRecords, pagedResult.PageSize, pagedResult.PageNumber);
            }

            // Reached only on a service load that returned null or no contracts.
            return ScrollResult<List<CrewContractWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Selects the corresponding record as per the previous selection.
        /// </summary>
        /// <returns></returns>
        protected override CrewContractWrapper GetMatchingRecordForPreviousSelection()
        {
            // Matches by Identifier rather than by reference, because each reload wraps the
            // lookups in new CrewContractWrapper instances.
            if (Items != null && PreviousSelectedItem != null)
            {
                return Items.FirstOrDefault(x => x.Entity.Identifier == PreviousSelectedItem.Entity.Identifier);
            }

            return null;
        }

        /// <summary>
        /// Fetches contracts for the given status into _resultList and, once the first load is
        /// over, rebuilds _allItems and FilteredItems and applies the name filter again. A null
        /// status skips the fetch but still rebuilds from whatever _resultList already holds.
        /// </summary>
        private async System.Threading.Tasks.Task GetContractList(Lookup selectedStatus, System.Threading.CancellationToken token)
        {
            if (selectedStatus != null)
            {
                // Only an identifier equal to the InUse enum name asks for in-use contracts; any
                // other identifier, including that of an empty Lookup, asks for unused ones.
                if (selectedStatus.Identifier == StatusFilter.InUse.ToString())
                {
                    // RemoveIsBusy runs in finally, so the busy count goes back down on success,
                    // cancellation or failure.
                    AddIsBusy();
                    try
                    {_resultList =await VMService.DataService.CrewingDataserviceAPI.GetPayrollContracts(StatusFilter.InUse,token);}
                    catch (OperationCanceledException){}
                    finally { RemoveIsBusy(); }
                }
                else
                {
                    AddIsBusy();

                    try
                    { _resultList = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContracts(StatusFilter.Unused, token); }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                }
            }

            // Skipped during the first GetItems call, which builds the list itself; later calls,
            // from the setter or from a reload after EntityUpdated, update the list here.
            if (!IsInitialLoad && !_isSelectedItemChanged)
            {
                if (_resultList != null && _resultList.Any())
                {
                    _allItems = _resultList.Select(x => new CrewContractWrapper(x)).ToList();
                }
                else
                {
                    // A null or empty result clears the list instead of keeping earlier contracts.
                    _allItems = new List<CrewContractWrapper>();
                }
                if (string.IsNullOrWhiteSpace(_sideListFilter.ContractName))
                {
                    FilteredItems = _allItems;
                }
                else
                {
                    FilteredItems = _allItems.Where(item => item.Entity.LongDescription.StartsWith(_sideListFilter.ContractName, StringComparison.InvariantCultureIgnoreCase)).ToList();
                }

                SelectedItem = FilteredItems.FirstOrDefault();
            }
        }

        #endregion

        #region Methods

        private void GetContractType()
        {
            ContractType = new List<Lookup>();
            SelectedContractType = new Lookup();

            // One entry per StatusFilter value: the key value becomes Identifier and the
            // description becomes the text shown.
            foreach (StatusFilter status in Enum.GetValues(typeof(StatusFilter)))
            {
                ContractType.Add(new Lookup
                {
                    Identifier = EnumsHelper.GetKeyValue(status),
                    Description = EnumsHelper.GetDescription(status)
                });
            }

            // Defaults to the entry whose Identifier equals the InUse enum name; if no entry
            // matches, the selection becomes null and GetContractList then skips the fetch.
            SelectedContractType = ContractType.Where(x => x.Identifier == StatusFilter.InUse.ToString()).FirstOrDefault();
        }

        private MenuItem CreateContractGroupMenu()
        {
            // Builds a menu holding Add and Edit entries, each passing the enum description as
            // both of its first two arguments and shown at small size.
            var parentMenu = new MenuItem();
            var add = new MenuItem(EnumsHelper.GetDescription(CrewMaintainerFunctions.Add), EnumsHelper.GetDescription(CrewMaintainerFunctions.Add), "PlusGeometry") { DisplaySize = DisplaySize.Small };
            var edit = new MenuItem(EnumsHelper.GetDescription(CrewMaintainerFunctions.Edit), EnumsHelper.GetDescription(CrewMaintainerFunctions.Edit), "EditGeometry") { DisplaySize = DisplaySize.Small };

            parentMenu.Items.Add(add);
            parentMenu.Items.Add(edit);

            return parentMenu;
        }

        #endregion

        #region Event Handlers

        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            // After the first load this only re-filters the cached _allItems through GetItems,
            // with no service call.
            Refresh();
        }

        private void EntityUpdated(EntityChangedMessage<PayrollContractMain> message)
        {
            // Only adds and updates trigger a reload. Other change types leave the cached list
            // as it is.
            if (message != null && ((message.ChangeType == ChangeTypes.Add) || (message.ChangeType == ChangeTypes.Update)))
            {
                // Clearing the flag makes the GetItems run started by Refresh fetch from the
                // service again.
                _refreshFromLocalCache = false;
                Refresh();
            }
        }

        #endregion

        #region Clean Up

        public override void Cleanup()
        {
            // Unregisters first, so no entity message can start a refresh while the fields below
            // are being cleared.
            Messenger.Default.Unregister<EntityChangedMessage<PayrollContractMain>>(this, EntityUpdated);

            if (_contractType != null)
            {
                _contractType.Clear();
                _contractType = null;
            }

            if (_sideListFilter != null)
            {
                // The filter view model is cleaned up here because this class created it in the
                // constructor.
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_filteredItems != null)
            {
                _filteredItems.Clear();
                _filteredItems = null;
            }

            _selectedContractType = null;
            _allItems = null;
            _resultList = null;

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
