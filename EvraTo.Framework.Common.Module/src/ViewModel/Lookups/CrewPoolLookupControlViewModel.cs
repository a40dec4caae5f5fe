/*
 * Supplies a lookup control with crew pools of the pool types given at construction, filtered by
 * the typed text as the pool description. The service returns an unpaged list, so the code wraps
 * the whole list as one page in a paged response, with a record count equal to the list length.
 * Each summary is then wrapped in a scroll item for the control.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewPoolLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewPoolSummary>>
    {

        /// <summary>
        /// Reused across searches: the pool types are fixed at construction, and each call only
        /// overwrites the description.
        /// </summary>
        private SearchCrewPoolRequest crewPoolFilter;

        public CrewPoolLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<CrewPoolSummary>> selectionAction, List<CrewPoolType> poolType) : base(context, selectionAction)
        {
            crewPoolFilter = new SearchCrewPoolRequest();
            crewPoolFilter.PoolType = poolType;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CrewPoolSummary>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            crewPoolFilter.CrewPoolDescription = searchText;
            var cancelToken = CreateCurrentCancelationToken();
            // The service is given a token from CreateCurrentCancelationToken instead of the token
            // parameter, and the paging request is not sent at all.
            var response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewPool(crewPoolFilter, cancelToken);

            if (response != null)
            {
                // The whole list is presented as a single page. For example, 12 pools give
                // TotalPages 1, TotalRecords 12 and PageSize 1.
                var finalResult = new EvraTo.DataServices.Shared.PagedResponse<List<CrewPoolSummary>>
                {
                    // Common result attributes
                    Result = response,
                    TotalPages = 1,

                    // Attributes from plain class
                    TotalRecords = response.Count(),
                    PageSize = 1,
                };

                var viewModels = response.Select(x => new BaseScrollItem<CrewPoolSummary>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<CrewPoolSummary>>>(viewModels, finalResult.TotalPages, finalResult.TotalRecords, finalResult.PageSize, finalResult.PageNumber);
            }
            else
            {
                // A null response gives an empty result instead of an exception.
                return ScrollResult<List<BaseScrollItem<CrewPoolSummary>>>.EmptyResult();
            }
            
        }
    }
}
