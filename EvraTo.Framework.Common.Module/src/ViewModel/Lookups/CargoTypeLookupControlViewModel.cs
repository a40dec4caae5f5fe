/*
 * Provides a paged, search-driven lookup of cargo types for one vessel. The base lookup calls
 * GetItems with the typed text and a page request, which asks the vessel service for matching
 * cargo types and wraps each one as a scroll item. Selection messages sent with this instance's ID
 * as token are routed to SelectedItemChanged. Cleanup removes that registration before base
 * cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CargoTypeLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        private string _vesselId;

        public CargoTypeLookupControlViewModel(INavigationContext context, string vesselId, Action<BaseScrollItem<Lookup>> selectionAction) : base(context, selectionAction)
        {
            AllowLookup = true;
            _vesselId = vesselId;
            // Using ID as the token means only selection messages sent for this particular lookup
            // instance reach it.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<Lookup>>>(this, ID,
                            new Action<SelectionMessage<BaseScrollItem<Lookup>>>(SelectedItemChanged));
        }

        protected override async Task<ScrollResult<System.Collections.Generic.List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace search text skips the server call and falls through to the empty
            // result.
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<Lookup>> data = null;

                // The busy counter is raised before the call and lowered in finally, so it stays
                // balanced whether the request succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    CorePagedRequest<GetCargoTypesForVesselPagedRequest> pagedRequest = new CorePagedRequest<GetCargoTypesForVesselPagedRequest>(request, new GetCargoTypesForVesselPagedRequest()
                    {
                        SearchText = searchText,
                        VesId = _vesselId
                    });

                    //read all from server
                    data = await VMService.DataService.VesselServiceCoreAPI.GetCargoTypesForVesselPaged(pagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled request leaves data null, so it ends in the empty result rather than
                // an error.
                if (data != null && data.Result != null)
                {
                    var result = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    // The server's paging figures are passed through unchanged so the scroller
                    // knows how many pages remain.
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<System.Collections.Generic.List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        public override void Cleanup()
        {
            //unregister and cleanup
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<Lookup>>>(this, SelectedItemChanged);
            base.Cleanup();
        }

    }
}
