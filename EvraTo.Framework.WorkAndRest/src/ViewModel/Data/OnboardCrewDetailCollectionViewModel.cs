/*
 * Loads onboard crew members page by page for a scrolling collection. When the base asks for a
 * page, GetItems joins the paging request with RequestParameter, fetches that page from the vessel
 * service API, and wraps each record in a member view model along with the paging totals.
 * RequestParameter is sent with every page, so the value held at fetch time decides the results,
 * and Cleanup drops it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    /// <summary>
    /// OnboardCrewDetailCollectionVM
    /// </summary>
    public class OnboardCrewDetailCollectionViewModel : BaseScrollCollection<OnboardCrewMemberDetailViewModel>
    {
        CrewWorkHistoryResquest _requestParameter;
        public CrewWorkHistoryResquest RequestParameter
        {
            get { return _requestParameter; }
            set { Set(() => RequestParameter, ref _requestParameter, value); }
        }
        public OnboardCrewDetailCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }
        protected override async Task<ScrollResult<List<OnboardCrewMemberDetailViewModel>>> GetItems(
            EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.WorkAndRest.OnboardCrewMemberDetail>> result = null;
            // Outside the vessel office user view, the page size is forced to 200 whatever the
            // request asked for; a null request is passed on unchanged.
            if (!IsVesselOfficeUserView && request != null) { request.PageSize = 200; }
            // Busy state is released in finally, so a cancellation or a service error still clears
            // it; a cancellation is swallowed and leaves result null, while other exceptions
            // propagate.
            AddIsBusy();
            try
            {
                var corePagedRequest = new CorePagedRequest<CrewWorkHistoryResquest>(request, RequestParameter);
                result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewMemberList(corePagedRequest, token);
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null response, a null list and an empty list all end in the empty result.
            if (result != null && result.Result != null && result.Result.Any())
            {
                IList<OnboardCrewMemberDetailViewModel> data =
                    result.Result
                    .Select(x => new OnboardCrewMemberDetailViewModel(x, NavigationContext))
                    .ToList();

                // The cast holds because ToList builds a List even though data is typed as IList.
                return new ScrollResult<List<OnboardCrewMemberDetailViewModel>>(
                    (List<OnboardCrewMemberDetailViewModel>)data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<OnboardCrewMemberDetailViewModel>>.EmptyResult();
        }
        public override void Cleanup()
        {
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }
            base.Cleanup();
        }
    }
}
