/*
 * Supplies pages of crew detail rows for the CMP dashboard as an auto-paging scroll collection.
 * The caller sets DashboardRequest first. For each page the base class asks for, the page request
 * and the dashboard request are wrapped together and sent to the crewing data service. The
 * returned crew details are turned into view models and carry the service's paging totals. If no
 * request is set, or the service returns nothing, an empty result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.CMP.ViewModel
{
    public class CMPDashboardResultCollectionViewModel : BaseScrollCollection<CMPCrewDetailViewModel>
    {

        /// <summary>
        /// This is the filter for every page fetch; while it is null, GetItems returns empty pages
        /// without calling the service.
        /// </summary>
        public CMPDashboardRequest DashboardRequest;
        public CMPDashboardResultCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<CMPCrewDetailViewModel>>> GetItems(
    PagedRequest request, CancellationToken token)
        {

          
            if (DashboardRequest != null)
            {
                var data = new PagedResponse<List<CMPCrewDetail>>();
                // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even
                // when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                 

                    data = await VMService.DataService.CrewingDataserviceAPI.GetCrewDetailForCMPDashboard(new CorePagedRequest<CMPDashboardRequest>(request, DashboardRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, a null result list and an empty list all fall through to the
                // empty result below.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var searchResult = data.Result.Select(x => new CMPCrewDetailViewModel(x, NavigationContext, false)).ToList();
                    return new ScrollResult<List<CMPCrewDetailViewModel>>(searchResult, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<CMPCrewDetailViewModel>>.EmptyResult();
        }
    }
}
