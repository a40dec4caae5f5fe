/*
 * Pages charterer lookup results from the vessel core API into a scrollable collection for a
 * preview list. The base collection calls GetItems with paging details, and GetItems combines them
 * with SearchRequest; that must be set first, or every page comes back empty. Each returned
 * CharterDetailLookup is wrapped in a view model and then in a scroll item, both sharing this
 * collection's navigation context. Selection changes are passed on to the OnSelectedItemChange
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ChartererLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<CharterDetailLookupViewModel>>
    {
        public ChartererLookupPreviewViewModel(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        private CharterSearchRequest _searchRequest;
        public CharterSearchRequest SearchRequest 
        { 
            get { return _searchRequest; }
            set { _searchRequest = value; }
        }
        /// <summary>
        /// Optional callback run by OnSelectedItemChanged; while it is null, selection changes have
        /// no effect here.
        /// </summary>
        public Action OnSelectedItemChange;
        protected override async Task<ScrollResult<List<BaseScrollItem<CharterDetailLookupViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {            
            if (SearchRequest != null)
            {
                PagedResponse<List<CharterDetailLookup>> data = null;
                // The busy count goes up before the call and comes down in finally, so it is
                // released even when the request is cancelled or throws.
                AddIsBusy();

                try
                {
                    var corePageRequest = new CorePagedRequest<CharterSearchRequest>(request, SearchRequest);
                    data = await VMService.DataService.VesselServiceCoreAPI.GetCharterDetailLookupPaged(corePageRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled request leaves data null and falls through to the empty result. Any
                // other exception is not caught and propagates once the busy count is released.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var response = data.Result.Select(x => new BaseScrollItem<CharterDetailLookupViewModel>(new CharterDetailLookupViewModel(x, this.NavigationContext), this.NavigationContext)).ToList();

                    // The service's page count, record total, page size and page number are passed
                    // through unchanged.
                    if (response != null && response.Any())
                        return new ScrollResult<List<BaseScrollItem<CharterDetailLookupViewModel>>>(response, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<CharterDetailLookupViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
    }
}
