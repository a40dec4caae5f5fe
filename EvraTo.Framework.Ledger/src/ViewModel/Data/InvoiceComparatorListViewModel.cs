/*
 * Supplies an auto-paging list of invoice comparator rows, filtered by the selected menu item, the
 * accounting company and an optional supplier name. GetItems overrides the page fetch of
 * BaseScrollCollection. It combines the paged request with the current filter values, calls the
 * accounts core API and wraps each returned detail in an InvoiceComparatorDetailWrapper that
 * shares this view model's navigation context.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using CommonServiceLocator;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class InvoiceComparatorListViewModel : BaseScrollCollection<InvoiceComparatorDetailWrapper>
    {
        private string _accountingCompanyId;
        private UserMenuItem _userMenuItem;
        private string _supplierName;

        public string AccoutingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccoutingCompanyId, ref _accountingCompanyId, value); }
        }
        public UserMenuItem UserMenuItem
        {
            get { return _userMenuItem; }
            set { Set(() => UserMenuItem, ref _userMenuItem, value); }
        }
        public string SupplierName { get { return _supplierName; } set { Set(() => SupplierName, ref _supplierName, value); } }
        public InvoiceComparatorListViewModel(INavigationContext context) : base(context, false)
        {
            // Paging is turned on here and turned off again in Cleanup.
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<InvoiceComparatorDetailWrapper>>> GetItems(DataServices.Shared.Contracts.PagedRequest request,
            CancellationToken token)
        {
            // The filters are read at fetch time, so a change affects the next page request. A
            // supplier name is trimmed, and a blank one is sent as null.
            var data = await VMService.DataService.AccountsServiceCoreAPI.GetInvComparatorListByMenuItem(
                new Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.Accounts.InvoiceComparatorSearchRequest>(request, new InvoiceComparatorSearchRequest() { SelectedMenuItem = UserMenuItem, AccountingCompanyId = AccoutingCompanyId, SupplierName = !string.IsNullOrWhiteSpace(SupplierName) ? SupplierName.Trim() : null }), token);

            // Null data, a null result or an empty page all give EmptyResult, so paging figures
            // are taken from the response only when rows came back.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each row gets this list's NavigationContext, so its supplier command can build
                // detail view models.
                var invoiceComparatorList = data.Result.Select(x => new InvoiceComparatorDetailWrapper(NavigationContext, x)).ToList();
                return new ScrollResult<List<InvoiceComparatorDetailWrapper>>(invoiceComparatorList, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<InvoiceComparatorDetailWrapper>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Paging is turned off and the menu item reference dropped before the base cleanup.
            // The field is cleared directly, so no change notification is raised.
            AutoPage = false;
            if (_userMenuItem != null)
            {
                _userMenuItem = null;
            }

            base.Cleanup();
        }
    }
}
