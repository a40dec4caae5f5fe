/*
 * Drives a lookup dialog for alphanumeric tax codes. On initialise it loads the country list and
 * the ATC type list, which supply the filter choices. The user then searches by code text, type or
 * country. Each search builds an active-only request and replaces the contents of AtcList with the
 * response. Filter edits and row selection re-evaluate the Search and Select commands, and Select
 * hands the chosen row to a callback supplied through Refresh before closing the view.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Crew;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class AlphanumericTaxCodeLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Callback taken from the Refresh payload; OnSelected invokes it with the chosen row, and
        /// it stays null until Refresh receives a dictionary payload.
        /// </summary>
        private Action<ATCMaintainerResponseViewModel> _onSelectedAtcCodeChange;
        private string _alphanumericTaxCode;
        private SpecialisedObservableCollection<ATCMaintainerResponseViewModel> _atcList;
        /// <summary>
        /// Passed through unchanged as IsFullTextSearch on each search request.
        /// </summary>
        private bool _isFullTextSearch;
        /// <summary>
        /// Kept equal to whether AlphanumericTaxCode has non-whitespace text, so an empty or
        /// all-space code leaves it false.
        /// </summary>
        private bool _canSearchAllText;
        private List<Lookup> _atcCodeType;
        private string _selectedAtcCodeType;
        private List<CountryDetails> _countries;
        private string _selectedCountryId;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion

        #region Properties

        public string AlphanumericTaxCode
        {
            get
            {
                return _alphanumericTaxCode;
            }
            set
            {
                // Set returns true only when the value actually changed, so the dependent flag and
                // command states are recomputed once per real edit rather than on every assignment
                // of the same text.
                if (base.Set(() => AlphanumericTaxCode, ref _alphanumericTaxCode, value))
                {
                    CanSearchAllText = !string.IsNullOrWhiteSpace(AlphanumericTaxCode);
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<ATCMaintainerResponseViewModel> AtcList
        {
            get
            {
                return _atcList;
            }

            set
            {
                Set(() => AtcList, ref _atcList, value);
            }
        }

        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set { Set(() => IsFullTextSearch, ref _isFullTextSearch, value); }
        }

        public bool CanSearchAllText
        {
            get { return _canSearchAllText; }
            set { Set(() => CanSearchAllText, ref _canSearchAllText, value); }
        }
        public List<Lookup> AtcCodeType
        {
            get { return _atcCodeType; }
            set
            {
                Set(() => AtcCodeType, ref _atcCodeType, value);
            }
        }
        public string SelectedAtcCodeType
        {
            get { return _selectedAtcCodeType; }
            set
            {
                // A type choice alone is enough to enable Search, so its change must re-evaluate
                // the commands.
                if (Set(() => SelectedAtcCodeType, ref _selectedAtcCodeType, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public List<CountryDetails> Countries
        {
            get { return _countries; }
            set { Set(() => Countries, ref _countries, value); }
        }

        public string SelectedCountryId
        {
            get { return _selectedCountryId; }
            set
            {
                // Likewise a country alone enables Search, because CanSearch checks each filter
                // independently.
                if (Set(() => SelectedCountryId, ref _selectedCountryId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #region Search

        public RelayCommand SearchCommand
        {
            // Created lazily on first access; Cleanup nulls the field, so a later access builds a
            // fresh command.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        #endregion

        #endregion

        #region Constructor

        public AlphanumericTaxCodeLookupViewModel() : base("ATC Code Lookup", "ATC Code Lookup", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each call replaces AtcList with a new collection and swaps the current cancellation
        /// token, releasing the old one before creating the new one. Both loaders receive the new
        /// token, and each reports through the busy counter.
        /// </summary>
        protected override void Initialise()
        {
            AtcList = new SpecialisedObservableCollection<ATCMaintainerResponseViewModel>();
            AtcList.OnSelectedItemChanged += OnSelectedItemChg;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            Task.WhenAll(GetCountries(token), GetATCMainatinerDetilsType(token));
        }

        protected override void Refresh(object parameter)
        {
            // The payload must carry an Action<ATCMaintainerResponseViewModel> under the key
            // SelectedItem, or the dictionary indexer throws on the missing key; any other
            // parameter type leaves the previous callback in place.
            if (parameter is Dictionary<string, object> payLoad)
            {
                _onSelectedAtcCodeChange = (Action<ATCMaintainerResponseViewModel>)payLoad["SelectedItem"];
            }
        }
        /// <summary>
        /// Queries the finance service with the current cancellation token. On cancellation the
        /// response stays null, so old rows are still cleared and nothing is added, leaving an
        /// empty list.
        /// </summary>
        private async Task GetAtcCodeListAsync(AtcCodeSearchReq searchRequest)
        {
            List<ATCMaintainerResponse> response = null;
            // Every AddIsBusy is matched by RemoveIsBusy in the finally block, so a failed or
            // cancelled call does not leave the view marked busy.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSFinanceAPI.GetAtcCodeDetails(searchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Clearing happens only after the service call returns, so earlier results stay on
            // screen while the search is busy.
            if (AtcList.Any())
            {
                AtcList.Clear();
                AtcList.CleanupItems();
            }
            if (response != null)
            {
                AtcList.AddRange(response.Select(x => new ATCMaintainerResponseViewModel(x, NavigationContext, false)));
            }
        }

        private async Task GetCountries(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
                // A null or empty answer becomes an empty list, so a completed load never leaves
                // Countries null; on cancellation Countries keeps its previous value.
                Countries = countries != null && countries.Any() ? countries.ToList() : new List<CountryDetails>();
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetATCMainatinerDetilsType(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled call leaves AtcCodeType unchanged.
                AtcCodeType = await VMService.DataService.SSFinanceAPI.GetATCTypeDetails(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Search is enabled when at least one filter is non-empty; for example, an empty code and
        /// type with any country id selected still returns true. Only IsNullOrEmpty is checked
        /// here, so a code of spaces counts as a filter even though CanSearchAllText is false for
        /// it.
        /// </summary>
        private bool CanSearch()
        {
            return (!string.IsNullOrEmpty(AlphanumericTaxCode) || !string.IsNullOrEmpty(SelectedAtcCodeType)) || !string.IsNullOrEmpty(SelectedCountryId);
        }

        private void Search()
        {
            // Only active codes are requested, and every filter is sent as is, so unselected ones
            // go out as null or empty.
            var searchRequest = new AtcCodeSearchReq()
            {
                IsActiveOnly = true,
                ATCCode = AlphanumericTaxCode,
                ATCType = SelectedAtcCodeType,
                CountryId = SelectedCountryId,
                IsFullTextSearch = IsFullTextSearch
            };
            // The request runs without being awaited. Search returns while it is still in flight,
            // and the list updates when it completes.
            var searchTask = GetAtcCodeListAsync(searchRequest);
            RaiseCommandChanges();
        }
        /// <summary>
        /// A new row selection changes whether Select can run.
        /// </summary>
        private void OnSelectedItemChg(ATCMaintainerResponseViewModel selectedItem)
        {
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return AtcList != null && AtcList.SelectedItem != null;
        }
        private void OnSelected()
        {
            // The check is repeated because the command can be executed directly. With no selected
            // row nothing is reported, yet the view still closes.
            if (CanSelect())
            {
                if (_onSelectedAtcCodeChange != null)
                {
                    _onSelectedAtcCodeChange.Invoke(AtcList.SelectedItem);
                }
            }
            Close();
        }

        /// <summary>
        /// Both commands re-query CanSelect and CanSearch before the base class raises its own
        /// command updates.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the loaded lists and drops the cached commands before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Countries?.Clear();
            AtcCodeType?.Clear();
            AtcList?.Cleanup();
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
