/*
 * Drives the payroll vessel lookup popup. It holds a free-text box plus country, vessel type and
 * status filters; on Search it copies them into the preview list's filter and refreshes that list,
 * and on Select it hands the chosen row back through a callback. Initialise must run first,
 * because it creates the filter and the preview list that Search and Select read. RefreshAsync
 * starts loading the drop-down lists and takes the starting text and the callback from a parameter
 * dictionary. Every filter setter re-evaluates the command states, and Cleanup unhooks and
 * releases everything.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PayrollAllVesselLookupViewModel : BaseNavigationViewModel
    {
        #region backing fields

        private string _searchText;
        private VesselSearchItem _vesselFilter;
        private PayrollAllVesselLookupPreviewViewModel _vesselList;
        private List<Lookup> _countriesList;
        private List<Lookup> _vesselTypeList;
        private List<Lookup> _vesselStatusList;
        private string _selectedVesselStatus;
        private string _selectedCountryId;
        private string _selectedVesselTypeId;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets search box text
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Set returns false when the value is unchanged, so the commands are re-evaluated
                // only on a real change.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Created in Initialise and passed to the preview list's constructor; Search writes to
        /// VesselList.VesselFilter, not to this property.
        /// </summary>
        public VesselSearchItem VesselFilter
        {
            get
            {
                return _vesselFilter;
            }
            set
            {
                Set(() => VesselFilter, ref _vesselFilter, value);
            }
        }

        /// <summary>
        /// Gets and sets vessel list
        /// </summary>
        public PayrollAllVesselLookupPreviewViewModel VesselList
        {
            get
            {
                return _vesselList;
            }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }

        /// <summary>
        /// Gets or sets countries list
        /// </summary>
        public List<Lookup> CountriesList
        {
            get
            {
                return _countriesList;
            }
            set
            {
                Set(() => CountriesList, ref _countriesList, value);

            }
        }

        /// <summary>
        /// Gets or sets vessel type list
        /// </summary>
        public List<Lookup> VesselTypeList
        {
            get
            {
                return _vesselTypeList;
            }
            set
            {
                Set(() => VesselTypeList, ref _vesselTypeList, value);

            }
        }

        /// <summary>
        /// Gets or sets vessel status list
        /// </summary>
        public List<Lookup> VesselStatusList
        {
            get
            {
                return _vesselStatusList;
            }
            set
            {
                Set(() => VesselStatusList, ref _vesselStatusList, value);

            }
        }

        /// <summary>
        /// Gets and sets selected Vessel status
        /// </summary>
        public string SelectedVesselStatusId
        {
            get
            {
                return _selectedVesselStatus;
            }
            set
            {
                if (Set(() => SelectedVesselStatusId, ref _selectedVesselStatus, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets and sets selected Country
        /// </summary>
        public string SelectedCountryId
        {
            get
            {
                return _selectedCountryId;
            }
            set
            {
                if (Set(() => SelectedCountryId, ref _selectedCountryId, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets and sets selected Vessel type
        /// </summary>
        public string SelectedVesselTypeId
        {
            get
            {
                return _selectedVesselTypeId;
            }
            set
            {
                if (Set(() => SelectedVesselTypeId, ref _selectedVesselTypeId, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Command to search
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        ///  Command to select
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        /// <summary>
        /// Gets and sets clear command
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Clear shares CanSearch with the search command. It is enabled only while at
                // least one filter holds non-blank text, and it disables itself once it has
                // emptied them all.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanSearch));
            }
        }

        /// <summary>
        /// Action to trigger when there is change in selecting Vessels from lookup list
        /// </summary>
        public Action<BaseScrollItem<VesselDetails>> OnSelectedVesselChange;

        #endregion

        #region Ctor

        public PayrollAllVesselLookupViewModel() : base("Vessel Lookup", "Vessel Lookup")
        {
            // Sample values for the designer only; at runtime the drop-down lists come from
            // GetAllDropDownData and the preview list from Initialise.
            if (this.IsInDesignMode)
            {
                SearchText = "ind";
                CountriesList = new List<Lookup> { new Lookup { Identifier = "1", Description = "India" } };
                SelectedCountryId = "1";
                VesselTypeList = new List<Lookup> { new Lookup { Identifier = "1", Description = "Management" } };
                SelectedVesselTypeId = "1";
                VesselStatusList = new List<Lookup> { new Lookup { Identifier = "1", Description = "In Management" } };
                SelectedVesselStatusId = "01";
                VesselList = new PayrollAllVesselLookupPreviewViewModel(VesselFilter) { VesselFilter = new VesselSearchItem { VesName = "ind" } };
                VesselList.Refresh();
            }
        }

        #endregion

        #region Methods 
        /// <summary>
        /// Loads all three drop-down sources under one fresh cancellation token and one busy mark.
        /// The status list is built synchronously from an enum, and then the country and vessel
        /// type service calls run in parallel.
        /// </summary>
        public async Task GetAllDropDownData()
        {
            // The current token is released before a new one is created, so each load runs with
            // its own token that both service calls share.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                GetVesselStatus();
                // Both calls catch their own cancellation, so WhenAll normally completes; a
                // cancelled call leaves its list holding its previous value.
                await Task.WhenAll(
                            GetCountries(token),
                            GetVesselType(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                // This sits in a finally, so the busy count is lowered whatever the outcome.
                RemoveIsBusy();
            }
        }

        public async Task GetCountries(CancellationToken token)
        {
            try
            {
                // Cancellation is swallowed here, leaving CountriesList as it was.
                this.CountriesList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Get vessel status
        /// </summary>
        private void GetVesselStatus()
        {
            var vesselStatuses = new List<Lookup>();
            // Adds one Lookup for each enum member, with its key value as Identifier and its
            // description as display text; Enum.GetValues returns the members ordered by
            // underlying value.
            foreach (VesselManagementStatusAvailableForCMO vesselType in Enum.GetValues(typeof(VesselManagementStatusAvailableForCMO)))
            {
                vesselStatuses.Add(new Lookup()
                {
                    Identifier = vesselType.GetKeyValue(),
                    Description = vesselType.GetDescription(),
                });
            }

            // A whole new list is assigned, so Set raises a change notification.
            this.VesselStatusList = vesselStatuses;
        }

        /// <summary>
        /// Get Vessel type from backend
        /// </summary>
        /// <param name="token">Cancellation token</param>
        public async Task GetVesselType(CancellationToken token)
        {
            try
            {
                // Cancellation is swallowed here, leaving VesselTypeList as it was.
                this.VesselTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Method to search VesselsList in grid
        /// </summary>
        private void Search()
        {
            // Trim is applied only when SearchText is set; a null search text stays null.
            this.VesselList.VesselFilter.VesName = SearchText?.Trim();
            // The selected ids are passed as they are, so after Clear they are sent as empty
            // strings rather than null.
            this.VesselList.VesselFilter.VtyId = SelectedVesselTypeId;
            this.VesselList.VesselFilter.CountryId = SelectedCountryId;
            this.VesselList.VesselFilter.VssId = SelectedVesselStatusId;
            // Command states are re-evaluated after the refresh call.
            this.VesselList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// CLear the filters and Search list
        /// </summary>
        private void Clear()
        {
            // Each setter raises RaiseCommandChanges. The preview list is not refreshed, so its
            // rows stay until the next Search.
            SearchText = string.Empty;
            SelectedCountryId = string.Empty;
            SelectedVesselTypeId = string.Empty;
            SelectedVesselStatusId = string.Empty;
        }

        /// <summary>
        /// Method to validate the search button
        /// </summary>
        private bool CanSearch()
        {
            // True when any one of the four inputs has non-whitespace text. For example,
            // SearchText "   " with all ids empty gives false, while a country id "1" on its own
            // gives true.
            return !string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(SelectedCountryId) || !string.IsNullOrWhiteSpace(SelectedVesselTypeId) || !string.IsNullOrWhiteSpace(SelectedVesselStatusId);
        }

        /// <summary>
        /// Method to validate the select button
        /// </summary>
        private bool CanSelect()
        {
            // Select needs both a preview list and a highlighted row in it.
            return this.VesselList is not null && this.VesselList.SelectedItem is not null;
        }

        /// <summary>
        /// Method to select vessel
        /// </summary>
        private void OnSelected()
        {
            // Without a selection no callback is made, but the popup still closes.
            if (CanSelect())
            {
                var selectedItem = this.VesselList.SelectedItem;
                if (selectedItem is not null)
                {
                    OnSelectedVesselChange.Invoke(selectedItem);
                }
            }
            // Commands are re-evaluated before the popup is closed through CloseAfterSave.
            RaiseCommandChanges();

            // Close
            this.CloseAfterSave();
        }

        /// <summary>
        /// Method to raise the changes in Ribbon commands and other commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The base commands are refreshed first, then Select, Search and Clear; reading each
            // property creates its command if it does not exist yet.
            base.RaiseCommandChanges();
            if (SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }

            if (ClearCommand != null)
            {
                this.ClearCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        protected override void Initialise()
        {
            // The filter is created before the preview list because the list is constructed from
            // it. VesselStatusList is not set here and stays null until GetAllDropDownData runs.
            this.VesselFilter = new VesselSearchItem();
            this.VesselList = new PayrollAllVesselLookupPreviewViewModel(VesselFilter);
            // Selection changes in the preview list are routed to OnSelectedItemChanged; Cleanup
            // removes this subscription.
            this.VesselList.OnSelectedItemChange += OnSelectedItemChanged;
            this.VesselTypeList = new List<Lookup>();
            this.CountriesList = new List<Lookup>();

            base.Initialise();
        }

        /// <summary>
        /// Refresh UI
        /// </summary>
        /// <param name="parameter">Passed parameter</param>
        public override Task RefreshAsync(object parameter)
        {
            // The drop-down load starts before the parameters are read, and its task is not
            // awaited here, so this method can return while the lists are still loading.
            var task = this.GetAllDropDownData();

            if (parameter != null)
            {
                var parameterDict = parameter as Dictionary<string, object>;
                // A null or empty starting text becomes an empty string; the dictionary must
                // contain both the SearchText and Action keys, since the indexer throws on a
                // missing key.
                var beginSearch = parameterDict["SearchText"] as string;
                SearchText = string.IsNullOrEmpty(beginSearch) ? string.Empty : beginSearch;
                // This is the callback that OnSelected invokes with the chosen row.
                this.OnSelectedVesselChange = (Action<BaseScrollItem<VesselDetails>>)parameterDict["Action"];
            }
            return base.RefreshAsync(parameter);
        }

        /// <summary>
        /// Implementation of Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (this._vesselFilter is not null)
            {
                this._vesselFilter = null;
            }
            if (this._vesselList is not null)
            {
                // Unsubscribing before the list's own Cleanup stops it calling back into this view
                // model.
                this._vesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                this._vesselList.Cleanup();
                this._vesselList = null;
            }

            // Each lookup list is emptied and then dropped.
            if (this._countriesList is not null)
            {
                this._countriesList.Clear();
                this._countriesList = null;
            }

            if (this._vesselTypeList is not null)
            {
                this._vesselTypeList.Clear();
                this._vesselTypeList = null;
            }

            if (this._vesselStatusList is not null)
            {
                this._vesselStatusList.Clear();
                this._vesselStatusList = null;
            }

            // Once these fields are cleared, the command getters would build new commands if they
            // were read after cleanup.
            this._searchCommand = null;
            this._selectCommand = null;
            this._clearCommand = null;
            this.OnSelectedVesselChange = null;
            base.Cleanup();
        }

    }
}
