/*
 * Pages unmatched comparator invoices into a scrolling list of detail view models and lets the
 * user open the purchase order behind a row. Refresh first checks whether a module named
 * Purchasing is available and then lets the base collection reload, which calls GetItems with each
 * page request. GetItems forces the status filter on the shared InvoiceListRequest to Unmatched
 * before querying the accounts service, so InvoiceListRequest must be assigned before any page is
 * fetched. Navigation runs only when that module check succeeded: it looks up the order header and
 * either navigates to the procurement view or shows an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom;


namespace EvraTo.Framework.Common.Module.ViewModel.EntityOverview
{
    /// <summary>
    /// Scroll collection whose items wrap EntityInvoiceComparatorDetail records, with the base
    /// class's automatic paging turned on in the constructor.
    /// </summary>
    public class EntityUnmatchedInvCollectionViewModel :
        BaseScrollCollection<EntityInvoiceComparatorDetailViewModel>
    {
        private Boolean _showAgedInvoiceOnly;
        private Boolean _isCompanyNameVisible;
        private EntityComparatorInvoiceListRequest _invoiceListRequest;
        private Boolean _hasPurchasingRights;

        public Boolean ShowAgedInvoiceOnly
        {
            get { return _showAgedInvoiceOnly; }
        }

        public Boolean IsCompanyNameVisible
        {
            get { return _isCompanyNameVisible; }
            private set { _isCompanyNameVisible = value; }
        }

        public EntityComparatorInvoiceListRequest InvoiceListRequest
        {
            get { return _invoiceListRequest; }
            set { _invoiceListRequest = value; }
        }

        public Boolean HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            private set { _hasPurchasingRights = value; }
        }

        #region COMMANDS
        private RelayCommand<EntityInvoiceComparatorDetailViewModel> _navigateInvoiceOrderCommand;
        /// <summary>
        /// Built on first access and then reused; Cleanup clears the field, so a later access would
        /// build a new command.
        /// </summary>
        public RelayCommand<EntityInvoiceComparatorDetailViewModel> NavigateInvoiceOrderCommand => _navigateInvoiceOrderCommand ?? (_navigateInvoiceOrderCommand = new RelayCommand<EntityInvoiceComparatorDetailViewModel>(NavigateInvoiceOrder));

        #endregion COMMANDS

        #region CONSTRUCTOR
        /// <summary>
        /// enableFirstResultDefaultSelection is passed straight to the base collection;
        /// isCompanyNameVisible is stored once and has no public setter.
        /// </summary>
        public EntityUnmatchedInvCollectionViewModel(INavigationContext context, Boolean isCompanyNameVisible, Boolean enableFirstResultDefaultSelection = false) : base(context, enableFirstResultDefaultSelection)
        {
            IsCompanyNameVisible = isCompanyNameVisible;
            AutoPage = true;
        }
        #endregion
        /// <summary>
        /// HasPurchasingRights is reset to false first, so a cancelled lookup, or a null module
        /// list, leaves navigation disabled; it becomes true only when an entry's ModuleName equals
        /// "Purchasing" exactly, case included. The busy counter is lowered in finally on every
        /// path.
        /// </summary>
        private async Task GetModuleRights(System.Threading.CancellationToken token)
        {
            HasPurchasingRights = false;
            AddIsBusy();
            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                HasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #region Navigate
        /// <summary>
        /// Without purchasing rights a click does nothing. The task is kept in a local and not
        /// awaited, so the command returns at once while the lookup runs.
        /// </summary>
        private void NavigateInvoiceOrder(EntityInvoiceComparatorDetailViewModel selectedPurchaseOrderDetails)
        {
            if (HasPurchasingRights)
            {
                var navigateTask = NavigateOrderAsync(selectedPurchaseOrderDetails);
            }
        }

        private async Task NavigateOrderAsync(EntityInvoiceComparatorDetailViewModel selectedPurchaseOrderDetails)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            EntityOrderHeaderDetail order = null;
            if (selectedPurchaseOrderDetails != null)
            {
                // Both ids are required; if either is blank no request is made, order stays null
                // and the user gets the not-found alert.
                if (!String.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.AccountingCompanyId) && !String.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.OrderNumber))
                {
                    try
                    {
                        var req = new GetEntityOrderHeaderDetailRequest
                        {
                            AccountingCompanyId = selectedPurchaseOrderDetails.AccountingCompanyId,
                            OrderNumber = selectedPurchaseOrderDetails.OrderNumber
                        };
                        // Any exception here, cancellation included, is caught and leaves order
                        // null, which falls through to the alert below.
                        order = await VMService.DataService.PurchasingDataserviceAPI.GetEntityOrderHeaderDetail(req, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    catch (Exception)
                    {

                    }

                }

                if (order != null)
                {
                    // Navigation uses the ids from the clicked row, not from the returned header;
                    // the header only confirms that the order exists.
                    VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(selectedPurchaseOrderDetails.OrderNumber, selectedPurchaseOrderDetails.AccountingCompanyId);
                }

                else
                {
                    VMService.DialogService.Alert("Order not found.");
                }
            }

            // A failed lookup also leaves order null, so the busy counter is still lowered here.
            RemoveIsBusy();
        }
        #endregion

        #region OVERRIDE METHODS
        /// <summary>
        /// async void override that awaits the module check before the base reload, so
        /// HasPurchasingRights is settled before new pages are requested.
        /// </summary>
        public async override void Refresh()
        {
            var token = CreateCurrentCancelationToken();
            await GetModuleRights(token);
            base.Refresh();
        }


        /// <summary>
        /// Runs for every page and mutates the shared InvoiceListRequest: the status list is
        /// replaced with the single value Unmatched, discarding any statuses a caller set.
        /// Cancellation leaves result null and yields EmptyResult, while other exceptions
        /// propagate. A null or empty item list also gives EmptyResult; otherwise the page's paging
        /// figures are copied from the response.
        /// </summary>
        protected async override Task<ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<EntityInvoiceComparatorDetail>> result = null;
            InvoiceListRequest.SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>
            {
                EntityInvoiceComparatorStatus.Unmatched
            };
            // IsFetchAgedInvoices is only ever set to true here, never reset, so once set it stays
            // on the shared request for later pages.
            if (ShowAgedInvoiceOnly)
            {
                InvoiceListRequest.IsFetchAgedInvoices = true;
            }

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetUnmatchedComparatorInvoiceDetails(new CorePagedRequest<EntityComparatorInvoiceListRequest>(request, InvoiceListRequest), token);
            }
            catch (OperationCanceledException)
            {

            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each record is wrapped with this collection's NavigationContext.
                List<EntityInvoiceComparatorDetailViewModel> accountList = result.Result.Select(x => new EntityInvoiceComparatorDetailViewModel(x, NavigationContext)).ToList();

                return new ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>(accountList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>.EmptyResult();
        }



        #endregion OVERRIDE METHODS
        /// <summary>
        /// After this, InvoiceListRequest must be assigned again before another page can be
        /// fetched, since GetItems writes to it directly.
        /// </summary>
        public override void Cleanup()
        {
            _invoiceListRequest = null;
            _navigateInvoiceOrderCommand = null;
            base.Cleanup();
        }


    }
}
