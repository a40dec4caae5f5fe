/*
 * A list view model for entity invoice search results. It holds the result collection, reports the
 * selected row to its owner and opens the purchase order behind a row. Refresh replaces the whole
 * collection with a new one built around the search request it is given, and clears IsInitial once
 * a list has been replaced. The order command first looks up the order header and only then
 * navigates. Cleanup releases the collection, the selected row, the callback and the cached
 * command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityComparatorSearchListViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by the owner and called from the SelectedInvoice setter with the new row, which can
        /// be null; Cleanup sets it to null.
        /// </summary>
        public Action<BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel>> OnSelectedInvoiceChanged;

        private EntityComparatorSearchCollectionViewModel _invoiceList;
        private BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel> _selectedInvoice;
        private RelayCommand<BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel>> _navigateOrderCommand;

        public EntityComparatorSearchCollectionViewModel InvoiceList
        {
            get => _invoiceList;
            set => Set(() => InvoiceList, ref _invoiceList, value);
        }
        public BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel> SelectedInvoice
        {
            get => _selectedInvoice;
            set
            {
                // Set returns true only when the value really changes, so choosing the same row
                // again does not call OnSelectedInvoiceChanged.
                if (Set(() => SelectedInvoice, ref _selectedInvoice, value))
                {
                    OnSelectedInvoiceChanged?.Invoke(SelectedInvoice);
                }
            }
        }

        public bool IsInitial
        {
            get => _isInitial;
            set => Set(() => IsInitial, ref _isInitial, value);
        }
        /// <summary>
        /// Starts as true and stays true until Refresh replaces an existing list.
        /// </summary>
        bool _isInitial = true;

        #region Constructors
        public EntityComparatorSearchListViewModel(INavigationContext context) : base(context)
        {
            Initialise();
        }
        #endregion

        #region Commands

        public RelayCommand<BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel>> NavigateOrderCommand
        {
            get
            {
                // The command is created on first read and cached; once Cleanup nulls the field,
                // the next read creates a new command.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel>>(NavigateOrder));
            }
        }

        #endregion

        #region Command Action Methods

        private void NavigateOrder(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
        {
            // The task is not awaited, so the command returns at once while the lookup runs; the
            // async method catches all service exceptions itself.
            var task = NavigateOrderAsync(selectedPurchaseOrderDetails);
        }

        /// <summary>
        /// The order header is fetched first, so navigation happens only for an order the service
        /// can return. A missing id, a cancellation, a failed lookup or a null result shows "Order not found."
        /// </summary>
        private async Task NavigateOrderAsync(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.EntityComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            EntityOrderHeaderDetail order = null;

            // A null row or a row without an Entity skips both the lookup and the alert; only the
            // busy count goes up and then down again.
            if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null)
            {

                if (!string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.CoyId) &&
                        !string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.OrderNumber))
                {
                    try
                    {
                        order = await VMService.DataService.PurchasingDataserviceAPI.GetEntityOrderHeaderDetail(new GetEntityOrderHeaderDetailRequest
                        {
                            AccountingCompanyId = selectedPurchaseOrderDetails.Entity.CoyId,
                            OrderNumber = selectedPurchaseOrderDetails.Entity.OrderNumber
                        }, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception) { }
                }

                // A cancelled or failed call leaves order null, so it ends in the alert below, not
                // in navigation.
                if (order != null)
                    VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(selectedPurchaseOrderDetails.Entity.OrderNumber,
                        selectedPurchaseOrderDetails.Entity.CoyId);
                else
                    VMService.DialogService.Alert("Order not found.");
            }

            RemoveIsBusy();
        }

        #endregion


        private void Initialise()
        {
            // The list is created here, so InvoiceList is not null before the first Refresh.
            InvoiceList = new EntityComparatorSearchCollectionViewModel();
        }

        public void Refresh(object parameter)
        {
            AddIsBusy();
            // The constructor always creates a list, so the first Refresh takes this branch and
            // sets IsInitial to false. After Cleanup the list is null, and IsInitial keeps its
            // value.
            if (InvoiceList != null)
            {
                InvoiceList.Cleanup();
                InvoiceList = null;
                IsInitial = false;
            }
            InvoiceList = new EntityComparatorSearchCollectionViewModel();
            // The `as` cast gives a null SearchRequest when the parameter is null or of any other
            // type.
            InvoiceList.SearchRequest = parameter as EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceSearchRequest;
            InvoiceList.Refresh();
            // The busy count covers only the synchronous calls above.
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Fields are reset directly, not through the properties, so cleanup raises no change
            // notifications and never calls OnSelectedInvoiceChanged.
            if (OnSelectedInvoiceChanged != null)
            {
                OnSelectedInvoiceChanged = null;
            }

            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_selectedInvoice != null)
            {
                _selectedInvoice.Cleanup();
                _selectedInvoice = null;
            }

            _navigateOrderCommand = null;

            base.Cleanup();
        }
    }
}
