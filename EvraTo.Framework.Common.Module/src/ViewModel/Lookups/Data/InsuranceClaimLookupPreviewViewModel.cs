/*
 * Pages linked insurance claims for one vessel into a scrolling list. On every page fetch, the
 * vessel id fixed at construction is copied into the search request. The request and the paging
 * data are then sent together, and each returned claim is wrapped in its own view model. A
 * selection change in the base collection is passed on through the OnSelectedItemChange callback.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class InsuranceClaimLookupPreviewViewModel : BaseScrollCollection<LinkedInsuranceClaimResponseViewModel>
    {
        public Action OnSelectedItemChange;

        private string _vesselId;

        private LinkedInsuranceClaimRequest _searchRequest;
        public LinkedInsuranceClaimRequest SearchRequest
        {
            get => _searchRequest; set => _searchRequest = value;
        }
        /// <summary>
        /// Starts with an empty request so that a fetch can run before a caller supplies filter
        /// values.
        /// </summary>
        public InsuranceClaimLookupPreviewViewModel(INavigationContext context, string vesselId) : base(context, false)
        {
            _vesselId = vesselId;
            _searchRequest = new LinkedInsuranceClaimRequest();
        }
        protected override async Task<ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<LinkedInsuranceClaimResponse>> result = null;

            if (SearchRequest != null)
            {
                // Set on every call, so the vessel stays fixed even if a caller replaces
                // SearchRequest with a new object.
                SearchRequest.VesselId = _vesselId;
                // Paired with RemoveIsBusy in the finally block. The busy marker is cleared
                // whether the service call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    var req = new CorePagedRequest<LinkedInsuranceClaimRequest>(request, SearchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInsuranceClaimsPaged(req, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }


                // A cancelled call leaves result null, and so does a null response. Both skip this
                // block and end in EmptyResult.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new LinkedInsuranceClaimResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);

                }
            }

            return ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }
        public override void Cleanup()
        {
            OnSelectedItemChange = null;
            // After Cleanup, a fetch finds no request and returns an empty result without calling
            // the service.
            _searchRequest = null;
            base.Cleanup();
        }

    }
}
