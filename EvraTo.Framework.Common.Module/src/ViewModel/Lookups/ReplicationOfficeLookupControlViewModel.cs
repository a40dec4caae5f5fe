/*
 * Feeds a scrolling lookup of replication technical offices. GetItems receives paging data and
 * search text and queries the replication service for one page of offices. It wraps each office in
 * a scroll item and passes the service's paging totals through. A cancelled request, a null
 * response or a page with no rows yields the empty result instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// View Model for Replication Office Lookup Control
    /// </summary>
    public class ReplicationOfficeLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<RepCompanyDetail>>
    {
        public ReplicationOfficeLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<RepCompanyDetail>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }


        /// <summary>
        /// Asynchronously Get Items
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<RepCompanyDetail>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<RepCompanyDetail>> items = null;

            try
            {
                // The JSON round trip copies the paging fields of request into a CorePagedRequest
                // of the same shape. The search text is then attached to it as the entity.
                CorePagedRequest<string> corepagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<string>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                corepagedRequest.RequestEntity = searchText;
                // A cancellation is swallowed, which leaves items null so the method falls through
                // to the empty result.
                items = await VMService.DataService.ReplicationCoreAPI.GetTechnicalOfficeListPaged(corepagedRequest, token);
            }
            catch (OperationCanceledException) { }

            // Only a page with at least one row is wrapped. The paging totals are passed on
            // exactly as the service returned them.
            if (items != null && items.Result != null && items.Result.Any())
            {
                List<BaseScrollItem<RepCompanyDetail>> temp1 = items.Result
                                            .Select(x => new BaseScrollItem<RepCompanyDetail>(x))
                                            .ToList();
                return new ScrollResult<List<BaseScrollItem<RepCompanyDetail>>>(temp1, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<RepCompanyDetail>>>.EmptyResult();
        }
    }
}
