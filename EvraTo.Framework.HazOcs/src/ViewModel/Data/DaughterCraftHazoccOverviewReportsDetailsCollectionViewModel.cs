/*
 * Fills an observable collection with overview report details for one request, starting the fetch
 * from the constructor without awaiting it. The fetch sets the busy state, asks the daughter craft
 * API for the details using the current cancellation token, clears busy in finally, then appends
 * one view model per returned report and raises OnRefreshComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class DaughterCraftHazoccOverviewReportsDetailsCollectionViewModel : SpecialisedObservableCollection<DaughterCraftHazoccReportDetailsResponseViewModel>
    {
        #region Private Fields


        #endregion

        #region Public Fields

        /// <summary>
        /// Raised once per fetch whatever the outcome, whether cancelled, skipped for a null
        /// request or returning nothing, so a waiting view can always finish.
        /// </summary>
        public Action OnRefreshComplete;

        #endregion

        #region Constructor


        private DaughterCraftHazoccReportDetailsRequest _request;

        public DaughterCraftHazoccOverviewReportsDetailsCollectionViewModel(INavigationContext navigationContext, DaughterCraftHazoccReportDetailsRequest request) : base(navigationContext)
        {
            _request = request;
            // Fire-and-forget: items arrive after construction, and a non-cancellation exception
            // stays on the unobserved task.
            GetDaughterCraftHazoccOpenReportsDetails();
        }

        #endregion

        #region Private Methods

        private async Task GetDaughterCraftHazoccOpenReportsAsync()
        {
            List<DaughterCraftHazoccReportDetailsResponse> response = null;

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                if (_request != null)
                {
                    response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftHazoccOverviewReportsDetails(_request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing is added for a null or empty response, and earlier items are not removed
            // here, so repeated fetches accumulate.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DaughterCraftHazoccReportDetailsResponseViewModel(x, NavigationContext, false)));
            }

            OnRefreshComplete?.Invoke();
        }

        #endregion

        #region Handlers

        private async Task GetDaughterCraftHazoccOpenReportsDetails() => await GetDaughterCraftHazoccOpenReportsAsync();

        #endregion

    }
}
