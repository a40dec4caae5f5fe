/*
 * Auto-paging scroll collection that loads pending bank file details for one client and one fund
 * status. Callers set the criteria through SetClientAndBankFileStatus. Until both values are
 * non-blank, GetItems returns an empty result and makes no service call. Each page request wraps
 * the incoming paging request together with the search criteria, and each returned BankFileDetail
 * is mapped into a BankFileDetailViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class AllotmentDetailsForBankFileCollection : BaseScrollCollection<BankFileDetailViewModel>
    {
        string _clientId;
        string _bankFileStatusId;
        public AllotmentDetailsForBankFileCollection(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// This only stores the criteria and starts no load itself. The second value is sent as
        /// FundStatusId.
        /// </summary>
        public void SetClientAndBankFileStatus(string clientId, string bankFileStatus)
        {
            _clientId = clientId;
            _bankFileStatusId = bankFileStatus;
        }

        protected override async System.Threading.Tasks.Task<EvraTo.Framework.Common.ViewModel.ScrollResult<System.Collections.Generic.List<EvraTo.Framework.Common.Module.ViewModelBase.BankFileDetailViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            // A null request or a blank client or status skips the service call and falls through
            // to the empty result.
            if(request != null && !string.IsNullOrWhiteSpace(_clientId) && !string.IsNullOrWhiteSpace(_bankFileStatusId))
            {
                PagedResponse<List<BankFileDetail>> result = null;
                SearchPendingBankFileForNonAPSRequest searchRequest = new SearchPendingBankFileForNonAPSRequest()
                {
                    CliId = _clientId,
                    FundStatusId = _bankFileStatusId
                };
                CorePagedRequest<SearchPendingBankFileForNonAPSRequest> corePagedRequest = new CorePagedRequest<SearchPendingBankFileForNonAPSRequest>(request, searchRequest);
                // RemoveIsBusy sits in finally, so the busy count drops back even when the call
                // throws or is cancelled.
                AddIsBusy();
                // Cancellation is swallowed and leaves result null, which yields the empty result.
                // Other exceptions propagate once finally has run.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPendingBankFileForNonAPS(corePagedRequest, token);
                }
                catch (OperationCanceledException){}
                finally
                {
                    RemoveIsBusy();
                }
                // A null or empty page becomes EmptyResult. Otherwise the paging numbers are
                // copied straight from the service response.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    var response = new ScrollResult<List<BankFileDetailViewModel>>(result.Result.Select(x => new BankFileDetailViewModel(x, NavigationContext, false)).ToList(),
                    result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
                    return response;
                }
            }
            return ScrollResult<List<BankFileDetailViewModel>>.EmptyResult();
        }
    }
}
