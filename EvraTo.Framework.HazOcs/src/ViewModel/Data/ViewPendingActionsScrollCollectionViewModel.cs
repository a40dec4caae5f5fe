/*
 * Pages pending HazOcc actions into a scrolling collection for the search request given at
 * construction, with automatic paging on. GetItems sends that stored request to the service, marks
 * the collection busy during the call, and maps each returned item to a view model together with
 * the response's paging counters. A parameterless constructor gives a design-time instance with no
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class ViewPendingActionsScrollCollectionViewModel : BaseScrollCollection<HazOccPendingActionResponseViewModel>
    {
        #region Private Fields 

        /// <summary>
        /// Stays null in the design-time instance, which makes GetItems return an empty result.
        /// </summary>
        private HazOccPendingActionRequest _searchRequest;

        #endregion

        #region Constructor

        public ViewPendingActionsScrollCollectionViewModel(INavigationContext navigationContext, HazOccPendingActionRequest searchRequest) : base(navigationContext, false)
        {
            _searchRequest = searchRequest;
            AutoPage = true;
        }

        #endregion

        #region Design Context 

        /// <summary>
        /// Uses the design navigation context; the IsInDesignMode branch does nothing, and without
        /// a request no data loads.
        /// </summary>
        public ViewPendingActionsScrollCollectionViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// Busy is added before the call and removed in finally, so a cancelled or failing call
        /// still clears it.
        /// </summary>
        protected override async Task<ScrollResult<List<HazOccPendingActionResponseViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            if (_searchRequest != null)
            {
                DataServices.Shared.PagedResponse<List<HazOccPendingActionResponse>> response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetHazOccPendingActions(_searchRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Unlike a null response, a non-null but empty Result yields a ScrollResult with
                // no items and the server's paging values, not EmptyResult.
                if (response != null && response.Result != null)
                {
                    var data = response.Result
                        .Select(x => new HazOccPendingActionResponseViewModel(x, NavigationContext))
                        .ToList();

                    return new ScrollResult<List<HazOccPendingActionResponseViewModel>>(data, response.TotalPages, response.TotalRecords,
                        response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<HazOccPendingActionResponseViewModel>>.EmptyResult();
        }

        #endregion 
    }
}
