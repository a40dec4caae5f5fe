/*
 * Runs a dialog for picking a port or location. Search copies the name, country, location code and
 * location type into the preview list's request and refreshes that list. Select passes the list's
 * selected item to OnSelectedPortChanged and then closes the dialog. When a vessel id is given, a
 * vessel-position view model is also created, and picking a position puts a port built from it
 * into the list's selection. Each runtime constructor starts Initialise without awaiting it;
 * Initialise loads countries and then location types under one cancellation token and preselects
 * from the ids passed in. Cleanup detaches the handlers and drops the commands and lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource.Enumeration.Common;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Resource.Extension;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// The ViewModel for Lookup View (version 2)
    /// </summary>
    public partial class PortLookupViewModel : BaseDialogViewModel
    {
        #region Events
        /// <summary>
        /// The event is fired when the user selects a port from the lookup list
        /// </summary>
        public Action<PortLookupWrapper> OnSelectedPortChanged;
        #endregion

        #region Private Fields
        private PortLookupWrapper _selectedItem;
        private String _searchText;
        private PortLookupPreviewViewModel _portList;
        private List<CountryDetails> _countries;
        private CountryDetails _selectedCountry;
        private string _uNLocode;
        private PortLookupVesselPositionViewModel _portLookupVesselPosition;
        /// <summary>
        /// Set only in the runtime constructors, to true when vesselId is not blank. The
        /// design-time constructor leaves it false.
        /// </summary>
        private readonly bool _isPositionVisible;
        /// <summary>
        /// Country id that GetCountry matches against CntId, after the countries load, to preselect
        /// SelectedCountry.
        /// </summary>
        private string _countryId;
        /// <summary>
        /// Location type id that Initialise matches against the loaded types to preselect
        /// SelectedLocationType.
        /// </summary>
        private string _plaIdLocationType;
        private List<PosActivityType> _portLocTypeList;
        private PosActivityType _selectedLocationType;
        private bool _isLocationTypeReadOnly;
        #endregion

        #region Public Properties
        /// <summary>
        /// The selected item from the lookup
        /// </summary>
        public PortLookupWrapper SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }        
        
        /// <summary>
        ///  Search entered with the port search field
        /// </summary>
        public String SearchText
        {
            get { return _searchText; }
            set
            {
                // Set returns true only for a real change, so only then is CanSearch queried
                // again. The backing field is tested instead of SearchCommand, so setting the text
                // in a constructor does not create the command early; at that point the field is
                // still null and no notification is raised.
                if(Set(() => SearchText, ref _searchText, value))
                {
                    if(_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
		///  Exposes the list of ports, owning the list model and selection functionality
		/// </summary>
		public PortLookupPreviewViewModel PortList
        {
            get { return _portList; }
            set { Set(() => PortList, ref _portList, value); }
        }

        /// <summary>
        /// List of countries
        /// </summary>
        public List<CountryDetails> Countries
        {
            get { return _countries; }
            set { Set(() => Countries, ref _countries, value); }
        }

        /// <summary>
        /// Selected country to be passed to search request
        /// </summary>
        public CountryDetails SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                if(Set(() => SelectedCountry, ref _selectedCountry, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Location code criterion. Search copies it into the request as it is, even when null,
        /// while the name and country fall back to "".
        /// </summary>
        public string UNLocode
        {
            get { return _uNLocode; }
            set 
            {                
                if (Set(() => UNLocode, ref _uNLocode, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public PortLookupVesselPositionViewModel PortLookupVesselPosition
        {
            get { return _portLookupVesselPosition; }
            set { Set(() => PortLookupVesselPosition, ref _portLookupVesselPosition, value); }
        }

        /// <summary>
        /// PortLookupVesselPosition is created only when this is true, so the position tab has a
        /// view model behind it only for a non-blank vessel id.
        /// </summary>
        public bool IsPositionVisible
        {
            get
            {
                return _isPositionVisible;
            }
        }

        /// <summary>
        /// Set by the second constructor before Initialise runs, because GetCountry and Initialise
        /// read these ids once the data arrives.
        /// </summary>
        public string CountryId { get => _countryId; set => Set(() => CountryId, ref _countryId, value); }
        public string PlaIdLocationType { get => _plaIdLocationType; set => Set(() => PlaIdLocationType, ref _plaIdLocationType, value); }

        public List<PosActivityType> PortLocTypeList
        {
            get { return _portLocTypeList; }
            set { Set(() => PortLocTypeList, ref _portLocTypeList, value); }
        }

        public PosActivityType SelectedLocationType
        {
            get
            {
                return _selectedLocationType;
            }
            set
            {
                if(Set(() => SelectedLocationType, ref _selectedLocationType, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }                
            }
        }

        /// <summary>
        /// Stored and raised here only; this class never reads it.
        /// </summary>
        public bool IsLocationTypeReadOnly
        {
            get
            {
                return _isLocationTypeReadOnly;
            }
            set
            {
                Set(() => IsLocationTypeReadOnly, ref _isLocationTypeReadOnly, value);
            }
        }
        #endregion

        #region Commands
        RelayCommand _portTabChangedCommand;
        /// <summary>
        /// The Command allows to change between Lookup/Position
        /// </summary>
        public RelayCommand PortTabChangedCommand
		{
			get
			{
				// Created on first read and bound to TabChanged, which clears the selections on
				// both tabs.
				return _portTabChangedCommand
					?? (_portTabChangedCommand = new RelayCommand(TabChanged));
			}
		}

        RelayCommand _selectCommand;
        /// <summary>
		/// The Command fired when the user selects a record from the lookup
		/// </summary>
		public RelayCommand SelectCommand
		{
			get
			{
				// CanSelect is queried again through RaiseCustomCommandChanged each time the
				// preview list reports a selection change.
				return _selectCommand
					?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
			}
		}

        RelayCommand _searchCommand;
        /// <summary>
        /// The Command fired when the user click on search button
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled only while CanSearch finds at least one non-blank criterion. The four
                // criterion setters re-raise its CanExecute.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }


        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="searchText"></param>
		public PortLookupViewModel(INavigationContext navigationContext, string searchText, string vesselId)
            : base(navigationContext, "Port/Location Lookup")
        {
            PortList = new PortLookupPreviewViewModel();
            // Subscribing here lets SelectCommand re-evaluate whenever the user picks or clears a
            // row in the list.
            PortList.OnSelectedItemChange += OnSelectedPortChange;

            SearchText = searchText;
            _isPositionVisible = !string.IsNullOrWhiteSpace(vesselId);

            if (_isPositionVisible)
            {
                PortLookupVesselPosition = new PortLookupVesselPositionViewModel(navigationContext, vesselId);
                PortLookupVesselPosition.ItemSelected += PortLookupVesselPositionOnItemSelected;
            }
            // The returned task is not awaited, so the constructor returns before countries and
            // location types arrive. Exceptions other than cancellation from the location-type
            // load stay in that task.
            Initialise();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="searchText"></param>
        /// <param name="vesselId"></param>
        /// <param name="countryId"></param>
		public PortLookupViewModel(INavigationContext navigationContext, string searchText, string vesselId, string countryId, string plaIdLocationType = null, bool isLocationTypeReadOnly = false)
            : base(navigationContext, "Port/Location Lookup")
        {
            PortList = new PortLookupPreviewViewModel();
            PortList.OnSelectedItemChange += OnSelectedPortChange;

            SearchText = searchText;
            CountryId = countryId;
            PlaIdLocationType = plaIdLocationType;
            // All three values are assigned before Initialise starts, because it reads CountryId
            // and PlaIdLocationType to preselect.
            IsLocationTypeReadOnly = isLocationTypeReadOnly;
            _isPositionVisible = !string.IsNullOrWhiteSpace(vesselId);

            if (_isPositionVisible)
            {
                PortLookupVesselPosition = new PortLookupVesselPositionViewModel(navigationContext, vesselId);
                PortLookupVesselPosition.ItemSelected += PortLookupVesselPositionOnItemSelected;
            }
            Initialise();
        }

        /// <summary>
        /// Constructor - mainly used for design-time
        /// </summary>
        public PortLookupViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Port/Location Lookup")
        {
            // Sample data is filled in only under IsInDesignMode. No handlers are attached and
            // Initialise is never called, so at runtime this instance has no PortList.
            if (IsInDesignMode)
            {
                PortList = new PortLookupPreviewViewModel();
                SearchText = "Panama";
                Countries = new List<CountryDetails>();

                Countries.Add(new CountryDetails()
                {
                    CntDesc = "India",
                    CntActive = true,
                    CntId = "411"
                });
                Countries.Add(new CountryDetails()
                {
                    CntDesc = "United Sate",
                    CntActive = true                    
                });

                SearchPortRequest searchPort = new SearchPortRequest();
                // Picks the first sample, "India" with CntId "411". The second sample has no CntId
                // and would not enable CanSearch on its own.
                SelectedCountry = Countries.FirstOrDefault();
                searchPort.CountryId = SelectedCountry.CntId;
                searchPort.PortName = SearchText;


            }
        }

        #endregion

        #region Command methods
        /// <summary>
        /// Method to handle the command to set the search criteria (by name, country, location code and location type) to the request object and refresh the list of ports
        /// </summary>
        protected void Search()
        {
            if (PortList != null)
            {
                // The request is created on first use and then all four criteria are overwritten
                // on every search. For example, with SearchText null, country "411", no location
                // type and no code, the request holds PlaIdLocationType "", CountryId "411",
                // PortName "" and UNLocode null before Refresh reloads the list.
                if(PortList.SearchPortRequest == null)
                {
                    PortList.SearchPortRequest = new SearchPortRequest();
                }
                PortList.SearchPortRequest.PlaIdLocationType = SelectedLocationType != null ? SelectedLocationType.Id:"";
                PortList.SearchPortRequest.CountryId = SelectedCountry != null ? SelectedCountry.CntId:"";
                PortList.SearchPortRequest.PortName = SearchText ?? "";                
                PortList.SearchPortRequest.UNLocode = UNLocode;
                PortList.Refresh();
            }
            // Raised even when PortList is null and nothing was searched.
            RaisePropertyChanged("Search");

        }

        private bool CanSearch()
        {
            // True as soon as any one criterion has content. A country counts only when its CntId
            // is non-blank. Example: a selected country with an empty CntId and every other field
            // blank gives false.
            if(!String.IsNullOrWhiteSpace(SearchText) || (SelectedCountry != null && !String.IsNullOrWhiteSpace(SelectedCountry.CntId))
                || !String.IsNullOrWhiteSpace(UNLocode) || (SelectedLocationType != null && !String.IsNullOrWhiteSpace(SelectedLocationType.Id)))
            {
                return true;
            }
            return false;
        }

        #region Selection handling
        private void OnSelected()
        {
            // The callback runs only when the preview list has a selection. A vessel-position pick
            // reaches here through PortList.SelectedItem, which is set by
            // PortLookupVesselPositionOnItemSelected.
            if (CanSelect())
            {
                PortLookupWrapper selectedItem = PortList.SelectedItem;
                if(selectedItem != null)
                {
                    OnSelectedPortChanged.Invoke(selectedItem);
                }
            }

            // Commands are re-raised and the dialog closes on every call, whether or not anything
            // was passed back.
            RaiseCustomCommandChanged();
            Close();
        }

        private void RaiseCustomCommandChanged()
        {
            if (SelectCommand != null)
            {
                // The SelectCommand getter creates the command if needed, so this re-queries
                // CanSelect before the base class's RaiseCommandChanges runs.
                SelectCommand.RaiseCanExecuteChanged();
            }

            RaiseCommandChanges();
        }

        private void PortLookupVesselPositionOnItemSelected(object sender, EventArgs<PositionListViewModel> eventArgument)
        {
            // A position without data or entity is ignored. Otherwise its from-port is copied into
            // a new port wrapper, with null fields turned into "".
            if (eventArgument.Data != null && eventArgument.Data.Entity != null)
            {
                var result = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = eventArgument.Data.Entity.FromPortId ?? "",
                    PortName = eventArgument.Data.Entity.FromPort ?? "",
                    CountryCode = eventArgument.Data.Entity.CountryCode ?? "",
                    CountryName = eventArgument.Data.Entity.CountryName ?? ""
                });

                // Putting the result into the preview list's selection makes OnSelected return a
                // vessel-position pick the same way as a list pick.
                PortList.SelectedItem = result;
            }
        }

        private void OnSelectedCountryChanged()
        {
            // Only the country and name are rewritten here. The location type and code stay in the
            // request from the last Search.
            PortList.SearchPortRequest.CountryId = SelectedCountry != null ? SelectedCountry.CntId : "";
            PortList.SearchPortRequest.PortName = SearchText ?? "";
            PortList.Refresh();
        }

        private bool CanSelect()
        {
            // Either tab can enable selection: a row in the port list, or an item in the
            // vessel-position view model.
            return (PortList != null && PortList.SelectedItem != null) ||
                   (PortLookupVesselPosition != null && PortLookupVesselPosition.SelectedItem != null);
        }
        #endregion
        #endregion

        #region Private Methods        

        private async Task Initialise()
        {
            // The list starts empty so that GetPortLocationType can append to it. If the load
            // fails or is cancelled, the list is still non-null.
            PortLocTypeList = new List<PosActivityType>();
            // Any earlier token is released first. The new token is shared by both loads, so
            // cancelling it stops whichever load is still running.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // A failed country load is swallowed here so the location types still load.
                await GetCountry(token);
            }
            catch (Exception)
            {
                // Countries stay unloaded; location types are still loaded below.
            }

            await GetPortLocationType(token);
            // Preselection happens only when a type id was supplied. SingleOrDefault gives null
            // when no type has that id and throws if more than one does.
            if (PortLocTypeList != null && PortLocTypeList.Any() && PlaIdLocationType != null)
            {
                SelectedLocationType = PortLocTypeList.Where(x => x.Id == PlaIdLocationType).SingleOrDefault();
            }
        }

        private async Task GetCountry(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                List<CountryDetails> countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
                // A null or empty reply becomes an empty list. If the call is cancelled, Countries
                // keeps whatever it held before.
                Countries = countries != null && countries.Any() ? countries.ToList() : new List<CountryDetails>();
            }
            catch (OperationCanceledException)
            {
                //no-op
            }
            finally
            {
                RemoveIsBusy();
            }

            if (Countries != null && Countries.Any())
            {                
                // Uses string equality on CntId. For example, CountryId "411" selects the country
                // with CntId "411". A null CountryId selects the first country whose CntId is
                // null, and no match leaves the selection null.
                SelectedCountry = Countries.FirstOrDefault(x => x.CntId == CountryId);
            }
        }

        private void TabChanged()
        {
            // Clears the selection in both tabs and in SelectedItem, so a pick made on the tab
            // being left is not carried over.
            if (PortLookupVesselPosition != null)
            {
                PortLookupVesselPosition.SelectedItem = null;
            }
            if (PortList != null)
            {
                PortList.SelectedItem = null;
            }
            SelectedItem = null;
        }

        private async Task GetPortLocationType(CancellationToken token)
        {
            List<PosActivityType> activityTypeList = null;
            AddIsBusy();

            try
            {
                activityTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosActivityType(PosActivityTypeLookupCode.PortLocationType, token);
            }
            catch (OperationCanceledException)
            {
                // no-op;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Types are added only when the service returned some. On cancellation the list stays
            // as Initialise left it.
            if (activityTypeList != null && activityTypeList.Any())
            {
                // The list is replaced rather than filled in place, so a property change is
                // raised for PortLocTypeList here.
                PortLocTypeList = PortLocTypeList.Concat(activityTypeList).ToList();
            }
        }
        #endregion

        #region Overriden Methods

        public override void Cleanup()
		{
            // Clear the events
            if (OnSelectedPortChanged != null)
            {
                // Handlers and commands are released first so that nothing bound to this dialog
                // calls back while the rest is torn down.
                OnSelectedPortChanged = null;
            }

            // Clear the commands
            if (_portTabChangedCommand != null)
            {
                _portTabChangedCommand = null;
            }

            if (_selectCommand != null)
            {
                _selectCommand = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }
            // Remove usercontrol viewmodel properties
            if (PortList != null)
            {
                // The handler is detached before the reference is dropped. The list view model
                // itself is not cleaned up here.
                PortList.OnSelectedItemChange -= OnSelectedPortChange;
                PortList = null;
            }

            if (SelectedItem != null)
            {
                SelectedItem = null;
            }

            if(_selectedCountry != null)
            {
                // The field is cleared directly, so no change notification is raised for
                // SelectedCountry and no CanExecute is raised for Search.
                _selectedCountry = null;
            }

            // Free vesselpositioncontrolviewmodel
            if (_portLookupVesselPosition != null)
            {
                _portLookupVesselPosition.ItemSelected -= PortLookupVesselPositionOnItemSelected;
                // Unlike the port list, the vessel-position view model is also cleaned up, after
                // its handler is removed.
                _portLookupVesselPosition.Cleanup();
                _portLookupVesselPosition = null;
            }
            if (PortLocTypeList != null)
            {
                PortLocTypeList.Clear();
                PortLocTypeList = null;
            }

            base.Cleanup();
		}
		#endregion

        private void OnSelectedPortChange()
        {
            // Called through the preview list's OnSelectedItemChange event so that SelectCommand's
            // enabled state follows the list's selection.
            RaiseCustomCommandChanged();
        }

	}
}
