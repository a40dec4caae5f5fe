/*
 * Backs an inline lookup control for vessel companies. Typed text runs a paged quick search
 * through the accounts service, and the matches are wrapped as view models in a scroll result.
 * Lookup opens the full vessel company lookup and takes the pick made there back as SelectedItem.
 * Paging and selection handling come from BaseLookupViewModel.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using ViewModelBase;
    using ViewModel;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.ViewModel;

    public class VesselCompanyLookupControlViewModel : BaseLookupViewModel<VesselCompanySearchResponseViewModel>
    {
        /// <summary>
        /// selectionAction may be omitted, in which case null is passed to the base.
        /// </summary>
        public VesselCompanyLookupControlViewModel(Services.INavigationContext navigationContext, Action<VesselCompanySearchResponseViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<VesselCompanySearchResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank text skips the service call and the busy indicator and returns an empty
            // result.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<VesselCompanySearchResponse>> data = null;
                VesselCompanySearchRequest searchRequest = new VesselCompanySearchRequest();

                // The same text fills both the company name and the company id, so one typed value
                // is offered as either. IsQuickSearch is set for this inline search.
                searchRequest.IsQuickSearch = true;
                searchRequest.VesselCompanyName = searchText;
                searchRequest.CompanyCoyId = searchText;

                AddIsBusy();
                try
                {
                    // The paging request from the base is wrapped together with the search
                    // criteria, so the service receives both.
                    data = await VMService.DataService.AccountsServiceCoreAPI.SearchVesselCompaniesPaged
                        (new CorePagedRequest<VesselCompanySearchRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The paging figures are copied from the reply rather than computed here. A
                // cancelled call leaves data null and falls through to the empty result.
                if (data != null && data.Result != null)
                {
                    return new ScrollResult<List<VesselCompanySearchResponseViewModel>>(data.Result.Select(x =>
                                    new VesselCompanySearchResponseViewModel(x, NavigationContext)).ToList(),
                                        data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<VesselCompanySearchResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // Navigation takes SelectedItemChanged as its callback; base.Lookup is not called
                // here.
                VMService.ModuleNavigationService.Common.NavigateVesselCompaniesLookup(NavigationContext, SelectedItemChanged);
            }
        }

        private void SelectedItemChanged(object selectedVessel)
        {
            // The as cast turns a null or foreign object into null, which is then ignored.
            var selected = selectedVessel as VesselCompanySearchResponseViewModel;

            if (selected != null)
            {
                SelectedItem = selected;
            }
        }
    }
}
