/*
 * Pages purchase-order search results into a scrolling collection for a lookup. A caller fills
 * SearchRequest. Each page the base scroll collection asks for goes through GetItems, which sends
 * the paging request and that search to the purchasing data service and wraps each returned order
 * in a row view model. Choosing a row fires the OnOrderSelected callback, and Cleanup clears both
 * the request and the callback.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Model;
using System.Dynamic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOOrderSearch
{
    public class EntityPOOrderLookupCollectionViewModel : BaseScrollCollection<EntPurchSearchOrderResViewModel>
    {
        #region	Public Handlers

        /// <summary>
        /// Parameterless callback raised on each selection change, before the base class handles
        /// it; when it is null, nobody is notified.
        /// </summary>
        public System.Action OnOrderSelected;
        #endregion

        #region Public Fields
        #endregion
        #region Private Fields

        private EntPurchSearchOrderReq _searchRequest;
        #endregion

        public EntityPOOrderLookupCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region	Public Properties

        /// <summary>
        /// GetItems reads this again for every page, so a change affects the next page fetched. An
        /// unset request or an empty CoyId yields empty pages.
        /// </summary>
        public EntPurchSearchOrderReq SearchRequest { get { return _searchRequest; } set { _searchRequest = value; } }
        #endregion

        #region	Constructor

        /// <summary>
        /// Design-time constructor: it uses the design navigation context and loads items at once
        /// only when running in a designer.
        /// </summary>
        public EntityPOOrderLookupCollectionViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }
        #endregion
        #region	Methods

        #region Overrides
        protected override async Task<ScrollResult<List<EntPurchSearchOrderResViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Without a company id no service call is made, and the empty result at the end is
            // returned.
            if (_searchRequest != null && !string.IsNullOrEmpty(_searchRequest.CoyId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<EntPurchSearchOrderRes>> poOrderList = null;
                AddIsBusy();
                try
                {
                    // Combines the page number and size from the scroll base with the search
                    // filters into one request.
                    var coreRequest = new CorePagedRequest<EntPurchSearchOrderReq>(request, _searchRequest);
                    // A cancelled call leaves poOrderList null, which falls through to the empty
                    // result.
                    poOrderList = await VMService.DataService.PurchasingDataserviceAPI.EntPurchGetSearchOrderPaged(coreRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (poOrderList != null && poOrderList.Result != null)
                {
                    var vms = poOrderList.Result.Select(x => new EntPurchSearchOrderResViewModel(x, NavigationContext)).ToList();
                    // The paging totals are copied from the service response rather than counted
                    // from the mapped rows.
                    return new ScrollResult<List<EntPurchSearchOrderResViewModel>>(vms, poOrderList.TotalPages, poOrderList.TotalRecords, poOrderList.PageSize, poOrderList.PageNumber);
                }
            }
            return ScrollResult<List<EntPurchSearchOrderResViewModel>>.EmptyResult();
        }
        #endregion
        protected override void OnSelectedItemChanged()
        {
            if (OnOrderSelected != null)
            {
                OnOrderSelected();
            }
            base.OnSelectedItemChanged();
        }

        #region Cleanup

        /// <summary>
        /// Drops the search request and the selection callback before base cleanup. After that,
        /// GetItems returns the empty result and selection changes call nothing.
        /// </summary>
        public override void Cleanup()
        {

            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
            OnOrderSelected = null;
            base.Cleanup();
        }
		
        #endregion
        #endregion
    }
}
