/*
 * Backs a payroll vessel lookup field. Typed text is trimmed and sent as a vessel name filter to
 * the gross payroll service, and each returned vessel is wrapped in a scroll item. Lookup opens
 * the payroll vessel popup with the current text and passes SelectedItemChanged as the callback
 * that sets SelectedItem. The busy state is raised only around the service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PayrollAllVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselDetails>>
    {

        #region Ctor

        public PayrollAllVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselDetails>> selectionAction) : base(context, selectionAction)
        {
            AllowLookup = true;
            CanSelectSingleResultByDefault = false;
        }

        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var VesselFilter = new VesselSearchItem();
            // Every call reaches the service, because there is no blank-text check; surrounding
            // spaces are trimmed, so "  ind " is sent as "ind" and whitespace-only text is sent as
            // an empty name.
            VesselFilter.VesName = searchText.Trim();
            PagedResponse<List<VesselDetails>> vesselList = null;

            AddIsBusy();

            var searchRequest = new CorePagedRequest<VesselSearchItem>(request,VesselFilter);
            try
            {
                // On cancellation vesselList stays null, which leads to the empty result below.
                vesselList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetAllVesselsLookup(searchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The mapping runs after the finally, so the busy indicator is already lowered while
            // the rows are built.
            if (vesselList != null && vesselList.Result != null && vesselList.Result.Any())
            {
                var vms = vesselList.Result.Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>(vms, vesselList.TotalPages, vesselList.TotalRecords, vesselList.PageSize, vesselList.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();
        }
        #endregion

        /// <summary>
        /// Public method to Vessel lookup popup
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                this.VMService.ModuleNavigationService.Common.NavigateToPayrollVesselLookupView(NavigationContext, this.CurrentTextSearch, SelectedItemChanged);
            }
            // base.Lookup runs after the popup call whether or not CanLookup allowed the
            // navigation.
            base.Lookup();
        }

        /// <summary>
        /// Method to select vessel in lookup
        /// </summary>
        /// <param name="selectedVessel">Selected vessel</param>
        private void SelectedItemChanged(object selectedVessel)
        {
            // A null argument leaves SelectedItem unchanged.
            var selectedVesselItem = (BaseScrollItem<VesselDetails>)selectedVessel;
            if (selectedVesselItem != null)
            {
                SelectedItem = selectedVesselItem;
            }
        }

    }
}
