/*
 * A vessel search dialog filters by name, IMO number, country and vessel type, fills a preview
 * list, and hands the chosen vessel to OnSelectedVesselChange before closing. The constructor
 * builds a filter, seeds the search text, creates the preview list with that filter, and starts
 * loading the country and vessel-type dropdowns in parallel. Search writes the current inputs into
 * the list's VesselFilter and refreshes the list. Every input setter re-evaluates both commands,
 * so the buttons follow the user's input. A parameterless constructor fills sample data only when
 * running in the designer.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class AllVesselLookupViewModel : BaseDialogViewModel
    {
        private string _searchText;
        private string _searchTextImoNumber;
        private VesselSearchItem _vesselFilter;
        private AllVesselLookupPreviewViewModel _vesselList;
        private List<Lookup> _countriesList;
        private List<Lookup> _vesselTypeList;
        private string _selectedCountryId;
        private string _selectedVesselTypeId;
        private bool _isHistorical;

        #region Properties

        /// <summary>
        /// This callback is invoked by OnSelected. AllVesselLookupControlViewModel subscribes to it
        /// to receive the chosen vessel.
        /// </summary>
        public Action<BaseScrollItem<VesselDetails>> OnSelectedVesselChange;

        public string SearchText
        {
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    this.RaiseCommandChanges();
                }
            }
            get
            {
                return _searchText;
            }
        }
        /// <summary>
        /// An IMO number on its own is enough to enable the search, whatever the other inputs hold.
        /// </summary>
        public string SearchTextImoNumber
        {
            set
            {
                if (Set(() => SearchTextImoNumber, ref _searchTextImoNumber, value))
                {
                    this.RaiseCommandChanges();
                }
            }
            get
            {
                return _searchTextImoNumber;
            }
        }

        /// <summary>
        /// The preview list is constructed with this filter. Search, however, writes to
        /// VesselList.VesselFilter.
        /// </summary>
        public VesselSearchItem VesselFilter
        {
            set { Set(() => VesselFilter, ref _vesselFilter, value); }
            get
            {
                return _vesselFilter;
            }
        }

        public AllVesselLookupPreviewViewModel VesselList
        {
            get { return _vesselList; }
            set
            {
                this.Set(() => VesselList, ref _vesselList, value);
            }
        }

        public List<Lookup> CountriesList
        {
            get { return _countriesList; }
            set
            {
                Set(() => CountriesList, ref _countriesList, value);
            }

        }

        public List<Lookup> VesselTypeList
        {
            get { return _vesselTypeList; }
            set
            {
                Set(() => VesselTypeList, ref _vesselTypeList, value);
            }

        }

        /// <summary>
        /// Changing the country or the vessel type re-evaluates both commands, because either one
        /// can enable the search.
        /// </summary>
        public string SelectedCountryId
        {
            set
            {
                if (Set(() => SelectedCountryId, ref _selectedCountryId, value))
                {

                    this.RaiseCommandChanges();
                }
            }
            get
            {
                return _selectedCountryId;
            }
        }


        public string SelectedVesselTypeId
        {
            set
            {
                if (Set(() => SelectedVesselTypeId, ref _selectedVesselTypeId, value))
                {
                    this.RaiseCommandChanges();
                }
            }
            get
            {
                return _selectedVesselTypeId;
            }
        }

        #endregion

        #region Commands 

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Constructors

        public AllVesselLookupViewModel(INavigationContext navigationContext, string searchText, bool isHistorical) : base(navigationContext, "Vessel Lookup")
        {
            VesselFilter = new VesselSearchItem();
            // A null search text becomes string.Empty, so the Trim call in Search always has a
            // string to work on.
            SearchText = string.IsNullOrEmpty(searchText) ? string.Empty : searchText;
            VesselList = new AllVesselLookupPreviewViewModel(VesselFilter);
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;


            // The dropdown lists start empty, so bindings have a value before the asynchronous
            // load replaces them.
            VesselTypeList = new List<Lookup>();
            CountriesList = new List<Lookup>();
            _isHistorical = isHistorical;
            // The load is started here, and the returned task is not awaited. Both dropdowns fill
            // in later, when their service calls complete.
            this.GetAllDropDownData();
        }

        public AllVesselLookupViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            // Sample data is set only in design mode. Outside the designer, this constructor
            // leaves the filter, list and dropdowns unset.
            if (this.IsInDesignMode)
            {
                SearchText = "ind";
                CountriesList = new List<Lookup>();
                CountriesList.Add(new Lookup()
                {
                    Identifier = "1",
                    Description = "India"
                });
                SelectedCountryId = "1";

                VesselTypeList = new List<Lookup>();
                VesselTypeList.Add(new Lookup()
                {
                    Identifier = "1",
                    Description = "Management"
                });
                SelectedVesselTypeId = "1";

                VesselList = new AllVesselLookupPreviewViewModel(this.VesselFilter);
                VesselList.VesselFilter = new VesselSearchItem();
                VesselList.VesselFilter.VesName = "ind";
                VesselList.Refresh();
            }
        }
        #endregion Constructors

        #region Data Load Section

        public async Task GetAllDropDownData()
        {
            try
            {
                // The previous cancellation token is released, and a new one is created and shared
                // by both loads.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Both loads run concurrently. If either is cancelled, the exception is swallowed
                // and the lists keep their earlier values.
                await Task.WhenAll(GetCountries(token), GetVesselType(token));
            }
            catch (OperationCanceledException) { }
        }

        public async Task GetCountries(CancellationToken token)
        {
            try
            {
                // Empty strings and false are passed to the service as its lookup arguments.
                CountriesList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch (OperationCanceledException) { }
        }

        public async Task GetVesselType(CancellationToken token)
        {
            try
            {
                VesselTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
            }
            catch (OperationCanceledException) { }
        }
        #endregion

        #region Command Implementaions 

        private void Search()
        {
            // The name is trimmed and always set. The IMO number uses ?., so a null IMO stays
            // null, and the type and country ids are passed as they are.
            VesselList.VesselFilter.VesName = SearchText.Trim();
            VesselList.VesselFilter.VtyId = SelectedVesselTypeId;
            VesselList.VesselFilter.CountryId = SelectedCountryId;
            VesselList.VesselFilter.IsHistorical = _isHistorical;
            VesselList.VesselFilter.VesselIMONumber = SearchTextImoNumber?.Trim();
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            // Search is enabled when any one of name, country or type is non-blank, or when the
            // IMO number is non-blank. For example, a blank name with no country or type but IMO
            // "9" enables it, and all four blank disables it.
            return !(string.IsNullOrWhiteSpace(SearchText) && string.IsNullOrWhiteSpace(SelectedCountryId) && string.IsNullOrWhiteSpace(SelectedVesselTypeId)) || !string.IsNullOrWhiteSpace(SearchTextImoNumber);
        }

        private bool CanSelect()
        {
            return this.VesselList != null && this.VesselList.SelectedItem != null;
        }

        /// <summary>
        /// The dialog closes whether or not a vessel was selected.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {

                BaseScrollItem<VesselDetails> selectedItem = VesselList.SelectedItem;
                if (selectedItem != null)
                {
                    OnSelectedVesselChange(selectedItem);
                }
            }
            this.RaiseCommandChanges();
            this.Close();
        }
        #endregion

        #region Cleanup

        public override void RaiseCommandChanges()
        {           
            // The base class is notified first, and then the select and search commands are
            // re-evaluated.
            base.RaiseCommandChanges();
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The preview list is cleaned up before being released, and the dropdown lists are cleared
        /// and then dropped. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselFilter != null)
            {
                this.VesselFilter = null;
            }
            if (VesselList != null)
            {
                this.VesselList.Cleanup();
                this.VesselList = null;
            }

            if (CountriesList != null)
            {
                this.CountriesList.Clear();
                this.CountriesList = null;
            }

            if (VesselTypeList != null)
            {
                this.VesselTypeList.Clear();
                this.VesselTypeList = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
