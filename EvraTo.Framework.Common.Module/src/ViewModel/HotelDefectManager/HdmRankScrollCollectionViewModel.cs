/*
 * Supplies a paged, scrollable list of crew ranks by asking the crewing data service for one page
 * at a time and wrapping each returned rank in a view model. The base scroll collection calls
 * GetItems with the paging request, and each call puts the department id into the search filter.
 * In design mode five sample ranks are shown instead. Selection changes go to an optional
 * SelectedItemChanged callback before the base handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public class HdmRankScrollCollectionViewModel : BaseScrollCollection<SearchCrewRankResponseViewModel>
    {
        /// <summary>
        /// Optional callback, run whenever the base reports a new selected item.
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// Copied into every rank search as the department filter.
        /// </summary>
        private readonly string _departmentId;

        public HdmRankScrollCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            if (IsInDesignMode)
            {
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = "01",
                    RankDescription = "1st Engineer (1E)"
                }, NavigationContext.DesignContext()));
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = "02",
                    RankDescription = "2nd Engineer (2E)"
                }, NavigationContext.DesignContext()));
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = "03",
                    RankDescription = "3rd Engineer (3E)"
                }, NavigationContext.DesignContext()));
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = "04",
                    RankDescription = "4th Engineer (4E)"
                }, NavigationContext.DesignContext()));
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = "05",
                    RankDescription = "Chief Officer (CO)"
                }, NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// A cancelled call is swallowed and leaves result null, so it ends in an empty result
        /// instead of an exception; the same happens when the service returns no result list.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchCrewRankResponse>> result = null;
            // This is to populate any custom filter data
            SearchCrewRankRequest rankFilter = new SearchCrewRankRequest();
            rankFilter.DepartmentId = _departmentId;
            // This is to send the token of this particular scroll call to DAL. This token is different from that of the context of the page
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI
                    .SearchCrewRankPaged(new CorePagedRequest<SearchCrewRankRequest>(request, rankFilter),
                        cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            if (result != null && result.Result != null)
            {
                // Each rank is wrapped with this collection's navigation context, and the paging
                // figures from the response are passed through unchanged.
                var data = result.Result.Select(x => new SearchCrewRankResponseViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// The external callback runs before the base selection handling.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            base.OnSelectedItemChanged();
        }
    }
}
