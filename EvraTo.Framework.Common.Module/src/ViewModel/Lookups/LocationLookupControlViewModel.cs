/*
 * Supplies a paged lookup of a vessel's inventory locations, with each returned entry wrapped as a
 * scroll item. GetItems overrides the base lookup's item source: it sends the stored vessel id and
 * the search text to the vessel core service and copies the returned page details into a
 * ScrollResult. The vessel id is read from its field when each query runs, so a new VesselId
 * affects only later searches. Cleanup drops the selection callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Grids.BaseRequest;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class LocationLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// Assigned by the owner of the control; Cleanup sets it to null so this view model no
        /// longer holds the owner's delegate.
        /// </summary>
        public Action OnSelectedItemChange;

        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            set { _vesselId = value; }
        }

        /// <summary>
        /// Without a non-empty vesselId here or later through VesselId, every GetItems call returns
        /// the empty result.
        /// </summary>
        public LocationLookupControlViewModel(INavigationContext context, string vesselId, Action<BaseScrollItem<Lookup>> selectionAction)
            : base(context, selectionAction, false)
        {
            this.AllowLookup = true;
            this._vesselId =vesselId;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText,
            CancellationToken cancellationToken)
        {
            // Both values are needed: with a vessel id but searchText "  ", the service is not
            // called and the method falls through to the empty result without touching the busy
            // counter.
            if (!String.IsNullOrEmpty(_vesselId) && !string.IsNullOrWhiteSpace(searchText))
            {
                // Paired with RemoveIsBusy in finally, so the busy state is released whether the
                // call succeeds, throws or is cancelled.
                AddIsBusy();
                PagedResponse<List<Lookup>> data = null;
                try
                {
                    var pagedRequest = new CorePagedRequest<GetVesselInventoryLocationsRequest>(request, new GetVesselInventoryLocationsRequest { VesselId = _vesselId, LocationName = searchText });
                    data = await VMService.DataService.VesselServiceCoreAPI.GetVesselInventoryLocations(pagedRequest, cancellationToken);
                }catch (OperationCanceledException)
                {

                }finally
                {
                    RemoveIsBusy();
                }

                // A cancelled request leaves data null, so cancellation yields the empty result
                // rather than a partial page.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords,
                        data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            base.Cleanup();
        }
    }
}
