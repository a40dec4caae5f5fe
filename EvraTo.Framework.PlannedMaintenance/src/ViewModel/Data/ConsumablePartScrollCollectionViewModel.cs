/*
 * Finds vessel inventory consumables for an order and lists them for selection. The filters come
 * from the constructor (vessel, company and order number), from the name and maker reference text
 * properties, and from an optional selected category or component. GetConsumablesAsync clears the
 * list, builds one request from these filters, fetches every page in turn and adds each page's
 * rows as it arrives, then raises OnRefreshComplete. The search command starts that load. Both
 * commands are created on first use, and their enabled state is refreshed when the text filters
 * change.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ConsumablePartScrollCollectionViewModel : BaseScrollCollection<VesselInventoryResponseWrapper>
    {
        #region Fields
        /// <summary>
        /// Fixed at construction and sent with every consumables request.
        /// </summary>
        private string _vesselId;
        private string _coyId;
        private string _orderNumber;

        /// <summary>
        /// Category and system-area filters copied into the request; when a category or component
        /// is selected, its values replace them.
        /// </summary>
        private string _pgrId;
        private string _syaId;
        private string _componentId;

        private string _consumableName;
        private string _makersRefNumber;

        /// <summary>
        /// Tree node that narrows the search; it is read when GetConsumablesAsync builds the
        /// request.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Total record count from the first page of the last search; it is reset to zero when a
        /// search starts.
        /// </summary>
        private int _totalConsumables;

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _clearSearchCommand;
        #endregion

        #region Properties

        private int _currentLineNumber;

        /// <summary>
        /// The last order line number given in the list; a new line takes the one after it.
        /// </summary>
        public int CurrentLineNumber
        {
            get
            {
                // Takes the larger of the stored value and the highest OrderLineNumber in the
                // list. Example: a stored 3 with rows numbered 2 and 5 gives 5; an empty list
                // gives the stored value, or 0 if that value is negative.
                return Math.Max(_currentLineNumber, this.Any() ? this.Max(x => x.OrderLineNumber) : 0);
            }
            set
            {
                // A value below the highest line number in the list has no visible effect while
                // those rows remain.
                _currentLineNumber = value;
            }
        }

        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }

        public string ConsumableName
        {
            get
            {
                return _consumableName;
            }
            set
            {
                // Only a real change re-evaluates both commands, since the clear command depends
                // on this text.
                if (Set(() => ConsumableName, ref _consumableName, value))
                {
                    RaiseSearchCommandChanges();
                }
            }
        }

        public string MakersRefNumber
        {
            get
            {
                return _makersRefNumber;
            }
            set
            {
                if (Set(() => MakersRefNumber, ref _makersRefNumber, value))
                {
                    RaiseSearchCommandChanges();
                }
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }

        public int TotalConsumables
        {
            get
            {
                return _totalConsumables;
            }
            set
            {
                Set(() => TotalConsumables, ref _totalConsumables, value);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                // Created on first read; searching is always enabled.
                return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ClearSearchCommand
        {
            get
            {
                // Enabled only while the name text or the maker reference text is non-blank.
                return _clearSearchCommand ?? (_clearSearchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ClearSearch, CanClearSearch));
            }
        }

        #endregion

        public ConsumablePartScrollCollectionViewModel(INavigationContext context, string vesselId, string coyId, string orderNumber) : base(context, false)
        {
            _vesselId = vesselId;
            _coyId = coyId;
            _orderNumber = orderNumber;
        }

        public ConsumablePartScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Override Methods

        protected override Task<ScrollResult<List<VesselInventoryResponseWrapper>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            return null;

        }

        /// <summary>
        /// Passes selection changes to the owner through the RaiseCommandChanges callback, if one
        /// is set.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (RaiseCommandChanges != null)
            {
                RaiseCommandChanges();
            }

        }

        private bool CanSearch()
        {
            return true;
        }

        /// <summary>
        /// Starts the paged load and returns without waiting for it to finish.
        /// </summary>
        private void Search()
        {
            GetConsumablesAsync();
        }

        private bool CanClearSearch()
        {
            return !string.IsNullOrWhiteSpace(ConsumableName) || !string.IsNullOrWhiteSpace(MakersRefNumber);
        }

        private void ClearSearch()
        {
            // Each setter re-evaluates the commands, so the clear command disables itself once
            // both fields are empty.
            ConsumableName = null;
            MakersRefNumber = null;
        }

        /// <summary>
        /// Callback assigned by the owner; it is invoked on selection change and released in
        /// Cleanup.
        /// </summary>
        public Action RaiseCommandChanges;

        private void RaiseSearchCommandChanges()
        {
            // Commands are created lazily, so either may still be null here.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_clearSearchCommand != null)
            {
                _clearSearchCommand.RaiseCanExecuteChanged();
            }
        }

        public async Task GetConsumablesAsync()
        {
            // The list and the total are reset first, so the rows shown belong only to this
            // search.
            ClearAll();
            TotalConsumables = 0;
            var searchPartRequest = new VesselInventoryRequest
            {
                ComponentId = _componentId,
                VesselId = _vesselId,
                SearchByMultipleComponent = false,
                PgrId = _pgrId,
                SyaId = _syaId,
                MakerReferenceNumber = _makersRefNumber,
                PartName = _consumableName,
                COYId = _coyId,
                OrderNumber = _orderNumber
            };

            int? totalPages = null; 
            // Each call asks for up to 6000 rows; the loop still follows the page count the
            // service reports.
            var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 6000 };


            if (SelectedCategoryComponent != null)
            {
                // A node with a system area id sends that id and no category; a node without one
                // sends its category id as PgrId.
                searchPartRequest.PgrId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                searchPartRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                searchPartRequest.SyaId = SelectedCategoryComponent.SyaId;

                // When the node has a parent component, the parent's id is searched instead of the
                // node's own component id.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    searchPartRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            var catalogItems = new List<VesselInventoryResponse>();

            // Busy state is cleared in finally, whatever the outcome of the loop.
            AddIsBusy();
            // A default token is never signalled, so the loop ends on the page count or on a
            // missing response.
            var token = new CancellationToken();
            try
            {
                // Without a vessel id no request is sent, but OnRefreshComplete is still raised.
                if (searchPartRequest != null && !string.IsNullOrWhiteSpace(searchPartRequest.VesselId))
                {
                    do
                    {
                        searchPartRequest.PageNumber = pageRequest.PageNumber;
                        searchPartRequest.PageSize = pageRequest.PageSize;
                        var result = await VMService.DataService.SSMarinePMSOrdersAPI.GetConsumablesForOrder(searchPartRequest, token);

                        if (result != null && result.Result != null)
                        {
                            AddRange(result.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, false) { SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId }, IsSorted = true }));
                            // Page totals are taken from the first successful response only.
                            // Example: TotalPages 3 means pages 1, 2 and 3 are fetched; after page
                            // 3 the number becomes 4 and the loop stops.
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                                TotalConsumables = result.TotalRecords;
                            }
                        }
                        else
                        {
                            // A response with no Result ends the loop, because the next page
                            // number is at least 2 and so never at most 0.
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    }
                    while (pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Raised after every run, including empty and cancelled ones.
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Drops the owner callback and both commands; a later read of a command property creates a
        /// new command.
        /// </summary>
        public override void Cleanup()
        {
            RaiseCommandChanges = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
