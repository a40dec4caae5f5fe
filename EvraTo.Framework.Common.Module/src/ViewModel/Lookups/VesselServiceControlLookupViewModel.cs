/*
 * Quick-search lookup for the services of one vessel, which is fixed when the object is built.
 * GetItems sends the typed text as a service name, together with the vessel id, to the vessel
 * service API and wraps each returned part in a PartSearchResponseViewModel. Lookup opens the full
 * service lookup view for the same vessel, with SelectedItemChanged as the callback that sets
 * SelectedItem.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class VesselServiceControlLookupViewModel : BaseLookupViewModel<PartSearchResponseViewModel>
    {
        #region Properties
        private string _vesselId;
        /// <summary>
        /// Read-only; the id comes only from the constructor, so an instance always searches the
        /// same vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
        }

        #endregion
        #region Constructors
        public VesselServiceControlLookupViewModel(INavigationContext context,
            string vesselId,
            Action<PartSearchResponseViewModel> selectionAction) : base(context,selectionAction, false)
        {
            AllowLookup = true;
            _vesselId = vesselId;
        }

        #endregion
        #region Methods
        /// <summary>
        /// Null keeps the current selection; a value that is not a PartSearchResponseViewModel
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private void SelectedItemChanged(object selectedService)
        {
            if (selectedService != null)
            {
                SelectedItem = (PartSearchResponseViewModel)selectedService;
            }
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateVesselServiceLookupView(NavigationContext, VesselId, SelectedItemChanged);
            }
            // base.Lookup runs even when CanLookup did not allow the navigation.
            base.Lookup();
        }

        protected override async Task<ScrollResult<List<PartSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText,
            CancellationToken token)
        {
            // A vessel id and non-whitespace text are both required; if either is blank, an empty
            // result is returned and no request is made.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(searchText))
            {
                // The busy count goes up only when a call is made and comes down in finally, so
                // cancellation or an error still brings it back.
                AddIsBusy();
                PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.PartSearchResponse>> items = null;
                try
                {
                    // The paging request and the filter on vessel and service name travel together
                    // in one CorePagedRequest.
                    items = await VMService.DataService.VesselServiceCoreAPI.GetServicesByVesselPaged(
                        new CorePagedRequest<GetServicesByVesselPagedRequest>(request, new GetServicesByVesselPagedRequest()
                        {
                            VesselId = VesselId,
                            ServiceName = searchText
                        }), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves items null and ends in the empty result.
                if (items != null && items.Result != null)
                {
                    var services = items.Result.Select(x => new PartSearchResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<PartSearchResponseViewModel>>(
                        services, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }
            return ScrollResult<List<PartSearchResponseViewModel>>.EmptyResult();
        }
        #endregion
    }
}
