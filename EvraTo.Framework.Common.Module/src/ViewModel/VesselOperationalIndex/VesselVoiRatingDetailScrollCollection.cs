/*
 * Loads one vessel's grade history page by page. The base scroll collection calls GetItems with a
 * paging request, which is turned into a vessel rating request for the marine API. Each returned
 * record is wrapped in a row view model. The vessel id, given at construction or through VesselId,
 * is read again on every page load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    /// <summary>
    /// Paged history of one vessel's grades. AutoPage is on, so further pages load as the user
    /// scrolls.
    /// </summary>
    public class VesselVoiRatingDetailScrollCollection : BaseScrollCollection<VesselVoiRatingDetailViewModel>
    {
        #region Variables

        private string _vesselId;

        #endregion

        #region Constructor

        public VesselVoiRatingDetailScrollCollection(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            AutoPage = true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called by the base collection for each page. A cancellation is swallowed and leaves
        /// result null, so control falls through to the empty result.
        /// </summary>
        protected async override Task<ScrollResult<List<VesselVoiRatingDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<VesselVoiRatingDetail>> result = null;
            try
            {
                // A null TotalRecords in the paging request is sent to the service as zero.
                var searchRequest = new VesselVoiRatingDetailRequest()
                {
                    VesselId = _vesselId,
                    PageNumber = request.PageNumber,
                    PageSize = request.PageSize,
                    TotalRecords = request.TotalRecords ?? 0
                };
                result = await VMService.DataService.SSMarineAPI.GetVesselVoiRatingDetails(searchRequest, token);
            }
            catch (OperationCanceledException)
            { }

            // A cancelled or failed request returns EmptyResult rather than null, which keeps the
            // paging in a valid state.
            if (result != null && result.Result != null)
            {
                // Each row carries the vessel id, which the service response does not supply.
                List<VesselVoiRatingDetailViewModel> data = result.Result.Select(x => new VesselVoiRatingDetailViewModel(x, NavigationContext) { VesselId = _vesselId}).ToList();
                // Paging figures come from the service response rather than the request, so the
                // collection follows what the server actually returned.
                return new ScrollResult<List<VesselVoiRatingDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<VesselVoiRatingDetailViewModel>>.EmptyResult();
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            // The setter loads nothing itself; only pages fetched after the change use the new id.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
