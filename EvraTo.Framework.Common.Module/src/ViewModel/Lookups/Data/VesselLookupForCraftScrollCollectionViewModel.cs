/*
 * Loads pages of craft vessel lookup results from the marine daughter-craft service as scroll
 * items. The request given to the constructor fixes the search for the life of the collection.
 * GetItems is the base scroll collection's loading hook. It sends that stored request and wraps
 * each returned row in a view model inside a BaseScrollItem. Selection changes go to the
 * OnSelectedItemChange delegate, and Cleanup drops both the request and the delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselLookupForCraftScrollCollectionViewModel : BaseScrollCollection<BaseScrollItem<VesselLookupForCraftResponseViewModel>>
    {
        #region Private & Protected

        public Action OnSelectedItemChange;

        VesselLookupForCraftRequest _lookupRequest;

        #endregion Private & Protected

        #region Public Properties
        public VesselLookupForCraftRequest LookupRequest => _lookupRequest;
        #endregion Public Properties

        /// <summary>
        /// The vessels matching the given lookup request.
        /// </summary>
        public VesselLookupForCraftScrollCollectionViewModel(VesselLookupForCraftRequest lookupRequest)
        {
            _lookupRequest = lookupRequest;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The busy count rises before the call and falls in finally, so a cancelled or failing
            // request still leaves the busy state balanced.
            AddIsBusy();
            PagedResponse<List<VesselLookupForCraftResponse>> result = null;
            try
            {
                // The service is called only when a request exists and has a vessel name or an
                // accounting company id. Example: a request with only a company id set still makes
                // the call. With neither set, result stays null and the empty result is returned.
                if ((_lookupRequest != null) && (!string.IsNullOrEmpty(_lookupRequest.VesselName) || !string.IsNullOrEmpty(_lookupRequest.AccountingCompanyId)))
                {
                    result = await VMService.DataService.
                    SSMarineDaughterCraftAPI.
                    GetVesselLookupForCraft(_lookupRequest, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call is swallowed above and leaves result null, so cancellation gives an
            // empty page rather than an exception.
            if (result != null && result.Result != null)
            {
                // Each response row becomes a view model tied to this collection's navigation
                // context, and the paging totals are copied over unchanged.
                var data = new PagedResponse<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>
                {
                    Result = new List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>(result.Result.Select
                    (x => new BaseScrollItem<VesselLookupForCraftResponseViewModel>(new VesselLookupForCraftResponseViewModel(x, NavigationContext))))
                    ,
                    TotalPages = result.TotalPages,
                    TotalRecords = result.TotalRecords,
                    PageSize = result.PageSize,
                    PageNumber = result.PageNumber,
                };
                // PageNumber is copied from the page the service returned.
                return new ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>
                (data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselLookupForCraftResponseViewModel>>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// After this runs the request is null, so any later GetItems skips the service call and
        /// returns the empty result.
        /// </summary>
        public override void Cleanup()
        {
            _lookupRequest = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
