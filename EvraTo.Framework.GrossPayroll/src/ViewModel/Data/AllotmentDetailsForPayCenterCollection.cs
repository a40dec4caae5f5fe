/*
 * Auto-paging scroll collection that loads allotment details for pay centers for one client and
 * one fund status. The criteria come from the three-argument constructor. GetItems calls the
 * service only when both values are non-blank, wrapping the paging request with the search
 * criteria. Each returned item is mapped into a view model, and the page is sorted before it is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class AllotmentDetailsForPayCenterCollection : BaseScrollCollection<CrewPostAllotmentDetailsViewModel>
    {
        string _clientId;
        string _fundStatusId;
        public AllotmentDetailsForPayCenterCollection(INavigationContext context, string clientId, string fundStatusId) : base(context, false)
        {
            _clientId = clientId;
            _fundStatusId = fundStatusId;
            AutoPage = true;
        }
        /// <summary>
        /// This constructor leaves the client and fund status null. GetItems therefore returns the
        /// empty result unless the criteria are set some other way.
        /// </summary>
        public AllotmentDetailsForPayCenterCollection(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }

        protected async override Task<ScrollResult<List<CrewPostAllotmentDetailsViewModel>>> GetItems(PagedRequest request,CancellationToken token)
        {
            // A null request or blank criteria skips the service and returns EmptyResult.
            if(request != null && !string.IsNullOrWhiteSpace(_clientId) && !string.IsNullOrWhiteSpace(_fundStatusId))
            {
                PagedResponse<List<CrewPostAllotmentDetails>> result = null;
                SearchAllotmentDetailsForPayCenterRequest searchRequest = new SearchAllotmentDetailsForPayCenterRequest()
                {
                    CliId = _clientId,
                    FundStatusId = _fundStatusId
                };
                CorePagedRequest<SearchAllotmentDetailsForPayCenterRequest> corePagedRequest = new CorePagedRequest<SearchAllotmentDetailsForPayCenterRequest>(request, searchRequest);
                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is
                // cleared after failure or cancellation too.
                AddIsBusy();
                // Cancellation is swallowed and leaves result null, so this page comes back empty.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAllotmentDetailsForPayCenter(corePagedRequest, token);
                }
                catch (OperationCanceledException){}
                finally
                {
                    RemoveIsBusy();
                }
                // Sorting by AllotmentCreatedDate descending happens only within the page. A page
                // holding items created on day 1 and day 5 lists day 5 first. Order across pages
                // is whatever the service returns.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    var response = new ScrollResult<List<CrewPostAllotmentDetailsViewModel>>(result.Result.Select(x => new CrewPostAllotmentDetailsViewModel(x, NavigationContext, false)).OrderByDescending(x=>x.AllotmentCreatedDate).ToList(),
                    result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
                    return response;
                }
            }
            return ScrollResult<List<CrewPostAllotmentDetailsViewModel>>.EmptyResult();
        }
    }
}
