/*
 * Loads pages of crew ranks for a lookup list from the crewing data service. It uses a
 * SearchCrewRankRequest filter supplied at construction and wraps each row in a plain
 * BaseScrollItem. Selection changes are forwarded to OnSelectedItemChange, and Cleanup drops the
 * filter before the base cleanup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class RankLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<SearchCrewRankResponse>>
    {
        /// <summary>
        /// Chains to the base parameterless constructor, unlike the other lookups here, which pass
        /// false.
        /// </summary>
        public RankLookupPreviewViewModel(SearchCrewRankRequest rankFilter)
        {
            _rankFilter = rankFilter;
        }

        
        private SearchCrewRankRequest _rankFilter;

        public SearchCrewRankRequest RankFilter
        {
            get { return _rankFilter; }
            set { _rankFilter = value; }
        }

        public Action OnSelectedItemChange;

        protected override async Task<ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The service call uses this token from CreateCurrentCancelationToken, not the token
            // parameter passed in by the base collection.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // The filter is sent as it stands, with no null check, so every page request calls the
            // service.
            PagedResponse<List<SearchCrewRankResponse>> data = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new CorePagedRequest<SearchCrewRankRequest>(request, RankFilter), cancelToken);
            // A null Result gives an empty page.
            if (data.Result != null)
            {
                List<BaseScrollItem<SearchCrewRankResponse>> vms = data.Result.Select(x => new BaseScrollItem<SearchCrewRankResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<SearchCrewRankResponse>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Sets the filter to null before base cleanup; the null check does not change the outcome.
        /// </summary>
        public override void Cleanup()
        {
            if (RankFilter != null)
            {
                RankFilter = null;
            }
            base.Cleanup();
        }

       
    }
}
