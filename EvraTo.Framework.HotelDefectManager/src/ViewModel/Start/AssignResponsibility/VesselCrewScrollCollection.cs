/*
 * Supplies pages of onboard crew for the dialog's crew picker, wrapping each result in a view
 * model. The dialog stores a search request with SetSearchRequest and then calls Refresh; each
 * page load combines that stored request with the paging request and calls the vessel crew search.
 * The runtime constructor turns on AutoPage, and the parameterless one builds the collection with
 * a design context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AssignResponsibility
{
    public class VesselCrewScrollCollection : BaseScrollCollection<OnboardCrewSearchResponseViewModel>
    {
        /// <summary>
        /// Null until SetSearchRequest is called; while null, GetItems makes no service call and
        /// returns an empty result.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchRequest;
        public VesselCrewScrollCollection(INavigationContext context) : base(context)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Uses a design-time navigation context so the collection can be built without runtime
        /// services.
        /// </summary>
        public VesselCrewScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                return;
            }
        }

        protected override async Task<ScrollResult<List<OnboardCrewSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;
            AddIsBusy();
            try
            {
                if (_crewSearchRequest != null)
                {
                    // The paging settings and the stored filter are sent together, so every page
                    // uses the same search criteria.
                    var CorePagedRequest = new CorePagedRequest<OnboardCrewSearchRequest>(request, _crewSearchRequest);
                    response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(CorePagedRequest, token);

                }
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

            // No request, a cancellation or a null Result all end in EmptyResult; otherwise the
            // service's paging totals and page number are passed through unchanged.
            if (response != null && response.Result != null)
            {
                var data = (response.Result.Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext))).ToList();
                return new ScrollResult<List<OnboardCrewSearchResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Only stores the request; no load starts until the caller refreshes the collection.
        /// </summary>
        public void SetSearchRequest(OnboardCrewSearchRequest request)
        {
            _crewSearchRequest = request;
        }
        public override void Cleanup()
        {
            // Clears the stored filter so later page loads make no service call.
            _crewSearchRequest = null;
            base.Cleanup();
        }
    }
}
