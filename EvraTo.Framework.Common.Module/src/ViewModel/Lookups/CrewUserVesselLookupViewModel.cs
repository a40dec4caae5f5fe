/*
 * Drives a vessel search dialog. A caller passes the initial search text, a selection callback and
 * a TPA filter flag through RefreshAsync, which also starts loading the status, country and vessel
 * type drop-downs. The typed text, IMO number and drop-down choices stay in this view model until
 * Search copies them into the filter of the VesselList preview model and refreshes it. Each filter
 * setter re-evaluates the commands, so Search and Clear become enabled as soon as any field holds
 * a value. Select hands the chosen item to the caller's callback and calls CloseAfterSave, and
 * Cleanup detaches from the preview model and drops the lists, commands and callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewUserVesselLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the caller's parameter in RefreshAsync and copied into the filter on every
        /// search. It stays false if RefreshAsync gets no parameter.
        /// </summary>
        private bool _isFilterTpaVessels;
        private string _searchText;
        private string _searchTextImoNumber;
        private VesselSearchItem _vesselFilter;
        private CrewUserVesselLookupPreviewViewModel _vesselList;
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
        #region Events

        /// <summary>
        /// Set from the "Action" entry of the RefreshAsync parameter and called with the selected
        /// vessel item in OnSelected.
        /// </summary>
        public Action<EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails>> OnSelectedVesselChange;

        #endregion

        #region Properties

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value actually changed, so command states are
                // re-evaluated only on real edits.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }


        public string SearchTextImoNumber
        {
            get
            {
                return _searchTextImoNumber;
            }
            set
            {
                if (Set(() => SearchTextImoNumber, ref _searchTextImoNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }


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
        public CrewUserVesselLookupPreviewViewModel VesselList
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
        /// Backed by _selectedVesselStatus and holds an Identifier from VesselStatusList, which
        /// GetVesselStatus fills from the enum key values.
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
                    RaiseCommandChanges();
                }
            }
        }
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
                    RaiseCommandChanges();
                }
            }
        }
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
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // The command is built on first read, and CanSearch keeps an all-blank search from
                // running.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        public RelayCommand SelectCommand
        {
            get
            {
                // Enabled only while the preview list has a selected item that carries an entity.
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }
        public RelayCommand ClearCommand
        {
            get
            {
                // Uses CanSearch, so Clear is enabled only while at least one field holds
                // something to clear.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanSearch));
            }
        }
        #endregion
        #region Constructor

        public CrewUserVesselLookupViewModel() : base("Vessel Lookup", "Vessel Lookup")
        {
            // These are design-time sample values only. At run time the members are set up in
            // Initialise and RefreshAsync.
            if (IsInDesignMode)
            {
                SearchText = "ind";
                CountriesList = new List<Lookup>()
                {
                    new Lookup
                    {
                        Identifier="1",
                        Description = "India"
                    }
                };
                SelectedCountryId = "1";
                VesselTypeList = new List<Lookup>()
                {
                    new Lookup
                    {
                        Identifier="1",
                        Description = "Management"
                    }
                };
                SelectedVesselTypeId = "1";
                VesselStatusList = new List<Lookup>()
                {
                    new Lookup
                    {
                        Identifier="1",
                        Description = "In Management"
                    }
                };
                SelectedVesselStatusId = "01";
                VesselList = new CrewUserVesselLookupPreviewViewModel(VesselFilter)
                {
                    VesselFilter = new VesselSearchItem()
                    {
                        VesName = "ind"
                    }
                };
                VesselList.Refresh();
            }
        }

        protected override void Initialise()
        {
            // A fresh filter is handed to the preview model, and Search later fills it through
            // VesselList.VesselFilter.
            VesselFilter = new VesselSearchItem();
            VesselList = new CrewUserVesselLookupPreviewViewModel(VesselFilter);
            // Routes the list's selection changes to the base handler. Cleanup removes this
            // subscription again.
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
            // Empty lists give the drop-downs a non-null source until GetAllDropDownData replaces
            // them.
            VesselTypeList = new List<Lookup>();
            CountriesList = new List<Lookup>();
            base.Initialise();
        }
        public override Task RefreshAsync(object parameter)
        {
            // The drop-down load starts without being awaited, so the filter values below are
            // applied while countries and vessel types may still be loading.
            Task refresh = GetAllDropDownData();
            // The parameter must be a dictionary with "SearchText", "Action" and
            // "IsFilterTpaVessels" entries. The indexer throws KeyNotFoundException if any of them
            // is missing.
            if (parameter != null)
            {
                //Filters type
                Dictionary<string, object> filterdata = parameter as Dictionary<string, object>;
                string searchText = filterdata["SearchText"] as string;
                // A null or empty incoming text becomes string.Empty, and the setter raises
                // command changes only if this differs from the current text.
                SearchText = string.IsNullOrEmpty(searchText) ? string.Empty : searchText;
                OnSelectedVesselChange = (Action<EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails>>)filterdata["Action"];
                _isFilterTpaVessels = (bool)(filterdata["IsFilterTpaVessels"]);
            }
            return base.RefreshAsync(parameter);
        }

        public async Task GetAllDropDownData()
        {
            // The previous load's token is released before a new one is created, so each load
            // works with its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The status list comes from a local enum and needs no token, so it is built
                // synchronously before the two service calls.
                GetVesselStatus();

                // Countries and vessel types load concurrently. Each call catches its own
                // cancellation, and the catch here covers any that still reaches this point.
                await Task.WhenAll(
               GetCountries(token),
               GetVesselType(token)
               );
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In a finally block, so the busy count is lowered whatever way the load ends.
                RemoveIsBusy();
            }
        }


        public async Task GetCountries(CancellationToken token)
        {
            try
            {
                // If the call is cancelled, CountriesList keeps its previous value.
                CountriesList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void GetVesselStatus()
        {
            var vesseList = new List<Lookup>();
            // One Lookup is made per enum value, and Enum.GetValues returns the values sorted by
            // their underlying numbers. For example, an enum with three members yields three
            // lookups.
            var vesselStatus = Enum.GetValues(typeof(VesselManagementStatusAvailableForCMO));
            foreach (VesselManagementStatusAvailableForCMO status in vesselStatus)
            {
                vesseList.Add(new Lookup
                {
                    Identifier = EnumsHelper.GetKeyValue<VesselManagementStatusAvailableForCMO>(status),
                    Description = EnumsHelper.GetDescription<VesselManagementStatusAvailableForCMO>(status)
                });
            }
            // The list is built in full before it is assigned, so the property notifies once.
            VesselStatusList = vesseList;
        }

        public async Task GetVesselType(CancellationToken token)
        {
            try
            {
                // If the call is cancelled, VesselTypeList keeps its previous contents.
                VesselTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void Search()
        {
            // A null SearchText is treated as an empty string. RefreshAsync and Clear set it to an
            // empty string, and a search on the IMO number alone with SearchText never set also works.
            VesselList.VesselFilter.VesName = (SearchText ?? string.Empty).Trim();
            VesselList.VesselFilter.VtyId = SelectedVesselTypeId;
            VesselList.VesselFilter.CountryId = SelectedCountryId;
            VesselList.VesselFilter.VssId = SelectedVesselStatusId;
            VesselList.VesselFilter.IsFilterTPAVessels = _isFilterTpaVessels;
            // A null IMO number stays null, and any other value is trimmed, so "  9 " becomes "9".
            VesselList.VesselFilter.VesselIMONumber = SearchTextImoNumber != null ? SearchTextImoNumber.Trim() : null;
            // Refresh is what runs the query. The filter edits above have no effect on the list
            // until it is called.
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private void Clear()
        {
            // Only the inputs are reset, and the list already shown is left as it is. Once every
            // field is empty CanSearch is false, so Search and Clear both become disabled.
            SearchText = string.Empty;
            SelectedCountryId = string.Empty;
            SelectedVesselTypeId = string.Empty;
            SelectedVesselStatusId = string.Empty;
            SearchTextImoNumber = string.Empty;
        }
        private bool CanSearch()
        {
            // True when any of text, country, type or status is non-blank, or when the IMO number
            // is non-blank. For example, an IMO of "9" alone still enables the search, while five
            // blank or whitespace fields disable it.
            return !(string.IsNullOrWhiteSpace(SearchText) && string.IsNullOrWhiteSpace(SelectedCountryId) &&
                string.IsNullOrWhiteSpace(SelectedVesselTypeId) && string.IsNullOrWhiteSpace(SelectedVesselStatusId)) ||
                !(string.IsNullOrWhiteSpace(SearchTextImoNumber));
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null && VesselList.SelectedItem.Entity != null;
        }

        private void OnSelected()
        {
            // CanSelect also rules out an item whose Entity is null, so such an item is never
            // passed to the callback.
            if (CanSelect())
            {
                var item = VesselList.SelectedItem;
                if (item != null)
                {
                    OnSelectedVesselChange(item);
                }
            }
            // The view closes after this whether or not an item was passed on.
            RaiseCommandChanges();
            CloseAfterSave();
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            // Reading each command property creates the command if it is not there yet, so all
            // three have their CanExecute re-queried here.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Dispose

        public override void Cleanup()
        {
            if (_vesselFilter != null)
            {
                _vesselFilter = null;
            }
            if (_vesselList != null)
            {
                // Unsubscribing before Cleanup stops the preview model's event from keeping a
                // reference to this view model.
                _vesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                _vesselList.Cleanup();
                _vesselList = null;
            }
            if (_countriesList != null)
            {
                _countriesList.Clear();
                _countriesList = null;
            }
            if (_vesselTypeList != null)
            {
                _vesselTypeList.Clear();
                _vesselTypeList = null;
            }
            if (_vesselStatusList != null)
            {
                _vesselStatusList.Clear();
                _vesselStatusList = null;
            }
            // With the fields nulled, a later read of a command property creates a new command.
            _searchCommand = null;
            _selectCommand = null;
            _clearCommand = null;
            OnSelectedVesselChange = null;
            base.Cleanup();
        }

        #endregion
    }
}
