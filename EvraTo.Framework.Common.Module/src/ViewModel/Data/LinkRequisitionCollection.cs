/*
 * Pages through vessel purchase orders that match the filter properties, flags the ones whose ids
 * are already in LinkedRequisitions, and hands them to the scroll base class. SearchCommand
 * reloads through Refresh and enables ClearCommand. ClearCommand empties the order number, title
 * and account selection, then disables itself until the next search. The account filter is never
 * typed in directly: the lookup control created in the constructor reports its selection to
 * AccountCodeLookup_SelectedItemChanged, which copies the chosen identifier into AccountId.
 * GetItems reads the current filter values each time it builds a request, so filters changed after
 * a search apply on the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// ViewModel help search and add/merge linked requisition.
    /// </summary>
    public partial class LinkRequisitionCollection : BaseScrollCollection<VesselOrderSearchResponseViewModel>
    {
        #region Fields
        private string _vesselId;
        /// <summary>
        /// Set true by SearchOrder and false by ClearSearch; CanClear returns it, so Clear is
        /// enabled only between a search and the next clear.
        /// </summary>
        private bool _canClear;

        private PurchaseOrderType? _purchaseOrderType;
        private string _componentId;
        private string _systemAreaId;
        private string _accountId;
        private string _orderNumber;
        private AccountCodeLookupControlViewModel _accountLookupControl;
        private string _orderTitle;
        private List<string> _linkedRequisitions;
        private string _topSystemAreaId;
        #endregion

        #region Properties

        public PurchaseOrderType? PurchaseOrderType
        {
            get { return _purchaseOrderType; }
            set { Set(() => PurchaseOrderType, ref _purchaseOrderType, value); }
        }

        /// <summary>
        /// ComponentId, SystemAreaId and TopSystemAreaId assign their fields without raising
        /// PropertyChanged, so bound views are not told of changes; GetItems still sends the new
        /// values on the next load.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { _componentId = value; }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { _systemAreaId = value; }
        }

        public string AccountId
        {
            get => _accountId;
            set => Set(() => AccountId, ref _accountId, value);
        }

        public string OrderNumber
        {
            get => _orderNumber;
            set => Set(() => OrderNumber, ref _orderNumber, value);
        }

        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get => _accountLookupControl;
            set => Set(() => AccountLookupControl, ref _accountLookupControl, value);
        }

        public string OrderTitle
        {
            get => _orderTitle;
            set => Set(() => OrderTitle, ref _orderTitle, value);
        }

        public List<string> LinkedRequisitions
        {
            get => _linkedRequisitions;
            set => Set(() => LinkedRequisitions, ref _linkedRequisitions, value);
        }

        public string TopSystemAreaId { get => _topSystemAreaId; set => _topSystemAreaId = value; }
        
        #endregion

        #region Commands
        private RelayCommand _searchCommand;
        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchOrder)); }
        }

        private RelayCommand _clearCommand;
        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch, CanClear)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The vessel id reaches the lookup control only here; setting VesselId later changes the
        /// vessel searched but is not passed on to the lookup control.
        /// </summary>
        public LinkRequisitionCollection(INavigationContext context, string systemAreaId, string componentId, string vesselId, List<string> linkedRequisition, List<PurchaseOrderStatus> statuses = null) : base(context, false)
        {
            AutoPage = true;
            AccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext, AccountCodeLookup_SelectedItemChanged, vesselId, null);
            _systemAreaId = systemAreaId;
            _componentId = componentId;
            _vesselId = vesselId;
            LinkedRequisitions = linkedRequisition;
            PurchaseOrderStatuses = statuses;
        }

        #endregion

        #region Filter
        protected override async Task<ScrollResult<List<VesselOrderSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<VesselOrderSearchResponse>> result = null;
            // A non-empty PurchaseOrderStatuses list is put into the request as the same
            // reference; a null or empty one is replaced by a fresh list that the loop below
            // fills.
            VesselOrderSearchRequest searchRequest = new VesselOrderSearchRequest
            {
                OrderNumber = OrderNumber,
                PgrId = SystemAreaId,
                VesselId = _vesselId,
                IsFullTextSearch = true,
                PtrId = ComponentId,
                OrderTitle = OrderTitle,
                AccountId = AccountId,
                PurchaseOrderType = PurchaseOrderType,
                TopSystemAreaId = TopSystemAreaId,
                PurchaseOrderStatus = PurchaseOrderStatuses != null && PurchaseOrderStatuses.Any() ? PurchaseOrderStatuses : new List<PurchaseOrderStatus> ()
            };
            // With no statuses requested, every PurchaseOrderStatus value is added except those
            // whose description equals that of Invoiced, so invoiced orders are left out by
            // default; because descriptions are compared, any other status sharing Invoiced's
            // description is skipped too.
            if (searchRequest.PurchaseOrderStatus == null || !searchRequest.PurchaseOrderStatus.Any())
            {
                foreach (PurchaseOrderStatus purchaseOrderStatus in Enum.GetValues(typeof(PurchaseOrderStatus)))
                {
                    if (!purchaseOrderStatus.GetDescription().Equals(PurchaseOrderStatus.Invoiced.GetDescription()))
                    {
                        searchRequest.PurchaseOrderStatus.Add(purchaseOrderStatus);
                    }
                }
            }
            // Without a paged request the page number and size keep the request object's defaults.
            if (request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            // A cancelled load is swallowed, so result stays null and the method returns an empty
            // result instead of throwing.
            try
            {
                result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesselOrdersPaged(searchRequest, token);
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Result != null && result.Result.Any())
            {
                List<VesselOrderSearchResponseViewModel> data = result.Result.Select(x => new VesselOrderSearchResponseViewModel(x, NavigationContext, _vesselId)).ToList();

                // Only the current page is checked. Example: LinkedRequisitions holds A and C and
                // the page returns A and B; A gets IsAlreadyLinked and C is ignored because it is
                // not on this page. Ids are compared with Equals, so case must match, and the
                // first order with a given id is the one flagged.
                if (data != null && data.Any() && LinkedRequisitions != null && LinkedRequisitions.Any())
                {
                    foreach (string linkedRequisitionId in LinkedRequisitions)
                    {
                        if (data.Any(x => x.OrdId.Equals(linkedRequisitionId)))
                        {
                            data.FirstOrDefault(x => x.OrdId.Equals(linkedRequisitionId)).IsAlreadyLinked = true;
                        }
                    }
                }
                return new ScrollResult<List<VesselOrderSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            // Reached when the response is null, has a null Result or has no rows.
            return ScrollResult<List<VesselOrderSearchResponseViewModel>>.EmptyResult();
        }


        #endregion

        #region Services
        /// <summary>
        /// Opens the freight order only when the selected order has a non-blank FreightOrderNumber;
        /// otherwise nothing happens.
        /// </summary>
        private void NavigateOrderDetail(VesselOrderSearchResponseViewModel selectedOrder)
        {
            if (selectedOrder != null && !string.IsNullOrWhiteSpace(selectedOrder.FreightOrderNumber))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightOrder(NavigationContext, selectedOrder.CoyId, selectedOrder.FreightOrderNumber, _vesselId);
            }
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Account Code change.
        /// </summary>
        /// <param name="selectedItem">selected account code</param>
        private void AccountCodeLookup_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedItem)
        {
            // A cleared selection, or one without an entity, sets AccountId to null, which removes
            // the account filter from the next search.
            AccountId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : null;
        }
        #endregion

        #region Local
        /// <summary>
        /// Both commands are re-evaluated after each change to _canClear so the Clear button's
        /// enabled state follows the flag.
        /// </summary>
        private void RaiseCommandChanges()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            ClearCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Reloads the orders for the current filters; a search can then be cleared.
        /// </summary>
        private void SearchOrder()
        {
            _canClear = true;
            Refresh();
            RaiseCommandChanges();
        }

        private bool CanClear()
        {
            return _canClear;
        }

        private void ClearSearch()
        {
            // Filters are reset but the list is not reloaded, so the current rows stay until the
            // next search; PurchaseOrderType and the ids given to the constructor are left as they
            // are. AccountId is reset only through the lookup control's selection.
            OrderNumber = null;
            if (AccountLookupControl != null)
            {
                AccountLookupControl.SelectedItem = null;
            }
            OrderTitle = null;
            _canClear = false;
            RaiseCommandChanges();
        }
        #endregion

        #region Clean up
        public override void Cleanup()
        {
            // The list object is the one passed to the constructor, so the caller's list is
            // emptied as well before the reference is dropped.
            if (LinkedRequisitions != null)
            {
                LinkedRequisitions.Clear();
                LinkedRequisitions = null;
            }
            if (AccountLookupControl != null)
            {
                // The lookup control is cleaned up here because the constructor created it.
                AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (PurchaseOrderType != null)
            {
                PurchaseOrderType = null;
            }
            base.Cleanup();
        }
        #endregion


        public string VesselId
        {
            get { return _vesselId; }
            // Raises PropertyChanged; GetItems and the row view models it builds use the new id
            // from the next load on.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Auto-property without change notification; null or empty means all statuses except
        /// invoiced ones, as worked out in GetItems.
        /// </summary>
        public List<PurchaseOrderStatus> PurchaseOrderStatuses { get; set; }

    }
}
