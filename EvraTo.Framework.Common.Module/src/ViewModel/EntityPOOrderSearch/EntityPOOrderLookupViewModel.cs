/*
 * Drives a lookup screen for choosing a purchase order: the user picks a supplier and dates,
 * searches, and confirms one result, which is handed to a callback supplied by the caller.
 * Initialise builds the search request, the paged OrderList and a supplier-only company lookup,
 * and RefreshAsync then reads the callback from the navigation parameter and loads the order type
 * list. Choosing a supplier writes SupplierId into the search request, Search passes the request
 * to OrderList and refreshes it, and selecting a row re-evaluates the Select command, whose
 * handler invokes the callback and closes. Cleanup tears down each child view model and drops the
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Enums;
using EvraTo.Contracts.Custom.EntityPurchasing;
using PurchasingAttributeLookupCodeDetail = EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail;
using GetPurchAttributeByLookupCodeRequest = EvraTo.Framework.Common.Model.Purchasing.GetPurchAttributeByLookupCodeRequest;
namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOOrderSearch
{
    public partial class EntityPOOrderLookupViewModel : BaseNavigationViewModel
    {
        #region PROPERTIES

        /// <summary>
        /// Caller's callback, read from the "ActionToBePerformed" key, that receives the chosen
        /// order; if no parameter supplied it, Select just closes the screen.
        /// </summary>
        private Action<EntPurchSearchOrderResViewModel> _actionOnSelect;
        private EntPurchSearchOrderReqViewModel _searchRequest;
        private EntityPOOrderLookupCollectionViewModel _orderList;
        private CompanyLookupControlViewModel _companyLookupControl;
        private List<PurchasingAttributeLookupCodeDetail> _orderTypeList;

        public EntPurchSearchOrderReqViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        public EntityPOOrderLookupCollectionViewModel OrderList
        {
            get { return _orderList; }
            set { Set(() => OrderList, ref _orderList, value); }
        }

        public CompanyLookupControlViewModel CompanyLookupControl
        {
            get { return _companyLookupControl; }
            set { Set(() => CompanyLookupControl, ref _companyLookupControl, value); }
        }

        public List<PurchasingAttributeLookupCodeDetail> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        #endregion PROPERTIES

        #region COMMANDS

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // No CanExecute is given, so Search stays enabled; input checks happen inside Search
            // through Validate.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _selectCommand;
        /// <summary>
        /// Enabled only while OrderList has a SelectedItem; the button state follows the selection
        /// only because OnOrderSelected calls RaiseCommandChanges.
        /// </summary>
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        #endregion COMMANDS

        #region CONSTRUCTOR

        public EntityPOOrderLookupViewModel() : base("Entity PO Order Lookup", "Entity PO Order Lookup")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// OrderList's OnOrderSelected event is wired here so selection changes refresh command
        /// state. The company lookup offers only suppliers and reports choices through
        /// CompanyLookupOnSelectedItemChanged.
        /// </summary>
        protected override void Initialise()
        {
            SearchRequest = new EntPurchSearchOrderReqViewModel(NavigationContext, false);

            OrderList = new EntityPOOrderLookupCollectionViewModel(NavigationContext);
            OrderList.OnOrderSelected += OnOrderSelected;

            CompanyLookupControl = new CompanyLookupControlViewModel(NavigationContext, new Lookups.Data.CompanyLookupParameters
            {
                CompanyType = null,
                SelectedItem = null,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier },
                ShowCurrency = true,
                ShowCredit = false
            }, CompanyLookupOnSelectedItemChanged, false);
        }

        /// <summary>
        /// The parameter must be a Dictionary&lt;String, Object&gt;; any other type, or a missing
        /// key, leaves the callback as it was. The stored value is cast directly, so a value of
        /// another delegate type throws InvalidCastException.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            if (parameter != null)
            {
                var keyValues = parameter as Dictionary<String, Object>;
                if (keyValues != null && keyValues.ContainsKey("ActionToBePerformed"))
                {
                    _actionOnSelect = (Action<EntPurchSearchOrderResViewModel>)keyValues["ActionToBePerformed"];
                }
            }

            var cancelToken = GetCurrentCancellationToken();
            await GetOrderTypesAsync(cancelToken);
        }

        /// <summary>
        /// Requests only the Type lookup code. Cancellation leaves OrderTypeList as it was, and the
        /// busy counter is lowered in finally whatever happens.
        /// </summary>
        private async Task GetOrderTypesAsync(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                OrderTypeList = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest
                {
                    LookupCodeList= new List<PurchAttributeLookupCode> ()
                    {
                       PurchAttributeLookupCode.Type
                    }
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion CONSTRUCTOR

        #region EVENTS

        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (SearchRequest != null)
            {
                // Clearing the company choice, whether the item or its entity is null, sets
                // SupplierId to null instead of keeping the previous supplier.
                SearchRequest.SupplierId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
                RaiseCommandChanges();
            }
        }

        #endregion EVENTS

        #region VALIDATION

        private Boolean CanSelect()
        {
            return OrderList != null && OrderList.SelectedItem != null;
        }

        #endregion VALIDATION

        #region COMMANDS ACTION

        /// <summary>
        /// The callback runs before Close, so the caller gets the selected order while this screen
        /// and its OrderList still exist; Cleanup later nulls the callback.
        /// </summary>
        /// <summary>
        /// Choosing an order refreshes the commands that act on it.
        /// </summary>
        private void OnOrderSelected()
        {
            RaiseCommandChanges();
        }

        private void OnSelected()
        {
            // CanSelect is checked again because the command can be executed directly; without a
            // selection no callback runs but the screen still closes.
            if (CanSelect())
            {
                if (_actionOnSelect != null)
                {
                    _actionOnSelect(OrderList.SelectedItem);
                }
            }

            RaiseCommandChanges();
            Close();
        }

        public override bool CanClose()
        {
            // Closing is refused while any busy operation is counted, for example the order type
            // load.
            return !IsBusy;
        }

        private void Search()
        {
            if (OrderList != null && SearchRequest.Validate())
            {
                // A search runs only when Validate passes and the entity has a non-blank CoyId;
                // with a blank CoyId nothing is refreshed, but command state is still raised.
                if (SearchRequest != null && SearchRequest.Entity != null && !String.IsNullOrWhiteSpace(SearchRequest.Entity.CoyId))
                {
                    OrderList.SearchRequest = SearchRequest.Entity;
                    if (SearchRequest.FromOrderDate.HasValue)
                    {
                        // Keeps only year, month and day, so a chosen time such as 14:30 becomes
                        // midnight at the start of that day; the to-date below is truncated the
                        // same way.
                        OrderList.SearchRequest.FromOrderDate = new DateTime(SearchRequest.FromOrderDate.Value.Year, SearchRequest.FromOrderDate.Value.Month, SearchRequest.FromOrderDate.Value.Day);
                    }
                    if (SearchRequest.ToOrderDate.HasValue)
                    {
                        OrderList.SearchRequest.ToOrderDate = new DateTime(SearchRequest.ToOrderDate.Value.Year, SearchRequest.ToOrderDate.Value.Month, SearchRequest.ToOrderDate.Value.Day);
                    }
                    OrderList.Refresh();
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Each command is checked for null because both are created lazily and are cleared in
        /// Cleanup.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_selectCommand != null)
                _selectCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each child is cleaned up before its reference is cleared, and the callback is dropped so
        /// this screen no longer refers to the caller's delegate.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest.Cleanup();
                SearchRequest = null;
            }

            if (OrderList != null)
            {
                OrderList.Cleanup();
                OrderList = null;
            }

            if (CompanyLookupControl != null)
            {
                CompanyLookupControl.Cleanup();
                CompanyLookupControl = null;
            }

            if (OrderTypeList != null)
            {
                OrderTypeList.Clear();
                OrderTypeList = null;
            }

            _searchCommand = null;
            _selectCommand = null;
            _actionOnSelect = null;
            base.Cleanup();
        }

        #endregion COMMANDS ACTION
    }
}
