/*
 * Side list of active countries for the travel-cost screen, narrowed by a search box. GetItems
 * supplies the contents: it fetches the active countries, applies the filter's search text, sorts
 * by description and returns all matches as one result. The subscriptions are made in Initialise
 * rather than in the constructor. Initialise hooks the filter's ValueChanged to Refresh and
 * appends OnRefreshCompleted, which selects the first item after each load. Cleanup removes both
 * hooks and disposes the filter.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer
{
    public class TravelCostMaintainerStartItemsViewModel : SideListViewModel<LookupViewModel>
    {
        private TravelCostSideFilterViewModel _travelCostFilter;

        public TravelCostSideFilterViewModel TravelCostFilter
        {
            get { return _travelCostFilter; }
            set { Set(() => TravelCostFilter , ref _travelCostFilter, value); }
        }

        public TravelCostMaintainerStartItemsViewModel(INavigationContext context) : base(context, "Travel Cost Maintainer")
        {
            // The filter is created here so that it exists before Initialise subscribes to it.
            TravelCostFilter = new TravelCostSideFilterViewModel(context);
        }

        public TravelCostMaintainerStartItemsViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            // Sample countries are added only in the designer; at run time this constructor adds
            // nothing.
            if (IsInDesignMode)
            {
                GenerateDummyData();
            }
        }

        private void OnTravelCostFilterValueChanged(object sender, EventArgs<string> e)
        {
            this.Refresh();
        }

        private void GenerateDummyData()
        {
            this.AddRange(new List<LookupViewModel> {
                new LookupViewModel(NavigationContext) { Description = "India", Identifier = "IND"},
                new LookupViewModel(NavigationContext) { Description = "Russia", Identifier = "RSA"},
                new LookupViewModel(NavigationContext) { Description = "Bhutan", Identifier = "BHT"},
                new LookupViewModel(NavigationContext) { Description = "USA", Identifier = "USA"},
                new LookupViewModel(NavigationContext) { Description = "Dubai", Identifier = "DBU"},
                new LookupViewModel(NavigationContext) { Description = "India", Identifier = "IND"},
                new LookupViewModel(NavigationContext) { Description = "SLanka", Identifier = "SLN"},
                new LookupViewModel(NavigationContext) { Description = "India", Identifier = "IND"},
                new LookupViewModel(NavigationContext) { Description = "India", Identifier = "IND"},
                new LookupViewModel(NavigationContext) { Description = "India", Identifier = "IND"}
            });
        }
        
        private async Task<List<LookupViewModel>> GetFilteredDataAsync(CancellationToken token)
        {
                // The response stays null if the request is cancelled, which leads to the empty
                // list below.
                List<Lookup> response = null;
                this.AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSSharedAPI.GetCountriesByActiveStatus(true, token);
                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            // Null or empty service data gives an empty list rather than null.
            if (response != null && response.Any())
            {
                List<LookupViewModel> dataList = response.Select(x => new LookupViewModel(x, NavigationContext)).ToList();

                if (!string.IsNullOrWhiteSpace(TravelCostFilter.CountrySearchText))
                {
                    // This is a case-insensitive prefix match on either description or identifier.
                    // For example, search text "in" keeps a country described "India" with
                    // identifier "IND" and drops one described "Bhutan" with identifier "BHT". The
                    // matches are then sorted by description.
                    return dataList.Where(country => country.Description.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower()) || country.Identifier.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower())).OrderBy(country => country.Description).ToList();
                }
                // Blank or whitespace-only search text keeps every country, still sorted by
                // description.
                return dataList.OrderBy(country => country.Description).ToList();
            }

            return new List<LookupViewModel>();
        }

        /// <summary>
        /// Once a refresh finishes, this selects the first item, or null when the list is empty.
        /// </summary>
        private void OnRefreshCompleted()
        {
            //Set selected value only when listview is loaded and refreshed
            SelectedItem = this.FirstOrDefault();
        }

        public override void Initialise()
        {
            TravelCostFilter.ValueChanged += OnTravelCostFilterValueChanged;
            // Delegate.Combine appends this handler to any handlers already on OnRefreshComplete
            // instead of replacing them.
            OnRefreshComplete = (Action)Delegate.Combine(OnRefreshComplete, OnRefreshCompleted);
        }

        /// <summary>
        /// Gets the active countries matching the filter.
        /// </summary>
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            List<LookupViewModel> dataList = await GetFilteredDataAsync(token);
            if (dataList != null)
            {
                // The whole filtered list is returned as a single result, and the request's paging
                // values are not used.
                return new ScrollResult<List<LookupViewModel>>(dataList, 1, dataList.Count, 1, 1);
            }
            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Delegate.Remove takes off the handler appended in Initialise and leaves any other
            // handlers attached.
            OnRefreshComplete = (Action)Delegate.Remove(OnRefreshComplete, OnRefreshCompleted);

            if (TravelCostFilter != null)
            {
                // Unsubscribing before disposing the filter stops later value changes from
                // refreshing this list.
                TravelCostFilter.ValueChanged -= OnTravelCostFilterValueChanged;
                TravelCostFilter.Cleanup();
                TravelCostFilter = null;
            }

            base.Cleanup();
        }
    }
}
