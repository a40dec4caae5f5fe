/*
 * Supplies a paged, scrollable list of crew ranks filtered by one department. GetRanks stores the
 * department id and calls the inherited Refresh, and GetItems reads that stored id for each page
 * request it sends to the crewing data service. Each response is turned into a
 * SearchCrewRankResponseViewModel. Until GetRanks is called, the filter carries a null department
 * id. Selection changes go to the public SelectedItemChanged action before the base class handles
 * them.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Threading.Tasks;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddJobs
{
    /// <summary>
    /// HotelDefectRankScrollCollectionViewModel to access HotelDefectRanks scroll details .
    /// </summary>
    public class HotelDefectRankScrollCollectionViewModel : BaseScrollCollection<SearchCrewRankResponseViewModel>
    {
        /// <summary>
        /// Action invoked when the selected rank changes.
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// Hold search Department Id value to new instance.
        /// </summary>
        private string _departmentId;

        /// <summary>
        /// Initializes a new instance of the HotelDefectRankScrollCollectionViewModel class.
        /// </summary>
        /// <param name="context">Context for navigation event </param>
        public HotelDefectRankScrollCollectionViewModel(INavigationContext context) : base(context,false)
        {
            // Sample rows are added only in the designer, so a designer preview shows data without
            // calling the data service.
            if (IsInDesignMode)
            {
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "01", RankDescription = "1st Engineer (1E)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "02", RankDescription = "2nd Engineer (2E)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "03", RankDescription = "3rd Engineer (3E)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "04", RankDescription = "4th Engineer (4E)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                this.Add(new SearchCrewRankResponseViewModel(new SearchCrewRankResponse() { RankId = "05", RankDescription = "Chief Officer (CO)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Method to Get Items.
        /// </summary>
        /// <param name="request">Request Is PagedRequest value.</param>
        /// <param name="token">Cancellation Token.</param>
        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchCrewRankResponse>> result = null;

            // A fresh filter is built on every page fetch, so each page uses whatever department
            // id is stored at that moment.
            SearchCrewRankRequest rankFilter = new SearchCrewRankRequest();

            rankFilter.DepartmentId = _departmentId;

            // The request is cancelled through the token from CreateCurrentCancelationToken, not
            // through the token parameter.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // If the call is cancelled, the exception is swallowed and result stays null, so
                // execution falls through to the empty result below.
                result = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new CorePagedRequest<SearchCrewRankRequest>(request, rankFilter), cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // Convert to view model.
            if (result != null && result.Result != null)
            {
                // Each row is wrapped with this collection's NavigationContext, so the row view
                // models share its navigation scope.
                var data = result.Result.Select(x => new SearchCrewRankResponseViewModel(x, NavigationContext)).ToList();

                // The paging values are passed on exactly as the service returned them, for
                // example page 2 of 5 with 20 per page.
                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            // Reached when the call was cancelled, or when the response or its Result is null.
            return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Method to Get Ranks.
        /// </summary>       
        public void GetRanks(string departmentId)
        {
            // The id is stored before Refresh, so the reload it triggers filters by the new
            // department.
            _departmentId = departmentId;
            Refresh();
        }

        /// <summary>
        /// Method to hold SelectedItemChanged value.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The null check is needed because no handler may be attached; the handler then runs
            // before the base selection handling.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            base.OnSelectedItemChanged();
        }
    }
}
