/*
 * Loads landed-inventory rows for one vessel page by page, using the search set by its owner, and
 * reports selection changes through a callback. GetItems wraps each page request with
 * SearchRequest, turns each response into a row view model and pre-selects rows whose SsnId is in
 * IdsToBeSelected. Row toggles and base selection changes both go out through
 * RaiseSelectedItemsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public partial class LandedInventoryScrollCollectionViewModel : BaseScrollCollection<LandedInventoryItemForODSResponseViewModel>
    {
        #region Public Events
        /// <summary>
        /// Called with a one-item list when a single row toggles, or with the whole current
        /// selection when the base reports a selection change, so subscribers cannot assume they
        /// receive the full selection.
        /// </summary>
        public Action<List<LandedInventoryItemForODSResponseViewModel>> RaiseSelectedItemsChanged;
        #endregion

        /// <summary>
        /// The search the pages are fetched for; the owner replaces it before each refresh.
        /// </summary>
        public LandedInventoryItemForODSRequest SearchRequest { get; set; }

        #region Ctor

        /// <summary>
        /// Vessel identifier stamped onto every row this collection creates.
        /// </summary>
        private string _vesId;
        public LandedInventoryScrollCollectionViewModel(INavigationContext context, string vesselId) : base(context, false)
        {
            AutoPage = true;
            _vesId = vesselId;
        }

        #endregion

        #region Overrides

        protected override async Task<ScrollResult<List<LandedInventoryItemForODSResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<LandedInventoryItemForODSResponse>> result = null;

            try
            {
                #region Entity Specific Search
                // The base paging values and the current SearchRequest travel together; a null
                // SearchRequest is passed through as is.
                CorePagedRequest<LandedInventoryItemForODSRequest> corePagedRequest =
                    new CorePagedRequest<LandedInventoryItemForODSRequest>(request, SearchRequest);
                // A cancelled fetch is swallowed below and leaves result null, so the method then
                // returns an empty result instead of throwing.
                result = await VMService.DataService.VesselEnvManService.GetMapLandedInventoryItemDetailForODS(corePagedRequest, token); 
                #endregion
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each row gets the vessel id, has its location condition hidden and reports its
                // own selection toggles to OnSeletionChanged.
                var data = result.Result.Select(x => new LandedInventoryItemForODSResponseViewModel(x, NavigationContext, false)
                {
                    VesselId = _vesId, IsLocationConditionVisible = false,
                    OnSelcetionChanged = OnSeletionChanged
                }).ToList();

                // Applied to every fetched page. For example, with IdsToBeSelected {"a","c"} and a
                // page holding a, b and c, rows a and c start selected. Setting the list later
                // affects only pages fetched afterwards.
                if (IdsToBeSelected != null && IdsToBeSelected.Any())
                {
                    //Pre-Select Ids
                    data.Where(x => IdsToBeSelected.Contains(x.SsnId)).ToList().ForEach(x => { x.IsSelected = true; });
                }

                // Paging totals come from the service response, not from the request.
                return new ScrollResult<List<LandedInventoryItemForODSResponseViewModel>>(data,
                    result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<LandedInventoryItemForODSResponseViewModel>>.EmptyResult();
        } 
        #endregion

        #region Private Methods
       
        /// <summary>
        /// Wraps the single changed row in a list, so the subscriber sees only that row.
        /// </summary>
        private void OnSeletionChanged(LandedInventoryItemForODSResponseViewModel item)
        {
            if (item != null && RaiseSelectedItemsChanged != null)
            {
                RaiseSelectedItemsChanged(new List<LandedInventoryItemForODSResponseViewModel>()
                {
                    item
                });
            }
        }
        #endregion

        protected override void OnSelectedItemsChanged(
            IEnumerable<LandedInventoryItemForODSResponseViewModel> selectedItems)
        {
            if (selectedItems != null && RaiseSelectedItemsChanged != null)
            {
                RaiseSelectedItemsChanged(selectedItems.ToList());
            }
        }

        /// <summary>
        /// Read only inside GetItems.
        /// </summary>
        public List<string> IdsToBeSelected { get; set; }

    }
}
