/*
 * Looks up inspection chapter references matching a filter and shows them as a selectable scroll
 * list. The base collection calls GetItems with a paged request, which wraps the current filter in
 * a core paged request, queries the vessel service and wraps each returned row as a scroll item. A
 * selection change raises the optional OnSelectedItemChange callback. Cleanup drops the filter and
 * the callback.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class InspectionRefNoLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>
    {
        public InspectionRefNoLookupPreviewViewModel(Services.INavigationContext navigationContext, InspectionChapterReferenceRequest filter)
            : base(navigationContext)
        {
            _filter = filter;
        }

        public Action OnSelectedItemChange;

        /// <summary>
        /// Read at the start of each GetItems, so assigning Filter changes only later loads; a null
        /// filter gives an empty result.
        /// </summary>
        private InspectionChapterReferenceRequest _filter;
        public InspectionChapterReferenceRequest Filter { get { return _filter; } set { _filter = value; } }

        protected override async Task<ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Busy is added before the try and removed in finally, so the indicator clears even
            // when the call throws or is cancelled.
            AddIsBusy();
            PagedResponse<List<InspectionChapterReferenceResponse>> result = null;
            try
            {
                // A query runs only when the filter has an InspectionTypeId; otherwise the result
                // is empty.
                if (_filter != null && !string.IsNullOrEmpty(_filter.InspectionTypeId))
                {
                    var corePagedRequest = new CorePagedRequest<InspectionChapterReferenceRequest>(request, _filter);
                    // A cancelled call is swallowed and leaves result null, so the page ends as an
                    // empty result rather than an error.
                    result = await VMService.DataService.VesselServiceCoreAPI.SearchInspectionChapterReference(corePagedRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Treated as one page holding every returned row; for example, 12 rows give 1 page, 12
            // records, page size 12, page 1.
            if (result != null && result.Result != null)
            {
                // A non-null but empty Result still returns a result here instead of EmptyResult:
                // 0 rows give 1 page, 0 records, page size 0.
                var data = result.Result
                    .Select(x => new BaseScrollItem<InspectionChapterReferenceResponseViewModel>(new InspectionChapterReferenceResponseViewModel(x, NavigationContext)))
                    .ToList();

                // The service's own paging values are not used; the counts come from the rows
                // actually returned.
                return new ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>(data, 1, data.Count, data.Count, 1);
            }

            return ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Clears the filter and the callback before base cleanup so no references to the owner
        /// remain.
        /// </summary>
        public override void Cleanup()
        {
            _filter = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
