/*
 * Lets the user pick a current-period purchase order and hands it back to the caller. RefreshAsync
 * reads the caller's dictionary into a CurrentPeriodsPORequest held by an
 * OrderScrollCollectionViewModel. That list fetches pages of orders from the vessel purchasing API
 * and wraps each row in a view model. When the list's selection changes, it calls back into the
 * dialog so SelectOrderCommand re-checks whether it can run. Selecting sends the chosen order's
 * company id and order number to the caller's callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    public class CurrentPeriodPoDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "ActionToBePerformed" entry; SelectOrder does nothing while it
        /// is null.
        /// </summary>
        private Action<Dictionary<string, object>> _onSelectedOrder;
        private bool _hasPurchasingRights;
        private OrderScrollCollectionViewModel _orders;
        private RelayCommand _selectOrderCommand;
        
        
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        public OrderScrollCollectionViewModel Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        public RelayCommand SelectOrderCommand
        {
            // Created lazily on first read, so RaiseCommandChanges has nothing to notify until the
            // view binds to the command.
            get { return _selectOrderCommand ?? (_selectOrderCommand = new RelayCommand(SelectOrder, CanSelectOrder)); }
        }


        public CurrentPeriodPoDialogViewModel() : base("Current Period PO", "Current Period PO", null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();
                // True only when the module list is non-null and contains a module named
                // "Purchasing"; on cancellation the field keeps its previous value.
                _hasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
           

            // A new list and request are built on every refresh; if the parameter is not a
            // dictionary, the list stays empty because Refresh is never called and its selection
            // callback is never wired.
            Orders = new OrderScrollCollectionViewModel(NavigationContext);
            Orders.Request = new CurrentPeriodsPORequest();

            if (parameter is Dictionary<string,object>)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                if(input != null)
                {
                    if (input.ContainsKey("VesselId"))
                    {
                        Orders.Request.VesselId = Convert.ToString(input["VesselId"]);
                    }
                    if (input.ContainsKey("SupplierId"))
                    {
                        // The supplier is sent as the request's CompanyId, and further down
                        // "AccId" becomes AccountCodeId.
                        Orders.Request.CompanyId = Convert.ToString(input["SupplierId"]);
                    }
                    if (input.ContainsKey("CurrencyId"))
                    {
                        Orders.Request.CurrenyId = Convert.ToString(input["CurrencyId"]);
                    }

                    if (input.ContainsKey("AccId"))
                    {
                        Orders.Request.AccountCodeId = Convert.ToString(input["AccId"]);
                    }
                    if (input.ContainsKey("ActionToBePerformed"))
                    {
                        // A direct cast, so a value of another delegate type throws
                        // InvalidCastException here.
                        _onSelectedOrder = (Action<Dictionary<string, object>>)input["ActionToBePerformed"];
                    }
                    // Restricts results to these four order types; no dictionary entry changes
                    // this filter.
                    Orders.Request.OrderTypes = new List<string>
                    {
                        PurchaseOrderType.MaintenanceStores.GetKeyValue(),
                        PurchaseOrderType.SparesStores.GetKeyValue(),
                        PurchaseOrderType.LubeOil.GetKeyValue(),
                        PurchaseOrderType.Chandlery.GetKeyValue()
                    };

                    // Wired before Refresh so selection changes from the first loaded page reach
                    // RaiseCommandChanges.
                    Orders.RaiseCommandChanged = OnSelectedItemChanged;
                      Orders.Refresh();
                }
            }
           
        }

        public override void RaiseCommandChanges()
        {
            // Skips the notification if the command was never created.
            if (_selectOrderCommand != null)
                _selectOrderCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private void SelectOrder()
        {
            if (Orders != null && Orders.SelectedItem != null && _onSelectedOrder != null)
            {
                // The callback receives the keys "AccountingCompanyId" and "OrderNumber"; the
                // dialog closes only after the callback has run, and stays open when there is no
                // callback or no selection.
                _onSelectedOrder(new Dictionary<string, object>
                {
                    {"AccountingCompanyId", Orders.SelectedItem.CoyId},
                    {"OrderNumber", Orders.SelectedItem.OrderNo}
                });
                CloseAfterSave();
            }
        }

        private bool CanSelectOrder()
        {
            return Orders != null && Orders.SelectedItem != null;
        }

        public override void Cleanup()
        {
            // The child list is cleaned up and released before the base cleanup runs.
            if (_orders != null)
            {
                _orders.Cleanup();
                _orders = null;
            }
            _selectOrderCommand = null;
            base.Cleanup();
        }
    }

    public class OrderScrollCollectionViewModel :
  BaseScrollCollection<CurrentPeriodsPOResponseViewModel>
    {
        /// <summary>
        /// Set by the dialog and invoked from OnSelectedItemChanged so the dialog can refresh its
        /// command states.
        /// </summary>
        public Action RaiseCommandChanged;
        private CurrentPeriodsPORequest _request;
        private RelayCommand<CurrentPeriodsPOResponseViewModel> _navigateOrderCommand;

        public CurrentPeriodsPORequest Request
        {
            get => _request;
            set => Set(() => Request, ref _request, value);
        }
        public RelayCommand<CurrentPeriodsPOResponseViewModel> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand =
                    new RelayCommand<CurrentPeriodsPOResponseViewModel>(ViewOrder));
            }
        }

        public OrderScrollCollectionViewModel(INavigationContext context) : base(context, false)
        {
        }

        /// <summary>
        /// Design-time constructor that uses a design navigation context.
        /// </summary>
        public OrderScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        protected override async Task<ScrollResult<List<CurrentPeriodsPOResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<Framework.Common.Model.Marine.VesselDetails.CurrentPeriodsPOResponse>> data = null;
            if (_request != null)
            {

                // The page number comes from the paging request, but the page size is fixed at
                // 1000. A request for page 2 therefore sends PageNumber 2 with PageSize 1000,
                // whatever size the paging request carried.
                _request.PageNumber = request.PageNumber;
                _request.PageSize = 1000;
                AddIsBusy();
                try
                {
                    // A cancelled call leaves data null, which falls through to the empty result.
                    data = await VMService.DataService.SSVesselPurchasingAPI.GetCurrentPeriodsPO(_request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                { RemoveIsBusy(); }

                if (data != null && data.Result != null)
                {
                    List<CurrentPeriodsPOResponseViewModel> vms = data.Result.Select(x => new CurrentPeriodsPOResponseViewModel(x, NavigationContext)).ToList();
                    // The paging totals come from the server response, not from the request.
                    return new ScrollResult<List<CurrentPeriodsPOResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            // Also reached when no request was set or the server returned no result list.
            return ScrollResult<List<CurrentPeriodsPOResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (RaiseCommandChanged != null)
                RaiseCommandChanged();
        }

        private void ViewOrder(CurrentPeriodsPOResponseViewModel selectedItem)
        {
            // Navigates only when both the company id and the order number are non-blank.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.CoyId) &&
                !string.IsNullOrWhiteSpace(selectedItem.OrderNo))
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedItem.OrderNo, selectedItem.CoyId);
        }
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }

            _navigateOrderCommand = null;
            // Cleared so the dialog is no longer called after cleanup.
            RaiseCommandChanged = null;

            base.Cleanup();
        }
    }
}
