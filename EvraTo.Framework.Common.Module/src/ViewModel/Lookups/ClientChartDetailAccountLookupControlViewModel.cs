/*
 * Searches client chart accounts page by page for the lookup. The caller must set the public
 * Filter first, because GetItems fills in its sort and search text and sends it to the accounts
 * service. While Filter is null or the text is blank, it returns the empty result. Each account
 * response becomes a view model that carries this lookup's navigation context. SelectedItemChanged
 * lets outside code set the selection from an untyped object.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using CoreContractCustomAccounts = EvraTo.Contracts.Custom.Accounts;
using CoreModel = EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Interfaces;
using System.Windows.Interactivity;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ClientChartDetailAccountLookupControlViewModel : BaseLookupViewModel<ClientChartAccountDetailResponseViewModel>
    {
        /// <summary>
        /// A shared request object that GetItems changes in place on every search, overwriting its
        /// SortDetail and SearchParameter.
        /// </summary>
        public ClientChartAccountDetailRequest Filter;
        private string _listnerToken;
        public ClientChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Action<ClientChartAccountDetailResponseViewModel> selectionAction, string listnerToken) : base(context, selectionAction)
        {
            AllowLookup = true;
            _listnerToken = listnerToken;
        }

        protected override async Task<ScrollResult<List<ClientChartAccountDetailResponseViewModel>>> GetItems(PagedRequest request, string searchText, 
        CancellationToken cancellationToken)
        {
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                if (Filter != null)
                {
                    // Results are always sorted ascending by client account number, whatever sort
                    // the caller had set on Filter.
                    Filter.SortDetail = new CoreModel.PagingSortsFieldCore() { ColumnName = "CldClientAccNo", EntityName = "ClientChartDetail", SortDirection = SortDirection.ASC };
                    Filter.SearchParameter = searchText;
                    EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<ClientChartAccountDetailResponse>> accounts = null;
                    try
                    {
                        CorePagedRequest<ClientChartAccountDetailRequest> corePagedRequest = new CorePagedRequest<ClientChartAccountDetailRequest>(request, Filter);
                        // A cancelled request leaves accounts null, and the method then returns
                        // the empty result.
                        accounts = await VMService.DataService.AccountsServiceCoreAPI.GetClientChartAccountsPaged(corePagedRequest, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    if (accounts != null && accounts.Result != null && accounts.Result.Any())
                    {
                        var vms = accounts.Result.Select(x => new ClientChartAccountDetailResponseViewModel(x, NavigationContext)).ToList();
                        return new ScrollResult<List<ClientChartAccountDetailResponseViewModel>>(vms, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }

                }
            }
            return ScrollResult<List<ClientChartAccountDetailResponseViewModel>>.EmptyResult();
        }

        public void SelectedItemChanged(object obj)
        {
            // The direct cast throws InvalidCastException for any other type, while a null object
            // passes through and sets SelectedItem to null.
            var item = ((ClientChartAccountDetailResponseViewModel)obj);
            SelectedItem = item;
        }
    }
}
