/*
 * Supplies pages of airport search results to a scrolling lookup list, filtered by free search
 * text, a country and a state name. When the base collection needs a page it calls GetItems with
 * the page request and a cancellation token. The override turns the three filters into a
 * SearchAirportsInput, asks the crewing data service for that page and wraps each returned row.
 * When all three filters are blank it returns an empty result without calling the service.
 * Selection changes reported by the base are passed on through the OnSelectedItemChange callback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Crew;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AirportLookupPreviewViewModel : BaseScrollCollection<AirportLookupWrapper>
    {
        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
            }
        }
        private CountryDetails _selectedCountry;

        public CountryDetails SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
            }
        }
        /// <summary>
        /// Assigned by whoever hosts the lookup; OnSelectedItemChanged invokes it only when it is
        /// not null.
        /// </summary>
        public Action OnSelectedItemChange;

        private string _state;
        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// An empty list whose filters are set before the first search.
        /// </summary>
        public AirportLookupPreviewViewModel() : base(false)
        {
        }

        /// <summary>
        /// Only stores the filters; GetItems reads them again on every page request, so later
        /// changes to these properties apply to the next page fetched.
        /// </summary>
        public AirportLookupPreviewViewModel(string searchText, CountryDetails selectedCountry, string state) : base(false)
        {
            SearchText = searchText;
            SelectedCountry = selectedCountry;
            State = state;
        }

        protected override async Task<ScrollResult<List<AirportLookupWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Any one filter is enough to search: for example SearchText "  " and State null with
            // a country selected still queries. With all three blank, no service call is made.
            if (!string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(State) || SelectedCountry != null)
            {
                SearchAirportsInput searchAirportsInput = new SearchAirportsInput();
                // A selected country with a blank CntId still allows the search above, but the
                // country does not narrow it.
                if (SelectedCountry != null && !string.IsNullOrWhiteSpace(SelectedCountry.CntId))
                {
                    searchAirportsInput.CountryId = SelectedCountry.CntId;
                }

                // Search text and state are passed as they stand, including null or whitespace,
                // when another filter triggered the search.
                searchAirportsInput.AirportSearchText = SearchText;
                searchAirportsInput.StateName = State;

                PagedResponse<List<SearchAirportResponse>> data = await VMService.DataService.CrewingDataserviceAPI.SearchAirportsPaged(new CorePagedRequest<SearchAirportsInput>(request, searchAirportsInput), token);

                // A null Result falls through to the empty result, so the page counts from the
                // response are dropped too.
                if (data.Result != null)
                {
                    List<AirportLookupWrapper> vms = data.Result.Select(x => new AirportLookupWrapper(x)).ToList();
                    return new ScrollResult<List<AirportLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<AirportLookupWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

    }
}
