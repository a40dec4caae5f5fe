/*
 * Drives an advanced vessel search view, where the user combines a name with a country, a vessel
 * type and a management status. Search copies those criteria into the filter of the preview list
 * and reloads that list. Initialise builds a single HOBGroupVesselSearchRequest and hands that
 * same object to the preview list, so every write to VesselList.VesselFilter also changes Request.
 * RefreshAsync starts loading the three drop-down lists, and when it gets a dictionary it also
 * takes the initial search text and the callback to run on selection. Choosing a row passes it to
 * that callback and closes the view, and each filter setter re-evaluates the commands so Search
 * turns on once any criterion is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Vessel Lookup VM holding definition logic
    /// </summary>
    public partial class CrewHOBGroupAdvanceVesselLookupControlViewModel : BaseNavigationViewModel
    {
        #region "Fields / Properties"

        /// <summary>
        /// Action to implement when record is selected
        /// </summary>
        public Action<BaseScrollItem<HOBGroupVesselSearchResponse>> OnSelectedVesselChange;

        /// <summary>
        /// Holds the result list, which Initialise creates once; SelectCommand reads its
        /// SelectedItem to decide whether a choice can be made.
        /// </summary>
        private CrewHOBGroupVesselLookupPreviewViewModel _vesselList;
        public CrewHOBGroupVesselLookupPreviewViewModel VesselList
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

        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // text again does not re-evaluate the commands.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _countriesList;
        public List<Lookup> CountriesList
        {
            get { return _countriesList; }
            set
            {
                Set(() => CountriesList, ref _countriesList, value);
            }
        }

        /// <summary>
        /// Holds the Identifier of an entry in CountriesList, or null once Clear runs.
        /// </summary>
        private string _selectedCountryId;
        public string SelectedCountryId
        {
            get { return _selectedCountryId; }
            set
            {
                if (Set(() => SelectedCountryId, ref _selectedCountryId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _vesselTypeList;
        public List<Lookup> VesselTypeList
        {
            get { return _vesselTypeList; }
            set
            {
                Set(() => VesselTypeList, ref _vesselTypeList, value);
            }
        }

        private List<Lookup> _vesselStatusList;
        public List<Lookup> VesselStatusList
        {
            get { return _vesselStatusList; }
            set
            {
                Set(() => VesselStatusList, ref _vesselStatusList, value);
            }
        }

        private string _selectedVesselTypeId;
        public string SelectedVesselTypeId
        {
            get { return _selectedVesselTypeId; }
            set
            {
                if (Set(() => SelectedVesselTypeId, ref _selectedVesselTypeId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Holds a key value built by GetVesselStatus from the management status enum.
        /// </summary>
        private string _selectedVesselStatus;
        public string SelectedVesselStatusId
        {
            get { return _selectedVesselStatus; }
            set
            {
                if (Set(() => SelectedVesselStatusId, ref _selectedVesselStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
            
        /// <summary>
        /// Points to the same object the preview list uses as its VesselFilter, because Initialise
        /// passes it to that list's constructor.
        /// </summary>
        private HOBGroupVesselSearchRequest _request;
        public HOBGroupVesselSearchRequest Request
        {
            get { return _request; }
            set
            {
                Set(() => Request, ref _request, value);
            }
        }

        #region Commands

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access and enabled only while CanSelect finds a row with an
                // entity in the result list.
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Created without a CanExecute check, so Clear is always available.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        #endregion

        #endregion

        #region "Methods"

        #region Commands Methods

        private void Search()
        {
            // A blank or whitespace-only name becomes null instead of an empty string, and any
            // other name is trimmed, so "  Aurora " is sent as "Aurora".
            VesselList.VesselFilter.VesName = (!string.IsNullOrWhiteSpace(SearchText) ? SearchText.Trim() : null);
            VesselList.VesselFilter.VtyId = SelectedVesselTypeId;
            VesselList.VesselFilter.CountryId = SelectedCountryId;
            VesselList.VesselFilter.VssId = SelectedVesselStatusId;
            // The other three criteria are copied as they are and may be null, and the filter is
            // fully set before the refresh so the reload sees the new values.
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            // Enabled when at least one of the four criteria is non-blank, so a search with every
            // field empty cannot start.
            return (!string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(SelectedCountryId) || !string.IsNullOrWhiteSpace(SelectedVesselTypeId) || !string.IsNullOrWhiteSpace(SelectedVesselStatusId));
        }

        /// <summary>
        /// Each criterion is reset through its setter, which re-evaluates the commands and disables
        /// Search, but the list is not reloaded, so the earlier results stay on screen.
        /// </summary>
        private void Clear()
        {
            SearchText = null;
            SelectedCountryId = null;
            SelectedVesselTypeId = null;
            SelectedVesselStatusId = null;
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null
                && VesselList.SelectedItem.Entity != null;
        }

        /// <summary>
        /// Sends the selected row to the callback supplied through RefreshAsync, then closes the
        /// view whether or not a row was sent.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                BaseScrollItem<HOBGroupVesselSearchResponse> selectedVessel = VesselList.SelectedItem;
                if (selectedVessel != null)
                {
                    OnSelectedVesselChange(selectedVessel);
                }
            }

            RaiseCommandChanges();
            this.CloseAfterSave();
        }

        /// <summary>
        /// Any earlier load is cancelled first, and a new token is shared by both service calls.
        /// Statuses come from the enum synchronously, while countries and vessel types load at the
        /// same time.
        /// </summary>
        public async Task GetAllDropDownData()
        {
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                GetVesselStatus();
                await Task.WhenAll(GetCountries(token), GetVesselType(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                // RemoveIsBusy sits in a finally, so the busy count drops even when a load fails.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null or empty result, or a cancelled call, leaves the previous CountriesList in place.
        /// The busy count is raised for this call on its own, in addition to the count raised by
        /// GetAllDropDownData.
        /// </summary>
        public async Task GetCountries(CancellationToken token)
        {
            var _countiesList = new List<Lookup>();
            AddIsBusy();
            try
            {
                _countiesList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "",false,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_countiesList != null && _countiesList.Any())
            {
                this.CountriesList = _countiesList;
            };
        }

        /// <summary>
        /// Builds one Lookup for each value of the management status enum, with its key value as
        /// the Identifier and its description as the text shown.
        /// </summary>
        private void GetVesselStatus()
        {
            var vesselStatusList = new List<Lookup>();
            foreach (VesselManagementStatusAvailableForCMO _status in Enum.GetValues(typeof(VesselManagementStatusAvailableForCMO)))
            {
                vesselStatusList.Add(new Lookup()
                {
                    Identifier = EnumsHelper.GetKeyValue<VesselManagementStatusAvailableForCMO>(_status),
                    Description = EnumsHelper.GetDescription<VesselManagementStatusAvailableForCMO>(_status)
                });
            }

            this.VesselStatusList = vesselStatusList;
        }

        /// <summary>
        /// Uses the same rules as GetCountries: the list is replaced only when the service returns
        /// at least one entry.
        /// </summary>
        public async Task GetVesselType(CancellationToken token)
        {
            var _vesselTypes = new List<Lookup>();
            AddIsBusy();
            try
            {
                _vesselTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_vesselTypes != null && _vesselTypes.Any())
            {
                this.VesselTypeList = _vesselTypes;
            };
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Re-evaluates all three commands before the base class adds its own, so buttons tied to
        /// these commands pick up the new filter or selection state.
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

            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override Task RefreshAsync(object parameter)
        {
            // The drop-down load is started here, but its task is not awaited, and the method
            // returns the base refresh task instead.
            var result = GetAllDropDownData();

            if (parameter != null)
            {
                // The parameter is expected to be a dictionary holding the keys "SearchText" and
                // "Action".
                var parameters = parameter as Dictionary<string, object>;
                string searchText = parameters["SearchText"] as string;

                // A missing or whitespace-only text is stored as an empty string, not null, which
                // still counts as blank for CanSearch.
                this.SearchText = string.IsNullOrWhiteSpace(searchText) ? string.Empty : searchText;
                this.OnSelectedVesselChange = (Action<BaseScrollItem<HOBGroupVesselSearchResponse>>)parameters["Action"];
            }

            return base.RefreshAsync(parameter);
        }

        protected override void Initialise()
        {
            // Request must exist before the preview list is built, because the list keeps the
            // reference it receives as its filter.
            Request = new HOBGroupVesselSearchRequest();
            this.VesselList = new CrewHOBGroupVesselLookupPreviewViewModel(Request);
            this.VesselList.OnSelectedItemChange += this.OnSelectedItemChanged;
            base.Initialise();

        }
        /// <summary>
        /// Each drop-down list is emptied and dropped before the base cleanup runs, and each setter
        /// raises a change notification on the way.
        /// </summary>
        public override void Cleanup()
        {
            if (CountriesList != null)
            {
                CountriesList.Clear();
                CountriesList = null;
            }
            if (VesselTypeList != null)
            {
                VesselTypeList.Clear();
                VesselTypeList = null;
            }
            if (VesselStatusList != null)
            {
                VesselStatusList.Clear();
                VesselStatusList = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
