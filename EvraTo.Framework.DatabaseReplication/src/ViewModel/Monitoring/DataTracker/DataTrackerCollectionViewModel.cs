/*
 * Supplies pages of change-log tracking rows to a scrolling collection. Each page request is
 * turned into an API request filtered by SearchRequest and sent to the replication data service.
 * The returned records are wrapped as ChangeLogTrackingDetailsViewModel items, together with the
 * response's paging figures.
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
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DataTracker
{
    public class DataTrackerCollectionViewModel : BaseScrollCollection<ChangeLogTrackingDetailsViewModel>
    {
        private ChangeLogTrackingFilter _searchRequest;
        public ChangeLogTrackingFilter SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        /// <summary>
        /// Runtime constructor. AutoPage is turned off here and again in Cleanup, while the
        /// design-time constructor below leaves it as the base class sets it.
        /// </summary>
        public DataTrackerCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = false;
        }

        public DataTrackerCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        protected override async Task<ScrollResult<List<ChangeLogTrackingDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<ChangeLogTrackingDetails>> ChangeLogTrackingDetailsList = null;

            try
            {
                // Copies the base PagedRequest into the generic request type by serializing it to
                // JSON and reading it back, so only properties whose JSON names match are carried
                // over. RequestEntity is set after this round trip, so it always holds the current
                // SearchRequest, which may be null.
                var pagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<ChangeLogTrackingFilter>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = SearchRequest;
                ChangeLogTrackingDetailsList = await VMService.DataService.ReplicationCoreAPI.GetChangeLogTrackingDetailsList(pagedRequest, token);
            }
            catch (OperationCanceledException)
            { }

            // A null response, a null Result or zero rows all give EmptyResult, not a result
            // carrying the server's page counts.
            if (ChangeLogTrackingDetailsList != null && ChangeLogTrackingDetailsList.Result != null && ChangeLogTrackingDetailsList.Result.Any())
            {
                var data = ChangeLogTrackingDetailsList.Result.Select(x => new ChangeLogTrackingDetailsViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ChangeLogTrackingDetailsViewModel>>(data, ChangeLogTrackingDetailsList.TotalPages, ChangeLogTrackingDetailsList.TotalRecords, ChangeLogTrackingDetailsList.PageSize, ChangeLogTrackingDetailsList.PageNumber);
            }
            else
                return ScrollResult<List<ChangeLogTrackingDetailsViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            _searchRequest = null;
            AutoPage = false;
            base.Cleanup();
        }
    }
}
