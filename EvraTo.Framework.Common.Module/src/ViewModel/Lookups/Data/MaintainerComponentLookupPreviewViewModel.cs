/*
 * Pages generic components that match a component name into a scrolling list, wrapping each result
 * as a plain scroll item. The name comes from the constructor or the ComponentName property. It is
 * read afresh on every page fetch, so changing it only affects the next fetch. Selection changes
 * in the base collection are relayed through the OnSelectedItemChange callback.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Contracts.Custom.ComponentMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class MaintainerComponentLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<GenericComponentSearchResponse>>
    {
        public MaintainerComponentLookupPreviewViewModel(INavigationContext navigationContext, string componentName)
            : base(navigationContext)
        {
            _componentName = componentName;
        }

        public Action OnSelectedItemChange;

        private string _componentName;
        public string ComponentName { get { return _componentName; } set { _componentName = value; } }

        protected override async Task<ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A new request is built on each call, so no filter state other than the name carries
            // over between pages.
            GenericComponentSearchRequest searchRequest = new GenericComponentSearchRequest();
            searchRequest.ComponentName = ComponentName;

            EvraTo.DataServices.Shared.PagedResponse<List<GenericComponentSearchResponse>> result = null;
            // A null, empty or whitespace-only name skips the service call and returns an empty
            // result.
            if (!string.IsNullOrWhiteSpace(searchRequest.ComponentName))
            {
                // Paired with RemoveIsBusy in finally, so the busy state clears on success,
                // cancellation or error.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.PMSLibraryService.SearchGenericComponents(searchRequest, request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null, which also ends in the empty result below.
                if (result != null && result.Result != null)
                {

                    var data = result.Result.Select(x => new BaseScrollItem<GenericComponentSearchResponse>(x)).ToList();
                    return new ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);

                }
            }
            return ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }
        public override void Cleanup()
        {
            // Only the callback is cleared here; the component name is kept.
            if (OnSelectedItemChange != null)
                OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
