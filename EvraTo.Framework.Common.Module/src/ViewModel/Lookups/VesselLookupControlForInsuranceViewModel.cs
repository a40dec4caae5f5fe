/*
 * Quick-search vessel lookup for insurance. GetItems turns the typed text into a paged insurance
 * vessel query and wraps each result in a VesselDetailsResponseViewModel. Lookup opens the full
 * insurance vessel lookup view with the current text and a callback that writes the chosen vessel
 * back into SelectedItem.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;

using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class VesselLookupControlForInsuranceViewModel : BaseLookupViewModel<VesselDetailsResponseViewModel>
    {
        public VesselLookupControlForInsuranceViewModel(INavigationContext navigationContext, Action<VesselDetailsResponseViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<VesselDetailsResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            // Null or empty text returns an empty result without a service call; whitespace-only
            // text is still sent.
            if (!string.IsNullOrEmpty(searchText))
            {
                PagedResponse<List<VesselDetailsResponse>> response = null;
                try
                {
                    var searchDetails = new VesselDetailsRequest();
                    searchDetails.VesselName = searchText;
                    response = await VMService.DataService.MaintainerService.GetVesselsForInsurancePaged(request, searchDetails, token);
                }
                catch (OperationCanceledException)
                {

                }
                // A cancelled request leaves response null, so cancellation ends in the empty
                // result instead of throwing.
                if (response != null && response.Result != null)
                {
                    var vms = response.Result.Select(x => new VesselDetailsResponseViewModel(x, NavigationContext)).ToList();
                    // The paging numbers are copied unchanged from the service response.
                    return new ScrollResult<List<VesselDetailsResponseViewModel>>(vms, response.TotalPages,
                        response.TotalRecords, response.PageSize, response.PageNumber);
                }

            }
            return ScrollResult<List<VesselDetailsResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // SelectedItemChanged is the callback, so the vessel chosen in the view comes back
                // through that method.
                VMService.ModuleNavigationService.Common.NavigateToVesselLookupForInsuranceView(NavigationContext, CurrentTextSearch, SelectedItemChanged);
            }
            // base.Lookup runs whether or not CanLookup allowed the navigation.
            base.Lookup();
        }

        private void SelectedItemChanged(object SelectedVessel)
        {
            // Null is ignored and the current item stays; a non-null value of another type makes
            // the cast throw InvalidCastException.
            if (SelectedVessel != null)
            {
                SelectedItem = (VesselDetailsResponseViewModel)SelectedVessel;
            }
        }
    }
}
