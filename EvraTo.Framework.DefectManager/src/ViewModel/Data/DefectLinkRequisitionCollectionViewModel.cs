using System;
using System.Collections.Generic;
using System.Linq;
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

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// The linkable Defect requisition collection view model class.
    /// </summary>
    public class DefectLinkRequisitionCollectionViewModel : BaseScrollCollection<VesselOrderSearchResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Vessel id against which the defect is created.
        /// </summary>
        private readonly string _vesselId;

        /// <summary>
        /// Type of the purchase order.
        /// </summary>
        private PurchaseOrderType? _purchaseOrderType;

        /// <summary>
        /// Component against which defect is filed.
        /// </summary>
        private string _componentId;

        /// <summary>
        /// System Area against which defect is filed.
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Account Id to be used for filtering the data.
        /// </summary>
        private string _accountId;

        /// <summary>
        /// Order No to be used for filtering the data.
        /// </summary>
        private string _orderNumber;

        /// <summary>
        /// The account lookup selected.
        /// </summary>
        private AccountCodeLookupControlViewModel _accountLookupControl;

        /// <summary>Order Title to be used for filtering the data.</summary>
        private string _orderTitle;

        /// <summary>The linked requisitions.</summary>
        private List<string> _linkedRequisitions;

        /// <summary>The top system area id.</summary>
        private string _topSystemAreaId;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets/sets the PurchaseOrderType.
        /// </summary>
        public PurchaseOrderType? PurchaseOrderType
        {
            get
            {
                return _purchaseOrderType;
            }
            set
            {
                // Set returns true only when the value actually changes, so reassigning the same
                // type raises nothing. Clearing the type to null does not re-evaluate the search
                // command either.
                if (Set(() => PurchaseOrderType, ref _purchaseOrderType, value))
                {
                    if (PurchaseOrderType.HasValue)
                    {
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the ComponentId.
        /// </summary>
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

        /// <summary>
        /// Gets/sets the SystemAreaId.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        /// <summary>
        /// Gets/sets the AccountId.
        /// </summary>
        public string AccountId
        {
            get
            {
                return _accountId;
            }

            set
            {
                // The command is re-evaluated only when a non-blank account is set; clearing the
                // account leaves the command state as it was.
                if (Set(() => AccountId, ref _accountId, value))
                {
                    if (!string.IsNullOrWhiteSpace(AccountId))
                    {
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the OrderNumber.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return _orderNumber;
            }

            set
            {
                // As with the account, only a non-blank order number re-evaluates the search
                // command.
                if (Set(() => OrderNumber, ref _orderNumber, value))
                {
                    if (!string.IsNullOrWhiteSpace(OrderNumber))
                    {
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the AccountLookupControl.
        /// </summary>
        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get
            {
                return _accountLookupControl;
            }

            set
            {
                Set(() => AccountLookupControl, ref _accountLookupControl, value);
            }
        }

        /// <summary>Gets or sets the Order Title.</summary>
        public string OrderTitle
        {
            get
            {
                return _orderTitle;
            }

            set
            {
                // Only a non-blank title re-evaluates the search command; clearing it does not.
                if (Set(() => OrderTitle, ref _orderTitle, value))
                {
                    if (!string.IsNullOrWhiteSpace(OrderTitle))
                    {
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the LinkedRequisitions.
        /// </summary>
        public List<string> LinkedRequisitions
        {
            get
            {
                return _linkedRequisitions;
            }

            set
            {
                Set(() => LinkedRequisitions, ref _linkedRequisitions, value);
            }
        }

        /// <summary>Gets or sets the selected top system area id.</summary>
        public string TopSystemAreaId
        {
            get
            {
                return _topSystemAreaId;
            }
            set
            {
                Set(() => TopSystemAreaId, ref _topSystemAreaId, value);
            }
        }

        /// <summary>Gets the SearchCommand</summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first binding. Until then RaiseCommandChanges has nothing to
                // notify.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchOrder));
            }
        }

        /// <summary>Gets the ClearCommand</summary>
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        #endregion Properties

        #region Controller

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectLinkRequisitionCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="systemAreaId">The system area id.</param>
        /// <param name="componentId">The component id.</param>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="linkedRequisition">The linked requisition.</param>
        public DefectLinkRequisitionCollectionViewModel(INavigationContext context, string systemAreaId, string componentId, string vesselId, List<string> linkedRequisition) : base(context, false)
        {
            // Lets the base collection fetch further pages as the user scrolls, so GetItems runs
            // once per page.
            AutoPage = true;
            // The lookup reports selection changes through AccountCodeLookup_SelectedItemChanged,
            // which writes AccountId. The lookup is created before the vessel field is stored, so
            // it takes the vesselId argument directly.
            AccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext, AccountCodeLookup_SelectedItemChanged, vesselId, null);
            // The backing fields are written directly, so no change notification or command
            // refresh fires while constructing.
            _systemAreaId = systemAreaId;
            _componentId = componentId;
            _vesselId = vesselId;
            // The caller's list is kept by reference, not copied. Cleanup clears it, which also
            // empties the caller's list.
            LinkedRequisitions = linkedRequisition;
        }

        #endregion Controller

        #region Method

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<VesselOrderSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<VesselOrderSearchResponse>> result = null;
            // SystemAreaId and ComponentId go out as PgrId and PtrId, and the search is always
            // full-text.
            var searchRequest = new VesselOrderSearchRequest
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
                PurchaseOrderStatus = new List<PurchaseOrderStatus>()
            };

            //Note: resolves #RM 12147, we don't want to showcase requisitions that are in Deleted status
            foreach (PurchaseOrderStatus purchaseOrderStatus in Enum.GetValues(typeof(PurchaseOrderStatus)))
            {
                // Statuses are compared by description rather than by value. Any status whose
                // description matches Deleted is also left out, so every request lists all other
                // statuses explicitly.
                if (!purchaseOrderStatus.GetDescription().Equals(PurchaseOrderStatus.Deleted.GetDescription()))
                {
                    searchRequest.PurchaseOrderStatus.Add(purchaseOrderStatus);
                }
            }

            // With a null request, the page number and size keep the request type's defaults.
            if (request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            try
            {
                // A cancelled fetch leaves result null and falls through to the empty result. Any
                // other exception propagates to the caller.
                result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesselOrdersPaged(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new VesselOrderSearchResponseViewModel(x, NavigationContext, _vesselId)).ToList();
               
                // Each linked id flags the first row on this page with the same OrdId. Ids for
                // rows on other pages match nothing here and are skipped.
                if (data != null && data.Any() && LinkedRequisitions != null && LinkedRequisitions.Any())
                {
                    // Finds the linked requisition respective from the base result list and sets tag to the requisition model.
                    foreach (string linkedRequisitionId in LinkedRequisitions)
                    {
                        if (data.Any(x => x.OrdId.Equals(linkedRequisitionId)))
                        {
                            // Only the first match is tagged. A duplicate OrdId within the same
                            // page would stay untagged.
                            data.Where(x => x.OrdId.Equals(linkedRequisitionId)).FirstOrDefault().IsAlreadyLinked = true;
                        }
                    }
                }

                // Paging figures come from the server response, not from the request that was
                // sent.
                return new ScrollResult<List<VesselOrderSearchResponseViewModel>>(data, result.TotalPages,
                    result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<VesselOrderSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Navigates to order detail.
        /// </summary>
        /// <param name="selectedOrder">The selected order.</param>
        private void NavigateOrderDetail(VesselOrderSearchResponseViewModel selectedOrder)
        {
            // Navigation happens only for orders that carry a freight order number; other
            // selections are ignored.
            if (selectedOrder != null && !string.IsNullOrWhiteSpace(selectedOrder.FreightOrderNumber))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightOrder(NavigationContext, selectedOrder.CoyId, selectedOrder.FreightOrderNumber, _vesselId);
            }
        }

        /// <summary>
        /// Handles SelectedItemChanged event of AccountCodeLookupControlViewModel.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void AccountCodeLookup_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedItem)
        {
            // Clearing the lookup selection sets AccountId to null, which removes the account
            // filter from the next search.
            AccountId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : null;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Searches the order.
        /// </summary>
        private void SearchOrder()
        {
            // Refresh reloads from the first page using the current filter properties.
            Refresh();
        }

        /// <summary>
        /// Clears the search.
        /// </summary>
        private void ClearSearch()
        {
            // The component, system area and top system area filters are not reset, so a cleared
            // search stays scoped to the defect's component. No search runs here; results refresh
            // only on the next SearchCommand.
            OrderNumber = null;
            if (AccountLookupControl != null)
            {
                // Clearing the lookup selection fires the selection callback, which nulls
                // AccountId.
                AccountLookupControl.SelectedItem = null;
            }
            OrderTitle = null;
            PurchaseOrderType = null;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (LinkedRequisitions != null)
            {
                LinkedRequisitions.Clear();
                // Clears the list before dropping the reference. The list is shared with the
                // constructor's caller, so the caller's list is emptied as well.
                LinkedRequisitions = null;
            }

            if (AccountLookupControl != null)
            {
                // The lookup is cleaned up before its reference is dropped, so the callback into
                // this view model no longer holds it alive.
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

            if (PurchaseOrderType.HasValue)
            {
                PurchaseOrderType = null;
            }

            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }

        #endregion Method
    }
}
