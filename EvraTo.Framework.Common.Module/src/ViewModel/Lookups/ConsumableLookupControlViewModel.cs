/*
 * Feeds a consumable picker for one vessel. GetItems pages through the purchasing service's
 * consumables catalogue for the current VesselId, filters by component name, and wraps each Lookup
 * for the scrolling list. When there is no vessel id, no request is made.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ConsumableLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// Read on each GetItems call, so setting VesselId changes what the next fetch returns.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Looks consumables up for the vessel; selectionAction gets the consumable the user
        /// selects.
        /// </summary>
        public ConsumableLookupControlViewModel(INavigationContext navigationContext, string vesselId, Action<BaseScrollItem<Lookup>> selectionAction)
            : base(navigationContext, selectionAction)
        {
            _vesselId = vesselId;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // A null, empty or whitespace-only id gives the empty result with no service call.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                PagedResponse<List<Lookup>> data = null;
                try
                {
                    // Passes the incoming PagedRequest through, so the page to fetch comes from
                    // the caller. Null search text is sent as an empty component name.
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetConsumablesCatalogue(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<EvraTo.Framework.Common.Model.Purchasing.GetConsumablesCatalogueRequest>(request, new EvraTo.Framework.Common.Model.Purchasing.GetConsumablesCatalogueRequest
                    {
                        VesselId = _vesselId,
                        ComponentName = searchText ?? string.Empty
                    }), token);
                }
                catch (OperationCanceledException)
                {
                }

                // A cancelled call leaves data null and falls through to the empty result.
                // Otherwise the service's paging figures are copied unchanged.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        /// <summary>
        /// Notifies on every set, even for an equal value.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
