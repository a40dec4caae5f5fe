/*
 * Supplies paged purchase-order search results to a scrolling list: the base scroll collection
 * calls GetItems with a page request, which sends the current Input filter to the purchasing data
 * service and wraps each response row in a view model. A reversed date range returns an empty page
 * without calling the service. Selection changes are relayed through an optional callback, and
 * Cleanup clears the filter and callback before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntityOrderSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntityOrderSearchResponseViewModel>>
    {
        EntityOrderSearchRequest _input;

        public EntityOrderSearchRequest Input
        {
            get
            {
                return _input;
            }
            set
            {
                _input = value;
            }
        }
        /// <summary>
        /// Optional listener run with no arguments on each selection change; when null, nothing is
        /// notified.
        /// </summary>
        public System.Action OnSelectionRaiseCommandChanged;
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectionRaiseCommandChanged != null)
                OnSelectionRaiseCommandChanged();
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<EntityOrderSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AutoPage = true;
            // When both dates are set and the From date is later than the To date, no request is
            // sent and an empty page is returned.
            if (Input?.FromOrderDate != null && Input?.ToOrderDate != null && Input?.FromOrderDate > Input?.ToOrderDate)
            {
                return ScrollResult<List<BaseScrollItem<EntityOrderSearchResponseViewModel>>>.EmptyResult();
            }
            PagedResponse<List<EntityOrderSearchResponse>> data = null;
            // Released in the finally block, so the busy count drops even when the call throws or
            // is cancelled.
            AddIsBusy();
            try
            {
                var ssp = new CorePagedRequest<EntityOrderSearchRequest>(request, Input);
                // On cancellation the exception is swallowed and data stays null, which falls
                // through to the empty result below; other exceptions propagate after the finally
                // block.
                data = await VMService.DataService.PurchasingDataserviceAPI.SearchEntityPurchaseOrderPaged(ssp, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Result != null)
            {
                List<BaseScrollItem<EntityOrderSearchResponseViewModel>> vms = data.Result.Select(x => new BaseScrollItem<EntityOrderSearchResponseViewModel>(new EntityOrderSearchResponseViewModel(x, NavigationContext))).ToList();
                return new ScrollResult<List<BaseScrollItem<EntityOrderSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<EntityOrderSearchResponseViewModel>>>.EmptyResult();
        }
        public override void Cleanup()
        {
            AutoPage = false;
            // Clearing Input means a later GetItems sends a request with a null filter.
            _input = null;
            OnSelectionRaiseCommandChanged = null;
            base.Cleanup();
        }
    }
}
