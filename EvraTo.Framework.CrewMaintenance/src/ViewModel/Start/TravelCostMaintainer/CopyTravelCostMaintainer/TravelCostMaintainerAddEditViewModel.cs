/*
 * Backs an add-or-edit form for a single travel cost header. RefreshAsync first loads the country
 * and currency lookups in parallel. It then reads the parameter dictionary: with a "TrcId" it
 * loads existing details and seeds the two airport lookups, and without one it builds empty
 * details pre-filled with the passed country ids and a default currency. Country changes on the
 * details narrow the airport lookups. Airport selections write codes and countries back into the
 * details, except while _isInitialLoad is set. Save validates, persists, notifies the caller, and
 * closes.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    public class TravelCostMaintainerAddEditViewModel : BaseNavigationViewModel
    {

        #region Private Attributes

        /// <summary>
        /// Taken from the "SaveAction" parameter. After a successful save, Save invokes it with
        /// either the new destination country id or null.
        /// </summary>
        private Action<string> _onSave = null;

        /// <summary>
        /// Set only on the add path. Save compares it with the saved CntIdFrom to decide which
        /// notification to send. In edit mode it stays null.
        /// </summary>
        private string _departureCountryId;

        /// <summary>
        /// Set only on the add path. Save compares it with the saved CntIdTo when the departure
        /// check does not apply.
        /// </summary>
        private string _destinationCountryId;

        /// <summary>
        /// True while the edit path seeds the airport lookups from loaded data. While it is set,
        /// OnDestinationAirportChanged and OnSourceAirportChanged do not write back into
        /// TravelCostDetails.
        /// </summary>
        private bool _isInitialLoad = false;

        private TravelCostHeaderResponseViewModel _travelCostDetails;

        /// <summary>
        /// Set to true only on the add path; edit mode leaves it false.
        /// </summary>
        private bool _isAdd;

        private List<Lookup> _countryList;

        private List<Lookup> _currencyList;

        private AirportLookupControlViewModel _destinationAirportLookup;

        private AirportLookupControlViewModel _sourceAirportLookup;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the travel cost details.
        /// </summary>
        /// <value>
        /// The travel cost details.
        /// </value>
        public TravelCostHeaderResponseViewModel TravelCostDetails
        {
            get
            {
                return _travelCostDetails;
            }
            set
            {
                Set(() => TravelCostDetails, ref _travelCostDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is add; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdd
        {
            get
            {
                return _isAdd;
            }
            set
            {
                Set(() => IsAdd, ref _isAdd, value);
            }
        }

        /// <summary>
        /// Gets or sets the country list.
        /// </summary>
        /// <value>
        /// The country list.
        /// </value>
        public List<Lookup> CountryList
        {
            get
            {
                return _countryList;
            }
            set
            {
                Set(() => CountryList, ref _countryList, value);
            }
        }

        /// <summary>
        /// Gets or sets the currency list.
        /// </summary>
        /// <value>
        /// The currency list.
        /// </value>
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// Gets or sets the destination airport lookup.
        /// </summary>
        /// <value>
        /// The destination airport lookup.
        /// </value>
        public AirportLookupControlViewModel DestinationAirportLookup
        {
            get
            {
                return _destinationAirportLookup;
            }
            set
            {
                Set(() => DestinationAirportLookup, ref _destinationAirportLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the source airport lookup.
        /// </summary>
        /// <value>
        /// The source airport lookup.
        /// </value>
        public AirportLookupControlViewModel SourceAirportLookup
        {
            get
            {
                return _sourceAirportLookup;
            }
            set
            {
                Set(() => SourceAirportLookup, ref _sourceAirportLookup, value);
            }
        }

        /// <summary>
        /// The command is created once, on first access. It is enabled through CanSave, and
        /// RaiseCommandChanges re-evaluates it whenever TravelCostDetails raises PropertyChanged.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Private Methods

        private RelayCommand _saveCommand;

        #endregion
        #region Constructor

        /// <summary>
        /// These titles suit the add path; the edit path overwrites Title in RefreshAsync.
        /// </summary>
        public TravelCostMaintainerAddEditViewModel()
            : base("Add Travel Cost", "Add Travel Cost", null)
        {
        }

        #endregion

        #region Overriden Methods

        protected override void Initialise()
        {
            // Each airport lookup is given its change callback, so a user's airport selection
            // flows back into TravelCostDetails through OnDestinationAirportChanged or
            // OnSourceAirportChanged.
            DestinationAirportLookup = new AirportLookupControlViewModel(NavigationContext, new AirportLookupWrapper(), OnDestinationAirportChanged);
            SourceAirportLookup = new AirportLookupControlViewModel(NavigationContext, new AirportLookupWrapper(), OnSourceAirportChanged);

            base.Initialise();
        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            // The previous token is released before a fresh one is created, and both lookup loads
            // share that fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Both loads run concurrently, and each already swallows its own cancellation. The
                // catch here is a second guard, so cancellation never stops the parameter handling
                // below.
                await Task.WhenAll(GetCountryList(token), GetCurrencyList(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is dropped in all cases before the slower details call adds its
                // own.
                RemoveIsBusy();
            }

            // A null parameter, or one that is not a Dictionary<string, object>, leaves
            // TravelCostDetails unset, so CanSave stays false and the form cannot be saved.
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // A missing key, a null value or a non-string value all give null, which
                    // selects the add path below.
                    string identifier = parameters.ContainsKey("TrcId") && parameters["TrcId"] != null ? parameters["TrcId"] as string : null;

                    // A value that is not an Action<string> gives null, so Save then skips the
                    // callback.
                    _onSave = (parameters.ContainsKey("SaveAction") && parameters["SaveAction"] != null) ? parameters["SaveAction"] as Action<string> : null;


                    if (!string.IsNullOrWhiteSpace(identifier))
                    {
                        _isInitialLoad = true;

                        Title = "Edit Travel Cost";

                        // Returns null if the call was cancelled or returned no rows; in that
                        // case the details are left unset, and _isInitialLoad stays set so the
                        // airport-changed callbacks do not write into the missing details.
                        TravelCostHeaderResponse travelCosts = await GetCrewTravelCostDetails(identifier);
                        // Refresh is still called before returning, so the page finishes its
                        // refresh even when nothing was loaded.
                        if (travelCosts == null)
                        {
                            Refresh(parameter);
                            return;
                        }

                        // The loaded response is wrapped together with the country-change
                        // callbacks. The handler is attached afterwards so that later edits
                        // re-evaluate SaveCommand.
                        TravelCostDetails = new TravelCostHeaderResponseViewModel(travelCosts, NavigationContext, OnDestinationCountryChanged, OnSourceCountryChanged);

                        TravelCostDetails.PropertyChanged += TravelCostDetails_PropertyChanged;

                        // The lookups are seeded from the response's airport code, name and
                        // country ids. Because _isInitialLoad is true, the airport-changed
                        // callbacks do not copy these values back into the details.
                        DestinationAirportLookup.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportCode = travelCosts.AicIdTo, AirportName = travelCosts.AirportTo });
                        DestinationAirportLookup.CountryId = travelCosts.CntIdTo;
                        SourceAirportLookup.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportCode = travelCosts.AicIdFrom, AirportName = travelCosts.AirportFrom });
                        SourceAirportLookup.CountryId = travelCosts.CntIdFrom;
                        // Cleared only after seeding, so selections the user makes afterwards
                        // update the details.
                        _isInitialLoad = false;
                    }
                    else
                    {
                        // Missing keys give null. These ids are kept so Save can tell whether the
                        // user changed the country that was passed in.
                        _departureCountryId = parameters.ContainsKey("DepartureCountryId") ? parameters["DepartureCountryId"] as string : null;

                        _destinationCountryId = parameters.ContainsKey("DestinationCountryId") ? parameters["DestinationCountryId"] as string : null;

                        IsAdd = true;

                        // The country ids are assigned before the PropertyChanged handler is
                        // attached, so those two assignments do not reach RaiseCommandChanges
                        // through it.
                        TravelCostDetails = new TravelCostHeaderResponseViewModel(NavigationContext, OnDestinationCountryChanged, OnSourceCountryChanged);
                        TravelCostDetails.CntIdFrom = _departureCountryId;
                        TravelCostDetails.CntIdTo = _destinationCountryId;

                        TravelCostDetails.PropertyChanged += TravelCostDetails_PropertyChanged;

                        // The currency is set after the handler is attached, so this default goes
                        // through the handler.
                        TravelCostDetails.CurrencyId = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                    }
                }
            }

            // Reached on both paths and when parameter is null; the early edit return above is the
            // only case that skips it.
            Refresh(parameter);
        }

        private void TravelCostDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when [destination country changed].
        /// </summary>
        /// <param name="cntId">The CNT identifier.</param>
        private void OnDestinationCountryChanged(string cntId)
        {
            // A non-blank id that differs from the lookup's current country clears any selected
            // airport before the filter changes. Example: the lookup is on country "A" with an
            // airport selected; a change to "B" clears the selection and sets the filter to "B",
            // while a change back to "A" keeps the selection. A blank id only removes the filter.
            if (!string.IsNullOrWhiteSpace(cntId))
            {
                if (null != DestinationAirportLookup.SelectedItem && DestinationAirportLookup.CountryId != cntId)
                {
                    DestinationAirportLookup.SelectedItem = null;
                }
                DestinationAirportLookup.CountryId = cntId;
            }
            else
            {
                DestinationAirportLookup.CountryId = null;
            }
        }

        /// <summary>
        /// Called when [source country changed].
        /// </summary>
        /// <param name="cntId">The CNT identifier.</param>
        private void OnSourceCountryChanged(string cntId)
        {
            // Applies the same rule as OnDestinationCountryChanged to the departure-side lookup.
            if (SourceAirportLookup != null && !string.IsNullOrWhiteSpace(cntId))
            {
                if (null != SourceAirportLookup.SelectedItem && SourceAirportLookup.CountryId != cntId)
                {
                    SourceAirportLookup.SelectedItem = null;
                }
                SourceAirportLookup.CountryId = cntId;
            }
            else
            {
                SourceAirportLookup.CountryId = null;
            }
        }

        /// <summary>
        /// Gets the country list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCountryList(CancellationToken token)
        {
            try
            {
                // Empty filter strings and false are passed unchanged. On cancellation CountryList
                // keeps its previous value.
                CountryList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Gets the currency list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCurrencyList(CancellationToken token)
        {
            try
            {
                var currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                // A null result leaves CurrencyList unchanged.
                if (currencyList != null)
                {
                    var bankPreferedCrewList = GetBankAllotmentPreferredCurrencyList();
                    // Drops from the service list every currency whose identifier is already
                    // preferred, so each currency appears only once and preferred ones are not
                    // repeated.
                    currencyList.RemoveAll(x => bankPreferedCrewList.Any(y => y.Identifier == x.Identifier));

                    // Preferred entries come first, followed by the remaining service currencies
                    // formatted as "identifier - description". Example: preferred [P] and service
                    // [P, Q] give [P, Q], with P in first place.
                    CurrencyList = bankPreferedCrewList;
                    CurrencyList.AddRange(currencyList.Select(l => new Lookup() { Identifier = l.Identifier, Description = (l.Identifier + " - " + l.Description) }).ToList());
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Gets the bank allotment preferred currency list.
        /// </summary>
        /// <returns></returns>
        private List<Lookup> GetBankAllotmentPreferredCurrencyList()
        {
            // Builds one Lookup per value of BankAllotmentPreferredCurrencyList. The identifier is
            // the enum's key value and the description is "key - description", in the order
            // EnumsHelper.GetValues returns them.
            return EnumsHelper.GetValues<BankAllotmentPreferredCurrencyList>().Select(currency =>
                                    new Lookup()
                                    {
                                        Identifier = EnumsHelper.GetKeyValue(currency),
                                        Description = EnumsHelper.GetKeyValue(currency) + " - " + EnumsHelper.GetDescription(currency),
                                    }).ToList();
        }

        /// <summary>
        /// Gets the crew travelcost details.
        /// </summary>
        /// <param name="trcId">The travel cost identifier.</param>
        /// <returns></returns>
        private async Task<TravelCostHeaderResponse> GetCrewTravelCostDetails(string trcId)
        {
            AddIsBusy();

            // Stays null when the call is cancelled.
            List<TravelCostHeaderResponse> travelCostDetails = null;
            var request = new TravelCostHeaderRequest() { TrcId = trcId };
            try
            {
                travelCostDetails = await VMService.DataService.CrewTravelAPI.GetHeaderDetailsForTravelCost(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Null or empty results give null. When several rows come back, only the first is
            // used.
            if (travelCostDetails != null && travelCostDetails.Any())
            {
                return travelCostDetails.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// async void because it is bound to a RelayCommand. A cancelled save ends quietly; any other
        /// exception from the save call is reported as a failed save.
        /// </summary>
        private async void Save()
        {
            // If validation fails, the method returns without saving or showing an alert.
            if (TravelCostDetails.Validate())
            {
                bool result = false;

                AddIsBusy();
                // A fresh token is created for this save.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    // The single edited entity is sent as a one-element list.
                    result = await VMService.DataService.CrewTravelAPI.SaveTravelCostDetails(new List<TravelCostHeaderResponse>() { TravelCostDetails.Entity }, token);
                }
                catch (OperationCanceledException)
                {
                    // Returning here still runs the finally block, so the busy count is dropped,
                    // and no alert is shown.
                    return;
                }
                catch (Exception)
                {
                    result = false;
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Travel cost details saved successfully.");
                    // Clearing the dirty flags makes CanSave return false again.
                    TravelCostDetails.ClearIsDirty();

                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                    }

                    // Exactly one notification is sent. If the departure country passed in was
                    // changed, the entity is broadcast under "DepartureCountryAdded". Otherwise,
                    // if the passed destination changed, _onSave receives the new CntIdTo.
                    // Otherwise _onSave receives null. Example: opened with DepartureCountryId "A"
                    // and saved with CntIdFrom "B", the message is sent and no callback runs. In
                    // edit mode both ids are null, so the null callback runs.
                    if (!string.IsNullOrWhiteSpace(_departureCountryId) && !Equals(_departureCountryId, TravelCostDetails.CntIdFrom))
                    {
                        Messenger.Default.Send(TravelCostDetails.Entity, "DepartureCountryAdded");
                    }
                    else if (!string.IsNullOrWhiteSpace(_destinationCountryId) && !Equals(_destinationCountryId, TravelCostDetails.CntIdTo))
                    {
                        if (_onSave != null)
                        {
                            _onSave(TravelCostDetails.CntIdTo);
                        }
                    }
                    else
                    {
                        if (_onSave != null)
                        {
                            _onSave(null);
                        }
                    }
                    // Runs after every successful save, whichever notification branch was taken.
                    CloseAfterSave();
                }
                else
                {
                    // Reached when the service returns false or when any exception other than
                    // cancellation is thrown.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Travel cost details cannot be saved.");
                }
            }
        }

        #region CanSave

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Null details, before a successful refresh or after Cleanup, keep the command
            // disabled.
            return TravelCostDetails != null && TravelCostDetails.IsDirty;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Checking the field rather than the property avoids creating the command only to
            // raise its event.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion CanSave

        private void OnDestinationAirportChanged(AirportLookupWrapper selectedItem)
        {
            // Skipped while the edit path is seeding lookups, so loaded values are not rewritten.
            if (!_isInitialLoad)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AirportCode))
                {
                    // An airport from another country moves both the lookup filter and the
                    // details' destination country to that airport's country. Example: details on
                    // "A" with an airport in "B" selected gives CntIdTo "B" and AicIdTo set to
                    // that airport's code.
                    if (!Equals(selectedItem.CountryId, TravelCostDetails.CntIdTo))
                    {
                        if (DestinationAirportLookup != null)
                        {
                            DestinationAirportLookup.CountryId = selectedItem.CountryId;
                        }
                        TravelCostDetails.CntIdTo = selectedItem.CountryId;
                    }
                    TravelCostDetails.AicIdTo = selectedItem.AirportCode;
                }
                else
                {
                    // A cleared selection or a blank code clears only the airport code; the
                    // destination country is kept.
                    TravelCostDetails.AicIdTo = null;
                }
            }
        }

        private void OnSourceAirportChanged(AirportLookupWrapper selectedItem)
        {
            // Applies the same rule as OnDestinationAirportChanged to the departure side. Note
            // that this side treats a code as present whenever it is non-empty.
            if (!_isInitialLoad)
            {
                if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.AirportCode))
                {
                    if (!Equals(selectedItem.CountryId, TravelCostDetails.CntIdFrom))
                    {
                        if (SourceAirportLookup != null)
                        {
                            SourceAirportLookup.CountryId = selectedItem.CountryId;
                        }
                        TravelCostDetails.CntIdFrom = selectedItem.CountryId;
                    }
                    TravelCostDetails.AicIdFrom = selectedItem.AirportCode;
                }
                else
                {
                    TravelCostDetails.AicIdFrom = null;
                }
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (TravelCostDetails != null)
            {
                // The handler is detached before the details are cleaned up, so late property
                // changes no longer reach SaveCommand.
                TravelCostDetails.PropertyChanged -= TravelCostDetails_PropertyChanged;
                TravelCostDetails.Cleanup();
                TravelCostDetails = null;
            }
            if (CountryList != null)
            {
                CountryList.Clear();
                CountryList = null;
            }
            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }
            if (DestinationAirportLookup != null)
            {
                DestinationAirportLookup.Cleanup();
                DestinationAirportLookup = null;
            }
            if (SourceAirportLookup != null)
            {
                SourceAirportLookup.Cleanup();
                SourceAirportLookup = null;
            }
            if (_onSave != null)
            {
                _onSave = null;
            }

            // If SaveCommand is read again after this, the getter creates a new command.
            _saveCommand = null;

            base.Cleanup();
        }

    }
}
