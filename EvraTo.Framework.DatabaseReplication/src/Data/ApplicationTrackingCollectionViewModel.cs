/*
 * Supplies pages of application tracking entries to a scrolling list. GetItems copies the base
 * paging request into a typed request, attaches the filter stored by SetRequestParameter, queries
 * the replication API and wraps each record in a detail view model. The filter is state shared by
 * these methods, so callers set it first and then refresh the list; until then the request carries
 * a null entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Replication;




namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ApplicationTrackingCollectionViewModel : BaseScrollCollection<ApplicationTrackerDetailViewModel>
    {
        #region | Properties | 

        /// <summary>
        /// Filter sent with every page request; it is replaced only through SetRequestParameter and
        /// cleared in Cleanup.
        /// </summary>
        private ApplicationTrackerRequest _requestParameter;

        #endregion | Properties | 

        #region | Constructor | 

        public ApplicationTrackingCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            IsFilteringEnabled = true;
        }

        #endregion | Constructor | 

        #region | Method | 

        protected override async Task<ScrollResult<List<ApplicationTrackerDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AutoPage = true;

            PagedResponse<List<ApplicationTrackerDetail>> applicationTrackingList = null;
            AddIsBusy();

            try
            {
                // The JSON round trip copies each property whose serialized name matches onto the
                // typed request, which can then carry the filter entity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ApplicationTrackerRequest>>(JsonConvert.SerializeObject(request));
               pagedRequest.RequestEntity = _requestParameter;

                applicationTrackingList = await VMService.DataService.ReplicationCoreAPI.GetApplicationTrackingListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves the response null, and a null or empty Result is handled the
            // same way, so all three fall through to the empty result. Other exceptions leave the
            // method after the finally block has cleared the busy flag.
            if (applicationTrackingList != null && applicationTrackingList.Result != null && applicationTrackingList.Result.Any())
            {
                // For example, a response holding 20 records on page 2 of 5 yields 20 view models
                // and a ScrollResult carrying 5 total pages and page number 2.
                var result = applicationTrackingList.Result.Select(x => new ApplicationTrackerDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ApplicationTrackerDetailViewModel>>(result, applicationTrackingList.TotalPages,
                                                                                       applicationTrackingList.TotalRecords,
                                                                                       applicationTrackingList.PageSize,
                                                                                       applicationTrackingList.PageNumber);
            }

            return ScrollResult<List<ApplicationTrackerDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Only stores the filter; nothing is reloaded until the caller refreshes the list.
        /// </summary>
        public void SetRequestParameter(ApplicationTrackerRequest requestParameter)
        {
            _requestParameter = requestParameter;
        }

        public override void Cleanup()
        {
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }

            base.Cleanup();
        }

        #endregion | Method | 
    }
}
