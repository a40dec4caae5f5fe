/*
 * Supplies job safety analysis job details page by page to a scrolling list, using the filter
 * request given at construction. GetItems wraps that filter with the page request and asks
 * VesselJSAService for one page. It turns each entry into a view model tagged with the request's
 * vessel and returns it with the paging totals. When the completed view is chosen, each page is
 * ordered newest completion first.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources.Resx;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CoreDataSharing = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JobSafetyAnalysisDetailsCollection : BaseScrollCollection<JsaJobDetailResponseViewModel>
    {
        JsaJobDetailRequest _request;
        private bool _isCompletedSelected;

        /// <summary>
        /// Both fields are assigned before Refresh, since GetItems reads them.
        /// </summary>
        public JobSafetyAnalysisDetailsCollection(INavigationContext context, JsaJobDetailRequest req, bool isCompletedSelected = false) : base(context, false)
        {
            AutoPage = true;
            _isCompletedSelected = isCompletedSelected;
            _request = req;
            Refresh();
        }

        /// <summary>
        /// A cancelled request leaves response null, so the method returns an empty result instead
        /// of throwing; other exceptions still propagate.
        /// </summary>
        protected override async Task<ScrollResult<List<JsaJobDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            CoreDataSharing.PagedResponse<List<JsaJobDetailResponse>> response = null;
            try
            {
                CorePagedRequest<JsaJobDetailRequest> pagedRequest = new CorePagedRequest<JsaJobDetailRequest>(request, _request);
                response = await VMService.DataService.VesselJSAService.GetJsaJobDetailPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (response != null && response.Result != null && response.Result.Any())
            {
                // Sorting happens within each fetched page only, so order across pages follows the
                // service's paging.
                var data = _isCompletedSelected ?
                    response.Result.OrderByDescending(y => y.CompletedDate).Select(x =>
                    new JsaJobDetailResponseViewModel(x, NavigationContext)).ToList() :
                    response.Result.Select(x => new JsaJobDetailResponseViewModel(x, NavigationContext)).ToList();
                // ToList copies the list but not the items, so each view model in data gets a new
                // Ship menu item carrying the request's VesselId.
                data.ToList().ForEach(x => x.SelectedVessel = new UserMenuItem()
                { Identifier = _request.VesselId, UserMenuItemType = UserMenuItemType.Ship });
                // On the last page, the first item already in Items is selected if any are loaded;
                // otherwise the first item of this page is selected.
                if (response.TotalPages == response.PageNumber && data != null)
                {
                    SelectedItem = (Items != null && Items.Any()) ? Items.FirstOrDefault() : data.FirstOrDefault();
                }
                return new ScrollResult<List<JsaJobDetailResponseViewModel>>(
                    data,
                    response.TotalPages,
                    response.TotalRecords,
                    response.PageSize,
                    response.PageNumber);
            }
            return ScrollResult<List<JsaJobDetailResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Releases the filter request before the base class cleanup runs.
            if (_request != null) { _request = null; }
            base.Cleanup();
        }

    }
}
