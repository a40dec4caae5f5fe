/*
 * Backs a dialog for choosing an airport. On construction it starts loading the country list for a
 * dropdown, optionally putting the preferred countries first, and creates an
 * AirportLookupPreviewViewModel that shows the matching airports. Both the Search command and a
 * change of country copy SearchText and SelectedCountry into that list and refresh it. The Select
 * command passes the list's selected airport to the SelectedAirport callback and then closes the
 * dialog. Cleanup detaches the list's selection handler and releases the list and the countries.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AirportLookupViewModel : BaseDialogViewModel
    {
        #region Properties
        /// <summary>
        /// Both commands are created on first access and then reused.
        /// </summary>
        RelayCommand _searchCommand, _selectCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        /// <summary>
        /// The dialog's opener assigns this callback. OnSelected invokes it without a null check
        /// whenever an airport is selected, so it must be set before Select can run.
        /// </summary>
        public Action<AirportLookupWrapper> SelectedAirport;
        string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                // Set returns true only when the value changes. Search is then re-evaluated
                // because CanSearch depends on the text.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        AirportLookupPreviewViewModel _airportList;
        public AirportLookupPreviewViewModel AirportList
        {
            get
            {
                return _airportList;
            }

            set
            {
                // The argument-free RaisePropertyChanged here is this class's private helper,
                // which refreshes the command states.
                if (Set(() => AirportList, ref _airportList, value))
                {
                    RaisePropertyChanged();
                }
            }
        }

        private List<CountryDetails> _countries;
        public List<CountryDetails>Countries
        {
            get
            {
                return _countries;
            }

            set
            {
                if (Set(() => Countries, ref _countries, value))
                {
                    RaisePropertyChanged();
                }
            }
        }

        private CountryDetails _selectedCountry;
        public CountryDetails SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }

            set
            {
                // A new country refreshes the airport list right away, without waiting for the
                // Search command.
                if (Set(() => SelectedCountry, ref _selectedCountry, value))
                {
                    OnSelectedCountryChanged();
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialise is async void, so the constructor carries on at its first await; the country
        /// list and any preselected country arrive later.
        /// </summary>
        public AirportLookupViewModel(INavigationContext navigationContext, AirportLookupWrapper selectedAirport, bool showPreferredCountriesOnTop, string countryId) : base(navigationContext, "Airport Lookup")
        {
            Initialise(selectedAirport, showPreferredCountriesOnTop, countryId);
            AirportList = new AirportLookupPreviewViewModel();
            AirportList.OnSelectedItemChange += OnSelectedItemChanged;
        }
        #endregion

        #region Commands

        private void Search()
        {
            AirportList.SearchText = SearchText;
            AirportList.SelectedCountry = SelectedCountry;
            AirportList.Refresh();
            RaisePropertyChanged();
        }

        /// <summary>
        /// Search is allowed once either a country is chosen or some non-blank text is entered.
        /// </summary>
        private bool CanSearch()
        {
            return SelectedCountry != null || !string.IsNullOrWhiteSpace(SearchText);
        }

       
        private bool CanSelect()
        {                                    
            return this.AirportList != null && this.AirportList.SelectedItem != null;
        }

        /// <summary>
        /// The dialog closes even when nothing is selected; in that case the callback is not
        /// invoked.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                AirportLookupWrapper selectedAirport = this.AirportList.SelectedItem;
                if (selectedAirport != null)
                {
                    SelectedAirport(selectedAirport);
                }
            }

            RaisePropertyChanged();
            Close();
        }

        /// <summary>
        /// Hides the base method of the same name and only re-evaluates both commands and the base
        /// command changes.
        /// </summary>
        private void RaisePropertyChanged()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void OnSelectedCountryChanged()
        {
            AirportList.SearchText = SearchText;            
            AirportList.SelectedCountry = SelectedCountry;
            AirportList.Refresh();
            RaisePropertyChanged();
        }

        /// <summary>
        /// Replaces the current cancellation token, fetches every country behind the busy
        /// indicator, and leaves Countries null if the fetch is cancelled.
        /// </summary>
        private async void Initialise(AirportLookupWrapper initialAirport, bool showPreferredCountriesOnTop, string selectedCountryId)
        {
            // Loading the full Countries list
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            Countries = null;
            List<CountryDetails> countries = null;
            AddIsBusy();
            try
            {
                countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
            }
            catch(OperationCanceledException)
            {
                // Request is canceled.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reorder countries to get countries as per sorting rules
            List<CountryDetails> listCountries = null;
            if (countries != null && countries.Any())
            {
                listCountries = countries.ToList();
                if (showPreferredCountriesOnTop)
                {
                    // The preferred IDs come from the PreferredCountries enum in its declared
                    // order, and IDs with no matching country are dropped. Those countries are
                    // removed from the rest, so none appears twice. For example, countries [A, B,
                    // C] with preferred [C] become [C, A, B].
                    var listOfPreferredCountryIds = EnumsHelper.GetValues<PreferredCountries>().Select(country => EnumsHelper.GetKeyValue<PreferredCountries>(country)).ToList();
                    List<CountryDetails> topCountriesList = listOfPreferredCountryIds.Select(countryId => countries.FirstOrDefault(country => Equals(country.CntId, countryId))).Where(country => country != null).ToList();
                    topCountriesList.ForEach(country => listCountries.Remove(country));
                    topCountriesList.AddRange(listCountries);
                    listCountries = topCountriesList;
                }                
            }
            Countries = listCountries;

            // Set the selected Country in the dropdown
            if (!string.IsNullOrWhiteSpace(selectedCountryId) && Countries != null)
            {
                // If no country has that ID, the selection stays null and no refresh is triggered.
                SelectedCountry = Countries.FirstOrDefault(x => x.CntId == selectedCountryId);
            }
        }        
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Clears the field rather than the property, so OnSelectedCountryChanged does not
            // refresh a list that is being torn down.
            _selectedCountry = null;
            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }
            if (AirportList != null)
            {
                AirportList.OnSelectedItemChange -= OnSelectedItemChanged;
                AirportList.Cleanup();
                AirportList = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
