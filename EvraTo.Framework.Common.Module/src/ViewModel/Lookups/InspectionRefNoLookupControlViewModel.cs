/*
 * Runs an inline inspection reference-number lookup over a filter object supplied by the caller.
 * GetItems writes the typed text into that filter and returns nothing for blank text. It queries
 * the vessel service only when the filter has an inspection type id, and it reports every returned
 * row as a single page. The Lookup command writes the current text into the same filter and
 * navigates to the full inspection reference lookup with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class InspectionRefNoLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>
    {
        /// <summary>
        /// Modified by both GetItems and Lookup, and the same object is handed to the navigation
        /// call.
        /// </summary>
        private InspectionChapterReferenceRequest _filter;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedRefNoChanged">the action to be performed when the reference number is to be selected</param>
        public InspectionRefNoLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<InspectionChapterReferenceResponseViewModel>> selectedRefNoChanged, InspectionChapterReferenceRequest filter, bool enableFirstResultDefaultSelection)
            : base(context, selectedRefNoChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            _filter = filter;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (_filter != null)
            {
                // Written before the blank check, so a blank search also replaces the stored
                // reference number.
                _filter.InspectionReferenceNumber = searchText;
            }

            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>.EmptyResult();
            }

            AddIsBusy();

            PagedResponse<List<InspectionChapterReferenceResponse>> result = null;

            try
            {
                // With no filter or no inspection type id, no call is made, and the result stays
                // null so an empty result is returned.
                if (_filter != null && !string.IsNullOrEmpty(_filter.InspectionTypeId))
                {
                    var corePagedRequest = new CorePagedRequest<InspectionChapterReferenceRequest>(request, _filter);
                    result = await VMService.DataService.VesselServiceCoreAPI.SearchInspectionChapterReference(corePagedRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                var data = result.Result
                                 .Select(x => new BaseScrollItem<InspectionChapterReferenceResponseViewModel>(new InspectionChapterReferenceResponseViewModel(x, NavigationContext)))
                                 .ToList();

                // Always reported as one page holding every row; for example, 7 rows give 1 total
                // page, 7 records, page size 7 and page number 1, whatever paging the request
                // asked for.
                return new ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>(data, 1, data.Count, data.Count, 1);

            }

            return ScrollResult<List<BaseScrollItem<InspectionChapterReferenceResponseViewModel>>>.EmptyResult();
        }

        /// <summary>
        /// Replaces the base lookup action, running only when CanLookup allows it.
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                if (_filter != null)
                {
                    _filter.InspectionReferenceNumber = this.CurrentTextSearch;
                }

                base.VMService.ModuleNavigationService.Common.NavigateInspectionRefNoLookup(NavigationContext, _filter);

            }
        }
    }
}
