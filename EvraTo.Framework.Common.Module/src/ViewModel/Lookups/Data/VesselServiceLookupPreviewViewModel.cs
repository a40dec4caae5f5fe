/*
 * Loads pages of service search results for one vessel from the vessel service core API as
 * PartSearchResponseViewModel items. Callers set VesselId and SearchText and then trigger a
 * reload. GetItems wraps the base paged request together with those two values in a core paged
 * request. Selection changes go to OnSelectedItemChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselSharedService;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselServiceLookupPreviewViewModel : BaseScrollCollection<PartSearchResponseViewModel>
    {
        #region Private & Protected

        public Action OnSelectedItemChange;
        private string _vesselId;
        private string _searchText;

        #endregion  Private & Protected

        #region Public Properties

        /// <summary>
        /// Plain properties with no change notification, so setting them does not reload the list
        /// by itself.
        /// </summary>
        public string VesselId { get { return _vesselId; } set { _vesselId = value; } }
        public string SearchText { get { return _searchText; } set { _searchText = value; } }

        #endregion Public Properties
        /// <summary>
        /// Only in design mode does the constructor call Refresh; at run time nothing loads until a
        /// caller triggers a refresh.
        /// </summary>
        public VesselServiceLookupPreviewViewModel(INavigationContext context) : base(context, false)
        {
            if (IsInDesignMode)
            {
                this.Refresh();
            }
        }
        protected override async Task<ScrollResult<List<PartSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The vessel id and the search text must both be non-blank, and whitespace-only text
            // counts as blank. Typing only spaces therefore gives the empty result without a
            // service call.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_searchText))
            {
                PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.PartSearchResponse>> items = null;
                try
                {
                    items = await VMService.DataService.VesselServiceCoreAPI.GetServicesByVesselPaged(new CorePagedRequest<GetServicesByVesselPagedRequest>(request,
                    new GetServicesByVesselPagedRequest()
                    {
                        VesselId = _vesselId,
                        ServiceName = _searchText,
                    }), token);
                }

                catch (OperationCanceledException)
                {

                }

                // An empty result list is handled like no response: it returns EmptyResult rather
                // than a zero-item page carrying the service's totals. A cancelled call also ends
                // here, with items null.
                if (items != null && items.Result != null && items.Result.Any())
                {
                    List<PartSearchResponseViewModel> vms = items.Result.Select(x => new PartSearchResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<PartSearchResponseViewModel>>(vms, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }

            return ScrollResult<List<PartSearchResponseViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }
    }
}
