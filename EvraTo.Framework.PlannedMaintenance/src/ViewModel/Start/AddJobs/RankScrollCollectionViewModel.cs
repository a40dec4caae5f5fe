/*
 * Pages crew ranks for one department from the crewing data service into a scroll collection of
 * rank view models. GetRanks stores the department id that GetItems puts into each
 * SearchCrewRankRequest, then calls Refresh. Each selection change is forwarded to the
 * SelectedItemChanged callback before the base handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class RankScrollCollectionViewModel : BaseScrollCollection<SearchCrewRankResponseViewModel>
    {
        private string _departmentId;
       /// <summary>
       /// Optional callback assigned by the owner and invoked on each selection change. It may be
       /// left null.
       /// </summary>
       public Action SelectedItemChanged;

        public RankScrollCollectionViewModel(INavigationContext context)
        : base(context, false)
        {
            // Design mode only: five fixed sample ranks.
            if (IsInDesignMode)
            {
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "01", RankDescription = "1st Engineer (1E)" }, NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "02", RankDescription = "2nd Engineer (2E)" }, NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "03", RankDescription = "3rd Engineer (3E)" }, NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "04", RankDescription = "4th Engineer (4E)" }, NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "05", RankDescription = "Chief Officer (CO)" }, NavigationContext.DesignContext()));
            }
         

        }

        /// <summary>
        /// Wraps the base paging request together with the department filter. If GetRanks has not
        /// been called yet, the department id is sent as null.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<SearchCrewRankResponse>> result = null;
            SearchCrewRankRequest rankFilter = new SearchCrewRankRequest();
            rankFilter.DepartmentId = _departmentId;

            // The data call uses this token from CreateCurrentCancelationToken.
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // A cancelled call is swallowed and leaves result null.
                result = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new Common.Model.Common.CorePagedRequest<SearchCrewRankRequest>(request, rankFilter), cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // A null response or a null Result list returns EmptyResult. Otherwise each item
            // becomes a view model, and the server's page count, total, page size and page number
            // are passed through unchanged.
            if (result?.Result != null)
            {
                var data = result.Result.Select(x => new SearchCrewRankResponseViewModel(x, NavigationContext)).ToList();

                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Replaces the department filter, so every page loaded after the refresh uses the new id.
        /// </summary>
        public void GetRanks(string departmentId)
        {
            _departmentId = departmentId;
            this.Refresh();
        }

        protected override void OnSelectedItemChanged()
        {
            // The callback runs before the base handler.
            SelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }
    }
}
