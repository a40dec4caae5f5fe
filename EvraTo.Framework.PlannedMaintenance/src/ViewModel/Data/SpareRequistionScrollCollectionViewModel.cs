/*
 * Loads a component's purchase history for one vessel page by page for a scrolling list, together
 * with the group summaries that list shows. The base scroll collection calls GetGroups and
 * GetItems with a paging request and a cancellation token. Both build the same history request
 * from the vessel id, component id and all-orders flag captured by the constructor and send it to
 * the vessel core API. Cleanup releases the PurchaseHistory detail before the base collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SpareRequistionScrollCollectionViewModel : BaseScrollCollection<ComponentPurchaseHistoryResponseViewModel>
    {
        /// <summary>
        /// These three values are set only by the four-argument constructor. The navigation-only
        /// constructor leaves the ids null, so every fetch there returns nothing.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private bool _retrieveAllOrders;
        private ComponentPurchaseHistoryResponseViewModel _purchaseHisrory;
        public ComponentPurchaseHistoryResponseViewModel PurchaseHistory
        {
            get { return _purchaseHisrory; }
            set { Set(() => PurchaseHistory, ref _purchaseHisrory, value); }
        }
        public SpareRequistionScrollCollectionViewModel(INavigationContext navigationContext, string vesselId, string componentId, bool retrieveAllOrders) : base(navigationContext, false)
        {
            _vesselId = vesselId;
            _componentId = componentId;
            _retrieveAllOrders = retrieveAllOrders;
        }
        public SpareRequistionScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            if (IsInDesignMode)
            {

            }
        }
        /// <summary>
        /// Returns null without calling the service when either id is blank. It also returns null
        /// when the request is cancelled.
        /// </summary>
        protected override async Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, CancellationToken token)
        {
            ComponentHistoryRequest requestParameters = new ComponentHistoryRequest()
            {
                ComponentId = _componentId,
                VesselId = _vesselId,
                RetrieveAllOrders = _retrieveAllOrders
            };

            try
            {
                List<GroupedItemSummary> groups = null;
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    GetPurchaseHistoryGroupInfoRequest request = new GetPurchaseHistoryGroupInfoRequest()
                    {
                        History = requestParameters,
                        Info = item
                    };
                    groups = await VMService.DataService.VesselServiceCoreAPI.GetPurchaseHistoryGroupInfo(request, token);
                }
                return groups;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Existing items are cleared first, so each loaded page replaces what was shown rather
        /// than adding to it.
        /// </summary>
        protected override async Task<ScrollResult<List<ComponentPurchaseHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (Items != null && Items.Any())
            {
                Items.Clear();
            }

            ComponentHistoryRequest requestParameters = new ComponentHistoryRequest()
            {
                ComponentId = _componentId,
                VesselId = _vesselId,
                RetrieveAllOrders = _retrieveAllOrders
            };
            // Stays null when either id is blank or the call is cancelled, and that case falls
            // through to the empty result below.
            PagedResponse<List<ComponentPurchaseHistoryResponse>> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    CorePagedRequest<ComponentHistoryRequest> corePagedRequest = new CorePagedRequest<ComponentHistoryRequest>(request, requestParameters);

                    result = await VMService.DataService.VesselServiceCoreAPI.GetPurchaseHistoryByPtrId(corePagedRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Result != null)
            {
                // Each record is wrapped in a view model. The first one becomes SelectedItem, so a
                // non-empty page preselects its first row and an empty page sets SelectedItem to
                // null.
                List<ComponentPurchaseHistoryResponseViewModel> data = result.Result.Select(x => new ComponentPurchaseHistoryResponseViewModel(x, NavigationContext)).ToList();
                SelectedItem = data.FirstOrDefault();
                // The server's paging figures are passed on unchanged along with the page of view
                // models.
                return new ScrollResult<List<ComponentPurchaseHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ComponentPurchaseHistoryResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The detail view model is cleaned up and cleared before base cleanup, so its own
        /// resources are released and bindings see the property become null.
        /// </summary>
        public override void Cleanup()
        {
            if (PurchaseHistory != null)
            {
                PurchaseHistory.Cleanup();
                PurchaseHistory = null;
            }
            base.Cleanup();
        }
    }
}
