/*
 * Loads overview action details for one request into an observable collection as soon as the
 * collection is built. The constructor stores the request and starts the load without awaiting it.
 * The load marks the collection busy, calls the daughter craft API with the current cancellation
 * token, wraps each response item in a view model, appends them, and then invokes
 * OnRefreshComplete.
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
    public class DaughterCraftHazoccOverviewActionDetailsCollectionViewModel : SpecialisedObservableCollection<DaughterCraftHazoccActionsDetailsResponseViewModel>
    {
        #region Private Fields


        #endregion

        #region Public Fields

        /// <summary>
        /// Invoked after every load attempt, including cancelled, empty or skipped ones, so
        /// listeners can stop waiting in each case.
        /// </summary>
        public Action OnRefreshComplete;

        #endregion

        #region Constructor


        private DaughterCraftHazoccActionsDetailsRequest _request;

        public DaughterCraftHazoccOverviewActionDetailsCollectionViewModel(INavigationContext navigationContext, DaughterCraftHazoccActionsDetailsRequest request) : base(navigationContext)
        {
            _request = request;
            // Not awaited: the constructor returns before any items arrive, and exceptions other
            // than cancellation end up on the discarded task.
            GetDaughterCraftHazoccOpenActionsDetails();
        }

        #endregion

        #region Private Methods

        private async Task GetDaughterCraftHazoccOpenActionsAsync()
        {
            List<DaughterCraftHazoccActionsDetailsResponse> response = null;

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                if (_request != null)
                {
                    response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftHazoccOverviewActionDetails(_request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response (no request, or a cancelled call) or an empty list adds nothing;
            // existing items are never cleared here, so a second load would append to them.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DaughterCraftHazoccActionsDetailsResponseViewModel(x, NavigationContext, false)));
            }

            OnRefreshComplete?.Invoke();
        }

        #endregion

        #region Handlers

        private async Task GetDaughterCraftHazoccOpenActionsDetails() => await GetDaughterCraftHazoccOpenActionsAsync();

        #endregion
    }
}
