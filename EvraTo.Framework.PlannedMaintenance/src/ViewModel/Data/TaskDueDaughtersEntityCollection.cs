/*
 * Supports daughter-craft work orders with two types. The first is a bindable filter entry with an
 * identifier, a display name, a count and a selection flag. The second is a collection that starts
 * loading work basket details as soon as it is constructed. It fetches with the request it was
 * given, wraps each result row in a view model, adds the rows, and then invokes OnRefreshComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Plain notifying record. Each setter raises change notification only when the value changes.
    /// </summary>
    public class DaughterCraftsWorkOrderFilterViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        private string _identifier;
        private string _displayName;
        private int _count;
        private bool _isSelected;

        public string Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                Set(() => Identifier, ref _identifier, value);
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                Set(() => DisplayName, ref _displayName, value);
            }
        }

        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                Set(() => Count, ref _count, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public DaughterCraftsWorkOrderFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }
    }

    public class DaughterCraftWorkBasketDetailsCollection : SpecialisedObservableCollection<DaughterCraftWorkBasketDetailsResponseViewModel>
    {
        /// <summary>
        /// Invoked after every load attempt, including empty or cancelled ones, because the call
        /// comes after the fetch block.
        /// </summary>
        public Action OnRefreshComplete;
        private DaughterCraftWorkBasketDetailsRequest _request;

        public DaughterCraftWorkBasketDetailsCollection(INavigationContext context, DaughterCraftWorkBasketDetailsRequest request)
            : base(context)
        {
            _request = request;
            // Started without being awaited. With a null request nothing is awaited, so the load
            // runs to the end inside the constructor, before a caller can assign
            // OnRefreshComplete.
            _ = GetDaughterCraftWorkBasketDetails();
        }

        private async Task GetDaughterCraftWorkBasket()
        {
            List<DaughterCraftWorkBasketDetailsResponse> response = null;
            // The current token is released before a new one is taken, so this load runs on its
            // own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A null request skips the service call and leaves response null, so no rows are
                // added.
                if (_request != null)
                {
                    response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftWorkBasketDetails(_request, token);
                }
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => new DaughterCraftWorkBasketDetailsResponseViewModel(x, NavigationContext, false)));
            }

            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        private async Task GetDaughterCraftWorkBasketDetails()
        {
            await GetDaughterCraftWorkBasket();
        }
    }
}
