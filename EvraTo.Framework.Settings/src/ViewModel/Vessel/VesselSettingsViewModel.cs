/*
 * Backs a vessel settings screen where a user filters fleets by site, fleet type and department,
 * picks a fleet, and moves vessels between that fleet and the vessels still available to it.
 * Construction starts loading the three filter lists, and the search command fetches the matching
 * fleets. Choosing a fleet triggers RefreshView, which loads the available vessels, the fleet
 * itself and its current vessels. Add and remove turn the user's multi-selection into request
 * objects, call the vessel service, then refresh the same way. Each service call first releases
 * the base class's current cancellation token and creates a new one, so all operations share one
 * token slot.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.ListRequests;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using EvraTo.Contracts.DtoClasses.FleetTypes.FleetVesselTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Settings.Model;

namespace EvraTo.Framework.Settings.ViewModel.Vessel
{
    public class VesselSettingsViewModel : BaseNavigationViewModel
    {
        #region properties

        /// <summary>
        /// Fleets matching the last search. SearchFleet sets this list after clearing the dependent
        /// vessel lists.
        /// </summary>
        private List<Lookup> _fleets;
        /// <summary>
        /// The fleet picked in SelectedFleet, as loaded by RefreshView.
        /// BuildSelectedAvailableVessel copies its header fields into the save request.
        /// </summary>
        private Contracts.DtoClasses.Fleet _existingFleet;
        /// <summary>
        /// Vessels that can still be added to the selected fleet, as loaded by RefreshView.
        /// </summary>
        private List<DataServices.Shared.Contracts.Common.Lookup> _availableFleet;
        /// <summary>
        /// Vessels currently in the selected fleet, taken from ExistingFleet.FleetVessels.
        /// </summary>
        private List<FleetVessel> _fleetVessel;
        private List<Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel> _existingVessels;

        private List<Lookup> _site;
        private string _selectedSite;
        
        private List<Lookup> _type;
        private string _selectedType;

        private List<Lookup> _department;
        private string _selectedDepartment;

        private Lookup _selectedFleet;
        private Lookup _selectedVessel;

        /// <summary>
        /// Bound multi-selections. The available side holds Lookup items and the existing side
        /// holds FleetVessel items, matching the casts in the two build methods.
        /// </summary>
        private ObservableCollection<object> selectedAvailableItems;
        private ObservableCollection<object> selectedExistingItems;
        /// <summary>
        /// Request object that BuildSelectedAvailableVessel rebuilds on every add.
        /// </summary>
        private Fleet SelectedAvailableVessel;
        private Fleet SelectedExistingVessel;

        public List<Lookup> Fleets
        {
            get { return _fleets; }
            set 
            {                
                Set(() => Fleets, ref _fleets, value);                
            }
        }

        public Contracts.DtoClasses.Fleet ExistingFleet
        { 
            get { return _existingFleet; }
            set { Set(() => ExistingFleet, ref _existingFleet, value); }
        }

        public List<DataServices.Shared.Contracts.Common.Lookup> AvailableFleet
        {
            get { return _availableFleet; }
            set {
                // Set raises the change only when the reference differs. The extra raise also
                // notifies bindings when the same list instance is assigned again, or when null
                // replaces null.
                Set(() => AvailableFleet, ref _availableFleet, value);
                RaisePropertyChanged(() => AvailableFleet);
            }
        }

        public List<FleetVessel> FleetVessel
        {
            get { return _fleetVessel; }
            set 
            { 
                Set(() => FleetVessel, ref _fleetVessel, value);
                RaisePropertyChanged(() => FleetVessel);
            }
        }

        public List<Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel> ExistingVessels
        {
            get { return _existingVessels; }
            set {
                Set(() => ExistingVessels, ref _existingVessels, value);
                RaisePropertyChanged(() => ExistingFleet);
            }
        }

        public List<Lookup> Site
        {
            get { return _site; }
            set { Set(() => Site, ref _site, value); }
        }
        /// <summary>
        /// Site, type and department are held as strings and passed unchanged into the fleet search
        /// request. Nothing here requires them to be chosen before searching.
        /// </summary>
        public string SelectedSite
        {
            get { return _selectedSite; }
            set { Set(() => SelectedSite, ref _selectedSite, value); }
        }

        public List<Lookup> Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }
        public string SelectedType
        {
            get { return _selectedType; }
            set { Set(() => SelectedType, ref _selectedType, value); }
        }

        public List<Lookup> Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }
        public string SelectedDepartment
        {
            get { return _selectedDepartment; }
            // Set returns true only on a real change, so the search command's can-execute state is
            // re-queried once per department change.
            set { if (Set(() => SelectedDepartment, ref _selectedDepartment, value)) { CustomRaiseCommandChanges(); } }
        }

        public Lookup SelectedFleet
        {
            get { return _selectedFleet; }
            // A changed fleet reloads both vessel lists through RefreshView. That call is async
            // void and is not awaited, so the setter returns before loading ends.
            set { if (Set(() => SelectedFleet, ref _selectedFleet, value)) { OnSelectedFleetChanged(); } }
        }

        public Lookup SelectedVessel
        {
            get { return _selectedVessel; }
            set { if (Set(() => SelectedVessel, ref _selectedVessel, value)) { ; } }
        }

        /// <summary>
        /// This weird collection is for not to send all items on the list
        /// only selected'
        /// </summary>
        public ObservableCollection<object> SelectedAvailableItems
        {
            get  
            {
                return selectedAvailableItems;
            }
            set 
            { 
                // Subscribes to each newly assigned collection, and a replaced collection keeps
                // its handler. Assigning null throws NullReferenceException at the subscription.
                selectedAvailableItems = value;                
                selectedAvailableItems.CollectionChanged += selectedAvailableItems_CollectionChanged;
            }
        }

        private void  selectedAvailableItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        public ObservableCollection<object> SelectedExistingItems
        {
            get
            {
                return selectedExistingItems;
            }
            set
            {
                selectedExistingItems = value;
                SelectedExistingItems.CollectionChanged += selectedExistingItems_CollectionChanged;
            }
        }

        private void selectedExistingItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }
        #endregion

        private RelayCommand _searchFleetCommand;
        /// <summary>
        /// Each command is created on first access, and the same instance is returned afterwards,
        /// so RaiseCanExecuteChanged reaches the instance the view bound to. Only the search
        /// command has a can-execute check; the other commands stay enabled.
        /// </summary>
        public RelayCommand SearchFleetCommand { get { return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet)); } }


        private RelayCommand _addToFleetCommand;
        public RelayCommand AddToFleetCommand { get { return _addToFleetCommand ?? (_addToFleetCommand = new RelayCommand(AddToFleet)); } }

        private RelayCommand _removeFromFleetCommand;
        public RelayCommand RemoveFromFleetCommand { get { return _removeFromFleetCommand ?? (_removeFromFleetCommand = new RelayCommand(RemoveFromFleet)); } }

        private RelayCommand _addNewFleetCommand;
        public RelayCommand AddNewFleetCommand { get { return _addNewFleetCommand ?? (_addNewFleetCommand = new RelayCommand(AddNewFleet)); } }

        #region constructor

        /// <summary>
        /// The dropdown load is started but not awaited. The view model is returned with Site, Type
        /// and Department still null, and they fill in one by one as the calls complete.
        /// </summary>
        public VesselSettingsViewModel() : base("Vessel Settings", "Vessel Settings", new ResourceIcon("SettingsGeometry"))
        {
            var l = FillDropdownsAsync();           
        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        private void AddNewFleet()
        {           
            // The dialog gets its own view model, which shares this screen's navigation context,
            // and is shown in the Settings context.
            AddNewFleetDialogViewModel vm = new AddNewFleetDialogViewModel(base.NavigationContext);
            base.VMService.DialogService.ShowInContext("Settings", "AddNewFleetView", vm, base.NavigationContext);
        }
        #endregion

        #region methods
        /// <summary>
        /// Builds a Fleet request from the selected available vessels, saves it with Refetch set,
        /// then reloads both lists. The save result is not inspected before the refresh.
        /// </summary>
        private async void AddToFleet()
        {
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();
            BuildSelectedAvailableVessel();
            var update = await base.VMService.DataService.VesselServiceCoreAPI.SaveFleetMaintenance(new SaveFleetMaintenanceRequest()
                {
                    Item = SelectedAvailableVessel,
                    Refetch = true
                }, cancelToken);
            
            await RefreshView();
        }

        private async void RemoveFromFleet()
        { 
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();
            // Only one FleetVessel is sent. BuildSelectedExistingVessel returns the last selected
            // item, or null when nothing is selected.
            var exisitingFleetVessel = BuildSelectedExistingVessel();
            var update = await base.VMService.DataService.VesselServiceCoreAPI.RemoveVesselFromFleet(exisitingFleetVessel, cancelToken);
            await RefreshView();
        }

        /// <summary>
        /// Copies FltId from SelectedFleet, and the vessel ids and name from each selected item.
        /// Each pass overwrites the previous result, so with items A and B selected only B's copy
        /// is returned. Items must be FleetVessel, or the foreach cast throws InvalidCastException.
        /// </summary>
        private FleetVessel BuildSelectedExistingVessel()
        {
            FleetVessel vessel = null;
            foreach (FleetVessel item in SelectedExistingItems)
            {
                vessel = new FleetVessel();
                vessel.Vessel = new Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel();

                vessel.FltId = SelectedFleet.Identifier;
                vessel.VesId = item.VesId;
                vessel.FlvId = item.FlvId;
                vessel.Vessel.VesName = item.Vessel.VesName;
            }
            return vessel;
        }

        /// <summary>
        /// Builds the add request into SelectedAvailableVessel. When AvailableFleet is null, the
        /// result is an empty Fleet with no header fields and FleetVessels unset. Otherwise the
        /// header comes from ExistingFleet, which must already be loaded, and one FleetVessel is
        /// added per selected Lookup, with VesId from Identifier and VesName from Description.
        /// Example: two selected lookups give two entries, both with SelectedFleet.Identifier as
        /// FltId and FlvId left at its default.
        /// </summary>
        private void BuildSelectedAvailableVessel()
        {
            SelectedAvailableVessel = new Fleet();
            List<FleetVessel> fleetVessel = new List<FleetVessel>();
            
            if (AvailableFleet != null)
            {
                SelectedAvailableVessel.DepId = ExistingFleet.DepId;
                SelectedAvailableVessel.FltActive = ExistingFleet.FltActive;
                SelectedAvailableVessel.FltDesc = ExistingFleet.FltDesc;
                SelectedAvailableVessel.FltId = ExistingFleet.FltId;
                SelectedAvailableVessel.FltType = ExistingFleet.FltType;
                SelectedAvailableVessel.SitId = ExistingFleet.SitId;
                SelectedAvailableVessel.FleetVessels = new List<FleetVessel>();

                foreach (Lookup item in SelectedAvailableItems)
                {
                    FleetVessel veto = new FleetVessel();
                    veto.Vessel = new Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel();

                    veto.FltId = SelectedFleet.Identifier;
                    veto.VesId = item.Identifier;                    
                    veto.Vessel.VesName = item.Description;

                    fleetVessel.Add(veto);
                }
                                
                SelectedAvailableVessel.FleetVessels = fleetVessel;
            }
        }

        #endregion

        #region methods
        private void CustomRaiseCommandChanges()
        {
            // The getter creates the command on demand, so this always refreshes the search
            // command before the base class refreshes its own commands.
            if (SearchFleetCommand != null)
            {
                SearchFleetCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler changed = (this.PropertyChanged);
            if (changed != null)
                changed(this, args);
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private async Task FillDropdownsAsync()
        {      
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally below, so the busy count is lowered on any
            // outcome.
            base.AddIsBusy();
            
            try
            {
                // The three lists load one after another. If cancellation interrupts the sequence,
                // lists already loaded stay set and the later ones keep their earlier values.
                Site = await base.VMService.DataService.SSSharedAPI.GetAllOfficeSites(cancelToken);
                Type = await base.VMService.DataService.VesselServiceCoreAPI.GetFleetTypes(cancelToken);
                Department = await base.VMService.DataService.SSSharedAPI.GetAllOfficeDepartments(cancelToken);
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy(); 
            }
        }
        #endregion

        #region bool

        private bool CanSearchFleet()
        {
            // The search runs with whatever filter values are set, including unset ones.
            return true;
        }
        #endregion

        #region property set events

        private async void SearchFleet()
        {
            if (CanSearchFleet())
            {
                // Clears the vessel lists before the request, so lists from the previous fleet are
                // not shown beside the new fleet list. SelectedFleet is left as it is.
                AvailableFleet = null;
                FleetVessel = null;

                base.ReleaseCurrentCancelationToken();
                var cancelToken = base.CreateCurrentCancelationToken();

                Fleets = await base.VMService.DataService.VesselServiceCoreAPI.GetFleetsBySiteAndType(new GetFleetsBySiteAndTypeRequest() 
                                                                                            { SiteId = SelectedSite, FleetTypeId = SelectedType ,DepartmentId = SelectedDepartment}, cancelToken);

                // A null result also clears ExistingFleet, while an empty list leaves it
                // unchanged.
                if (Fleets == null)
                {
                  AvailableFleet = null;       
                  ExistingFleet = null;
                }
            }
        }
        private async void OnSelectedFleetChanged()
        {
            await RefreshView();
        }

        /// <summary>
        /// To refresh the dropdown list view
        /// Both existing and available
        /// </summary>
        /// <returns></returns>
        private async Task RefreshView()
        {
            // Busy is raised before the token is replaced, and it is lowered in the finally below
            // whatever the outcome; a cancelled refresh is ignored.
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();

            try
            {
                // With no fleet selected, nothing is loaded and the previous lists stay.
                // AvailableFleet is always replaced, but FleetVessel changes only when
                // GetFleetById returns a fleet, so a null result leaves the old vessel list shown.
                if (SelectedFleet != null)
                {
                    AvailableFleet = await base.VMService.DataService.VesselServiceCoreAPI.GetFleetAvailableVessels(SelectedFleet.Identifier, cancelToken);
                    ExistingFleet = await base.VMService.DataService.VesselServiceCoreAPI.GetFleetById(SelectedFleet.Identifier,cancelToken);
                    if (ExistingFleet != null) FleetVessel = ExistingFleet.FleetVessels;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }  
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}
