/*
 * Pages the crew ranks of one department into a scrolling list of SearchCrewRankResponseViewModel
 * rows. GetRanks stores the department id and calls Refresh. The base collection then calls
 * GetItems for each page. GetItems reads the stored id to build the rank filter, sends the filter
 * with the page request to the crewing data service and wraps each returned rank in a row view
 * model. Selection changes go to the optional SelectedItemChanged callback before the base
 * handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    public class GenericRankScrollCollection : BaseScrollCollection<SearchCrewRankResponseViewModel>
    {
        #region Members and Properties

        /// <summary>
        /// Department filter that every GetItems call reads. GetRanks sets it before the refresh,
        /// so each page uses the same department.
        /// </summary>
        private string _departmentId;
        /// <summary>
        /// Callback invoked by OnSelectedItemChanged. When it is null, nothing is notified.
        /// </summary>
        public Action SelectedItemChanged;

        #endregion Members and Properties

        #region Constructor

        public GenericRankScrollCollection(INavigationContext context) : base(context, false)
        {
            // Sample ranks for the designer only. None are added at run time.
            if (IsInDesignMode)
            {
                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse
                {
                    RankId = "01",
                    RankDescription = "1st Engineer (1E)"
                }, NavigationContext.DesignContext()));

                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse
                {
                    RankId = "02",
                    RankDescription = "2nd Engineer (2E)"
                }, NavigationContext.DesignContext()));

                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse
                {
                    RankId = "03",
                    RankDescription = "3rd Engineer (3E)"
                }, NavigationContext.DesignContext()));

                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse
                {
                    RankId = "04",
                    RankDescription = "4th Engineer (4E)"
                }, NavigationContext.DesignContext()));

                Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse
                {
                    RankId = "05",
                    RankDescription = "Chief Officer (CO)"
                }, NavigationContext.DesignContext()));
            }
        }
        #endregion Constructor
        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchCrewRankResponse>> result = null;

            var rankFilter = new SearchCrewRankRequest();
            rankFilter.DepartmentId = _departmentId;

            // The service call uses this token, not the token argument. A cancelled call is
            // swallowed and leaves result null, so the method returns an empty result instead of
            // throwing.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<SearchCrewRankRequest>(request, rankFilter), cancelToken);
            }
            catch (OperationCanceledException) { }

            // A missing response and a null Result list both lead to EmptyResult. Paging figures
            // are copied from the response unchanged.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new SearchCrewRankResponseViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Loads the ranks of <paramref name="departmentId"/> from the first page.
        /// </summary>
        public void GetRanks(string departmentId)
        {
            // Stored before Refresh because Refresh leads to GetItems, which reads _departmentId.
            _departmentId = departmentId;
            Refresh();
        }

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                // The callback runs before base.OnSelectedItemChanged.
                SelectedItemChanged();
            }
            base.OnSelectedItemChanged();
        }
    }
}
