/*
 * Prepares the propulsion step of the engine log book setup. From the vessel's system area
 * attributes and its available components, it picks or creates the propulsion view model held in
 * the shared setup data. It then fills the dropdown lists of engines, cylinders, air coolers,
 * turbochargers, thrusters and propellers. The runtime constructor stores the attributes, assigns
 * the shared data and calls OnSelected, which first runs AssignPropulsionDetails to configure the
 * propulsion view model for the engine type and then builds the lists, each filtered by a system
 * area id that FetchDynamicSystemAreaId resolves from an enumeration name. Saved selections are
 * then swapped for the matching list instances by ComponentId. CreateValidationForDropdown and
 * Validate check the result, and Cleanup releases the lists and the shared data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    /// <summary>
    /// Class to hold propulsion detail of motor engine
    /// </summary>
    public class PropulsionViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// Vessel system area attributes. FetchDynamicSystemAreaId maps an enumeration key name to
        /// the AttributeValue of the entry with that Name, and every component filter in OnSelected
        /// depends on it, so it has to be set before OnSelected runs.
        /// </summary>
        private List<VesselAttributeSpecific> _componentList = null;
        /// <summary>
        /// Shared setup data passed in by the caller. It holds the selected propulsion view model
        /// that this class creates or configures, and Cleanup also cleans it up.
        /// </summary>
        SetupEngineLogBookDataViewModel _sharedData;
        /// <summary>
        /// Written directly by AssignPropulsionDetails, which bypasses the Set call and so raises
        /// no change notification for Title.
        /// </summary>
        private string _title = null;
        private bool _isViewVisible;
        private List<LocationType> _locationTypeList;
        private bool _isSteamPropulsionAvailable;
        /// <summary>
        /// Dropdown sources for the main engine mappings; they are filled in OnSelected according
        /// to the propulsion type and may stay null for types that do not use them.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _engineComponentList = null;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _cylinderComponentList = null;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _airCoolersComponentList = null;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _turbochargerComponentList = null;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _thrusterComponentList = null;
        /// <summary>
        /// Holds fixed-pitch and variable-pitch propeller components together. Saved propeller
        /// selections are rebound to these instances, while the propulsion view model receives
        /// separate copies built from the same entities.
        /// </summary>
        private List<SearchComponentsResponseViewModel> _completeAvaialablePropellerComponentList;
        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// To pass collection of engine log book forms
        /// </summary>
        public SetupEngineLogBookDataViewModel SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }

        /// <summary>
        ///  View title
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// Property to check whether view visible or not
        /// </summary>
        public bool IsViewVisible
        {
            get { return _isViewVisible; }
            set { Set(() => IsViewVisible, ref _isViewVisible, value); }
        }

        /// <summary>
        ///  List of location types
        /// </summary>
        public List<LocationType> LocationTypeList
        {
            get { return _locationTypeList; }
            set { Set(() => LocationTypeList, ref _locationTypeList, value); }
        }

        /// <summary>
        /// Is Steam Propulsion Available
        /// </summary>
        public bool IsSteamPropulsionAvailable
        {
            get { return _isSteamPropulsionAvailable; }
            set
            {
                Set(() => IsSteamPropulsionAvailable, ref _isSteamPropulsionAvailable, value);
                // The value is mirrored into SharedData only when SharedData is present. In the
                // design-time constructor this property is set before SharedData exists, so
                // nothing is mirrored there.
                if (SharedData != null)
                {
                    SharedData.IsSteamPropulsionAvailable = _isSteamPropulsionAvailable;
                    // Turning steam propulsion on clears the diesel-electric flag, while turning
                    // it off leaves that flag as it is. That is why the diesel-electric branch of
                    // AssignPropulsionDetails sets the flag itself after calling this setter.
                    if (_isSteamPropulsionAvailable)
                    {
                        SharedData.IsDieselElectricSelected = false;
                    }
                }

            }
        }

        /// <summary>
        /// Gets and Sets EngineComponentList
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> EngineComponentList
        {
            get { return _engineComponentList; }
            set { Set(() => EngineComponentList, ref _engineComponentList, value); }
        }

        /// <summary>
        /// Gets and Sets CylinderComponentList
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> CylinderComponentList
        {
            get { return _cylinderComponentList; }
            set { Set(() => CylinderComponentList, ref _cylinderComponentList, value); }
        }

        /// <summary>
        /// Gets and Sets AirCoolersComponentList
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> AirCoolersComponentList
        {
            get { return _airCoolersComponentList; }
            set { Set(() => AirCoolersComponentList, ref _airCoolersComponentList, value); }
        }

        /// <summary>
        /// Gets and Sets TurbochargerComponentList
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> TurbochargerComponentList
        {
            get { return _turbochargerComponentList; }
            set { Set(() => TurbochargerComponentList, ref _turbochargerComponentList, value); }
        }

        /// <summary>
        /// Gets and Sets ThrusterComponentList
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ThrusterComponentList
        {
            get { return _thrusterComponentList; }
            set { Set(() => ThrusterComponentList, ref _thrusterComponentList, value); }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PropulsionViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="raiseCommandChangesAction">The action to invoke to re-evaluate the state of the command.</param>
        /// <param name="sharedData">The shared setup data.</param>
        /// <param name="availableComponentList">The components available on the vessel.</param>
        /// <param name="componentList">The system area attributes of the vessel.</param>
        public PropulsionViewModel(INavigationContext context, Action raiseCommandChangesAction, SetupEngineLogBookDataViewModel sharedData, List<SearchComponentsResponse> availableComponentList, List<VesselAttributeSpecific> componentList)
        {
            // Stored first because FetchDynamicSystemAreaId reads it while OnSelected builds the
            // component lists.
            _componentList = componentList;
            // Fixed set of seven location types offered by the view, in this order.
            LocationTypeList = new List<LocationType>
            {
                LocationType.Shipyard,
                LocationType.Travelling,
                LocationType.Anchored,//Port
                LocationType.Mooring,//Port
                LocationType.Drifting,
                LocationType.Aground,
                LocationType.Towing
                
            };

            // A null EngineComponentList is the condition under which OnSelected builds the
            // component lists, so it is cleared before that call.
            EngineComponentList = null;

            // SharedData has to be assigned before OnSelected, which reads the propulsion type and
            // the selected propulsion view model from it.
            SharedData = sharedData;
            OnSelected(availableComponentList);
        }

        /// <summary>
        /// Initializes a new instance with design time data.
        /// </summary>
        public PropulsionViewModel()
        {
            // Outside design mode this constructor leaves every member unset. The sample values
            // only give the designer a motor engine with a fixed propeller, flow meters and two
            // gear boxes to render.
            if (IsInDesignMode)
            {
                IsSteamPropulsionAvailable = false;
                SharedData = new SetupEngineLogBookDataViewModel();
                SharedData.SelectedPropulsionViewModel = new MotorEngineViewModel();
                SharedData.SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.Fixed;
                SharedData.SelectedPropulsionViewModel.IsFlowMeterAvailable = true;
                SharedData.SelectedPropulsionViewModel.IsCommonFlowMeterAvailable = true;
                SharedData.SelectedPropulsionViewModel.IsGearBoxAvailable = true;
                SharedData.SelectedPropulsionViewModel.GearBoxCount = 2;
            }
        }

        #endregion Constructor

        /// <summary>
        ///  To Create validation check from drop downs validation
        /// </summary>
        public bool CreateValidationForDropdown()
        {
            // Checks that each required dropdown has a selection, showing an info alert for the
            // first blank one in a section, and returns false when any is blank. Example: a main
            // engine with CylinderCount 6 and a cylinder mapping whose ComponentDetail is null
            // raises the cylinder alert and ends the cylinder loop; the returnValue guards then
            // skip the air cooler, turbocharger and propeller checks.
            bool returnValue = true;
            // Main engine checks apply only to a MotorEngineViewModel with MainEngineCount above
            // zero and a non-empty engine list. Steam and diesel-electric propulsion go straight
            // to the propeller check.
            if (returnValue && SharedData != null && SharedData.SelectedPropulsionViewModel is MotorEngineViewModel && (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount > 0 && (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList != null && (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList.Any())
            {
                foreach (var eachMainEngine in (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList)
                {
                    // A main engine without a component ends the whole engine loop, because this
                    // break leaves the outer foreach.
                    if (eachMainEngine.Component == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Main engine detail in Propulsion cannot be blank.");
                        returnValue = false;
                        break;
                    }
                    // Sub-component mappings are checked only when their count is above zero. A
                    // break inside these inner loops leaves only that inner loop, and the
                    // returnValue guards skip the sections that follow within the same engine.
                    if (returnValue && eachMainEngine.CylinderCount > 0 && eachMainEngine.CylinderMappingCollection != null && eachMainEngine.CylinderMappingCollection.Any())
                    {
                        foreach (var eachCylinder in eachMainEngine.CylinderMappingCollection)
                        {
                            if (eachCylinder.ComponentDetail == null)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Cylinder detail in Propulsion cannot be blank.");
                                returnValue = false;
                                break;
                            }

                        }
                    }
                    if (returnValue && eachMainEngine.AirCoolersCount > 0 && eachMainEngine.AirCoolersMappingCollection != null && eachMainEngine.AirCoolersMappingCollection.Any())
                    {
                        foreach (var eachAirCooler in eachMainEngine.AirCoolersMappingCollection)
                        {
                            if (eachAirCooler.ComponentDetail == null)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Air cooler detail in Propulsion cannot be blank.");
                                returnValue = false;
                                break;
                            }
                        }
                    }
                    if (returnValue && eachMainEngine.TurboChargersCount > 0 && eachMainEngine.TurboChargerMappingCollection != null && eachMainEngine.TurboChargerMappingCollection.Any())
                    {
                        foreach (var eachTurboCharger in eachMainEngine.TurboChargerMappingCollection)
                        {
                            if (eachTurboCharger.ComponentDetail == null)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Turbo charger detail in Propulsion cannot be blank.");
                                returnValue = false;
                                break;
                            }
                        }
                    }
                }
            }
            // The propeller check runs for every propulsion type, but only when every earlier
            // check passed and PropellerCount is above zero.
            if (returnValue && SharedData != null && SharedData.SelectedPropulsionViewModel != null && SharedData.SelectedPropulsionViewModel.PropellerCount > 0 && SharedData.SelectedPropulsionViewModel.PropellerPitchCollection != null && SharedData.SelectedPropulsionViewModel.PropellerPitchCollection.Any())
            {
                foreach (var eachPropellerPitch in SharedData.SelectedPropulsionViewModel.PropellerPitchCollection)
                    if (eachPropellerPitch.Component == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Propeller equipment detail in Propulsion cannot be blank.");
                        returnValue = false;
                        break;
                    }
            }
            return returnValue;
        }


        /// <summary>
        /// perform validation
        /// </summary>
        public override bool Validate()
        {
            bool returnValue = true;
            if (SharedData != null && SharedData.SelectedPropulsionViewModel != null)
            {
                // The propulsion view model's Validate is called before the && operator, so it
                // always runs and raises its own errors even when other checks fail.
                returnValue = SharedData.SelectedPropulsionViewModel.Validate() && returnValue;
            }

            // base.Validate also sits before the && operator, so it runs regardless of the
            // propulsion result and both sets of validation messages surface together.
            return base.Validate() && returnValue;

        }

        /// <summary>
        ///  To handle on propulsion enabled event
        /// </summary>
        void OnSelected(List<SearchComponentsResponse> availableComponentList)
        {
            // Configures the propulsion view model, then builds the dropdown lists from the
            // available components and rebinds saved selections to them, but only while
            // EngineComponentList is still null. The runtime constructor calls it after SharedData
            // is set.
            if (SharedData != null)
            {
                //Assign propulsion on the basis of propulsion type
                AssignPropulsionDetails();
            }
            //Create engine component list only once for all the engine
            if (EngineComponentList == null)
            {

                // Each kept SearchComponentsResponse is wrapped in a new
                // SearchComponentsResponseViewModel tied to this view model's NavigationContext.
                if (availableComponentList != null && availableComponentList.Any())
                {
                    // Keeps propellers of both pitch kinds. Example: a component whose
                    // SystemAreaId equals the id resolved for VariablePitchPropeller is kept
                    // alongside the fixed-pitch ones.
                    _completeAvaialablePropellerComponentList = availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.FixedPitchPropeller) || x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.VariablePitchPropeller)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)).ToList();

                    //ONLY THRUSTER IN COMPLETE LIST
                    ThrusterComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.Thruster)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));

                    // The engine, cylinder, air cooler and turbocharger lists depend on the
                    // propulsion type. Slow and medium speed motors get all four from their own
                    // system areas, steam and gas turbines get only an engine list, and
                    // diesel-electric gets none of them here.
                    if (SharedData.SelectedPropulsionViewModel != null)
                    {
                        if (SharedData.PropulsionType == EngineType.SlowSpeedMotor)
                        {
                            EngineComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogBookEngineType>(EngineLogBookEngineType.MotorSlowSpeed)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.SlowSpeedCylinders)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.SlowSpeedScavengeAirCooler)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.SlowSpeedTurboCharger)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                        }
                        if (SharedData.PropulsionType == EngineType.MediumSpeedMotor)
                        {
                            EngineComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogBookEngineType>(EngineLogBookEngineType.MotorMediumSpeed)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.MediumSpeedCylinders)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.MediumSpeedScavengeAirCooler)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                            TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.MediumSpeedTurboCharger)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                        }
                        if (SharedData.PropulsionType == EngineType.SteamTurbine || SharedData.PropulsionType == EngineType.GasTurbine)
                        {
                            // Gas turbine engines are drawn from the same steam system area as
                            // steam turbines.
                            EngineComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogBookEngineType>(EngineLogBookEngineType.Steam)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext)));
                        }
                    }
                }
                //Assin main engines detail 
                if (SharedData.SelectedPropulsionViewModel != null && (SharedData.PropulsionType == EngineType.SlowSpeedMotor || SharedData.PropulsionType == EngineType.MediumSpeedMotor) && SharedData.SelectedPropulsionViewModel is MotorEngineViewModel && (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList != null && (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList.Any())
                {

                    // Saved engine selections are rebound only for slow and medium speed motors.
                    // Each saved object is replaced by the list item with the same ComponentId, so
                    // the selection refers to an item the dropdown offers; when no item matches,
                    // the saved object is kept unchanged.
                    foreach (var engineDetail in (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList)
                    {
                        //EngineComponentList
                        if (engineDetail.Component != null && !string.IsNullOrEmpty(engineDetail.Component.ComponentId))
                        {
                            // FirstOrDefault takes the first match, so duplicate ComponentIds in
                            // the list resolve to the earliest item.
                            var sm = EngineComponentList.Where(x => x.ComponentId == engineDetail.Component.ComponentId).FirstOrDefault();
                            if (sm != null)
                            {
                                engineDetail.Component = sm;

                            }
                        }
                        //CylinderComponentList
                        if (engineDetail.CylinderMappingCollection != null && engineDetail.CylinderMappingCollection.Any())
                        {
                            // Cylinder, air cooler and turbocharger mappings follow the same
                            // ComponentId rebinding, each against its own list, and skip entries
                            // whose detail or ComponentId is empty.
                            foreach (var cylinderDetail in engineDetail.CylinderMappingCollection)
                            {
                                if (cylinderDetail.ComponentDetail != null && !string.IsNullOrEmpty(cylinderDetail.ComponentDetail.ComponentId))
                                {
                                    var sm = CylinderComponentList.Where(x => x.ComponentId == cylinderDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                    if (sm != null)
                                    {
                                        cylinderDetail.ComponentDetail = sm;

                                    }
                                }

                            }
                        }
                        //AirCoolersComponentList
                        if (engineDetail.AirCoolersMappingCollection != null && engineDetail.AirCoolersMappingCollection.Any())
                        {
                            foreach (var airCoolerDetail in engineDetail.AirCoolersMappingCollection)
                            {
                                if (airCoolerDetail.ComponentDetail != null && !string.IsNullOrEmpty(airCoolerDetail.ComponentDetail.ComponentId))
                                {
                                    var sm = AirCoolersComponentList.Where(x => x.ComponentId == airCoolerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                    if (sm != null)
                                    {
                                        airCoolerDetail.ComponentDetail = sm;

                                    }
                                }
                            }
                        }
                        //TurboChargerMappingCollection
                        if (engineDetail.TurboChargerMappingCollection != null && engineDetail.TurboChargerMappingCollection.Any())
                        {
                            foreach (var turboChargerDetail in engineDetail.TurboChargerMappingCollection)
                            {
                                if (turboChargerDetail.ComponentDetail != null && !string.IsNullOrEmpty(turboChargerDetail.ComponentDetail.ComponentId))
                                {
                                    var sm = TurbochargerComponentList.Where(x => x.ComponentId == turboChargerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                    if (sm != null)
                                    {
                                        turboChargerDetail.ComponentDetail = sm;

                                    }
                                }
                            }
                        }
                    }
                }
                //Assign propeller details
                if (SharedData.SelectedPropulsionViewModel != null)
                {
                    // Stays null when there are no propeller components, and that null is still
                    // handed to the propulsion view model below.
                    List<SearchComponentsResponseViewModel> propellerComponentList = null;
                    if (_completeAvaialablePropellerComponentList != null && _completeAvaialablePropellerComponentList.Any())
                    {
                        //NEW getter isn't changing the INotify instance hence child items are same data
                        propellerComponentList = _completeAvaialablePropellerComponentList.Select(x => new SearchComponentsResponseViewModel(x.Entity, this.NavigationContext, false)).ToList();
                        // Each copy is tagged with the key name of its pitch kind. A copy whose
                        // SystemAreaId matches neither resolved id keeps the category name it was
                        // built with.
                        propellerComponentList.ForEach(x =>
                        {
                            if (x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.FixedPitchPropeller))
                                x.EquipmentCategoryName = EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab.FixedPitchPropeller);
                            else if (x.SystemAreaId == FetchDynamicSystemAreaId<EngineLogbookPropulsionTab>(EngineLogbookPropulsionTab.VariablePitchPropeller))
                                x.EquipmentCategoryName = EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab.VariablePitchPropeller);
                        });
                    }
                    // The full propeller list is handed over first, then the current list is set
                    // for SelectedPropellerType. AssignPropulsionDetails sets that type to Fixed
                    // whenever it creates the propulsion view model.
                    SharedData.SelectedPropulsionViewModel.SetAvailablePropellerComponentList(propellerComponentList);
                    SharedData.SelectedPropulsionViewModel.SetCurrentPropellerComponentList(SharedData.SelectedPropulsionViewModel.SelectedPropellerType);
                    // Saved propeller selections are rebound to instances from the complete list,
                    // not to the copies made above. Without the complete list, no rebinding takes
                    // place.
                    if (SharedData.SelectedPropulsionViewModel.PropellerPitchCollection != null && _completeAvaialablePropellerComponentList != null)
                    {

                        foreach (var propellerDetail in SharedData.SelectedPropulsionViewModel.PropellerPitchCollection)
                        {
                            if (propellerDetail.Component != null && !string.IsNullOrEmpty(propellerDetail.Component.ComponentId))
                            {
                                //E.g equipment name stays "AAAA" and categeory sets from FIXED to VARIABLE so salient mark this instance as dirty
                                //To-keep replacement in Mapping save list 
                                var propellerObject = _completeAvaialablePropellerComponentList.Where(x => x.ComponentId == propellerDetail.Component.ComponentId).FirstOrDefault();
                                if (propellerObject != null)
                                {
                                    propellerDetail.Component = propellerObject;
                                }
                            }
                        }
                    }
                }
                // Saved data suppuse to show in UI
                if (SharedData.SelectedPropulsionViewModel != null && SharedData.SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null)
                {
                    // Thruster selections are rebound against ThrusterComponentList, which holds
                    // every thruster component whatever the propulsion type.
                    foreach (var thrusterDetail in SharedData.SelectedPropulsionViewModel.SelectedThrusterTypeCollection)
                    {
                        if (thrusterDetail.Component != null && !string.IsNullOrEmpty(thrusterDetail.Component.ComponentId))
                        {
                            var sm = ThrusterComponentList.Where(x => x.ComponentId == thrusterDetail.Component.ComponentId).FirstOrDefault();
                            if (sm != null)
                            {
                                thrusterDetail.Component = sm;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To fetch system area id of provided system area name
        /// </summary>
        /// <typeparam name="T">The enumeration type of the system area name.</typeparam>
        /// <param name="systemAreaName">The system area name.</param>
        /// <returns>The system area id, or null when not found.</returns>
        string FetchDynamicSystemAreaId<T>(T systemAreaName) where T : struct, IConvertible
        {
            // The enumeration value becomes its key name through EnumsHelper.GetKeyValue and is
            // matched against each attribute's Name; the first match's AttributeValue is the id.
            // With no attribute list or no matching Name the result is null, and a filter
            // comparing SystemAreaId with it keeps only components whose SystemAreaId is null.
            if (_componentList != null && _componentList.Any(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)))
                return _componentList.FirstOrDefault(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)).AttributeValue;
            return null;
        }

        /// <summary>
        /// To assgin main engine detail based on Propulsion Type
        /// </summary>
        void AssignPropulsionDetails()
        {
            // Chooses by SharedData.PropulsionType: steam and gas turbines share
            // SteamEngineViewModel, diesel-electric gets DieselElectricEngineViewModel, and every
            // other type falls to the motor branch. An existing SelectedPropulsionViewModel is
            // reused whatever its class, and only a newly created one gets Fixed as its propeller
            // type. SharedData must be non-null, which OnSelected checks before calling.
            if (SharedData.PropulsionType == EngineType.SteamTurbine || SharedData.PropulsionType == EngineType.GasTurbine)
            {
                if (SharedData.SelectedPropulsionViewModel == null)
                {
                    SharedData.SelectedPropulsionViewModel = new SteamEngineViewModel(this.NavigationContext, SharedData.SetMainEngineCommonDetails, SharedData.SetPropellerDetails, SharedData.SetThrusterDetails);
                    SharedData.SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.Fixed;
                }
                // Setting this to true also pushes the flag into SharedData and clears
                // IsDieselElectricSelected through the property setter.
                IsSteamPropulsionAvailable = true;
                // Any type reaching this branch other than SteamTurbine gets the gas turbine
                // title.
                _title = SharedData.PropulsionType == EngineType.SteamTurbine ? "Steam Propulsion" : "Gas Tubine Propulsion";
                // Turbine propulsion turns the auxiliary boiler option off, whereas the
                // diesel-electric and motor branches set it to true.
                SharedData.SelectedPropulsionViewModel.IsAuxBoilerAvailable = false;
            }
            else if (SharedData.PropulsionType == EngineType.DieselElectric)
            {
                // Runs before IsDieselElectricSelected is set below. With false, the setter leaves
                // the diesel-electric flag alone, so the later assignment stands.
                IsSteamPropulsionAvailable = false;
                _title = "Diesel Electric Propulsion";
                if (SharedData.SelectedPropulsionViewModel == null)
                {
                    SharedData.SelectedPropulsionViewModel = new DieselElectricEngineViewModel(this.NavigationContext, SharedData.SetMainEngineCommonDetails, SharedData.SetPropellerDetails, SharedData.SetThrusterDetails);
                    SharedData.SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.Fixed;
                }
                //Set other details
                SharedData.SelectedPropulsionViewModel.IsAuxBoilerAvailable = true;
                // Diesel-electric allows a variable propeller count and an enabled gear box.
                SharedData.SelectedPropulsionViewModel.IsPropellerCountFixed = false;
                SharedData.SelectedPropulsionViewModel.IsGearBoxEnable = true;
                SharedData.IsDieselElectricSelected = true;
            }
            //Motor engine
            else
            {
                IsSteamPropulsionAvailable = false;
                if (SharedData.SelectedPropulsionViewModel == null)
                {
                    SharedData.SelectedPropulsionViewModel = new MotorEngineViewModel(this.NavigationContext, SharedData.SetMainEngineCommonDetails, SharedData.SetPropellerDetails, SharedData.SetThrusterDetails, SharedData.SetMainEngineOtherDetails, SharedData.SetMainEngineEquipmentDetails);
                    SharedData.SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.Fixed;
                }
                //Set other details
                SharedData.SelectedPropulsionViewModel.IsAuxBoilerAvailable = true;
                // Slow speed motors lock the propeller count and type and switch the gear box off,
                // both through the flags and through SetGearBoxAvailable. Any other motor type
                // takes the medium speed settings.
                if (SharedData.PropulsionType == EngineType.SlowSpeedMotor)
                {
                    _title = "Motor Propulsion (Slow Speed)";
                    SharedData.SelectedPropulsionViewModel.IsPropellerCountFixed = true;
                    SharedData.SelectedPropulsionViewModel.IsPropellerTypeReadOnly = true;
                    SharedData.SelectedPropulsionViewModel.IsGearBoxEnable = false;
                    SharedData.SelectedPropulsionViewModel.IsGearBoxAvailable = false;
                    SharedData.SelectedPropulsionViewModel.SetGearBoxAvailable(false);
                }
                else
                {
                    _title = "Motor Propulsion (Medium Speed)";
                    SharedData.SelectedPropulsionViewModel.IsPropellerCountFixed = false;
                    SharedData.SelectedPropulsionViewModel.IsGearBoxEnable = true;
                }

                SharedData.IsDieselElectricSelected = false;
            }
            // Applied in every branch so the propulsion view model knows its engine type. The time
            // slot that follows is read from the saved setup answer whose id is the TimeSlot key,
            // and becomes null when no such answer exists.
            SharedData.SelectedPropulsionViewModel.SelectedPropulsionType = SharedData.PropulsionType;

            //To get existing value
            SharedData.SelectedPropulsionViewModel.SelectedTimeSlotType = SharedData.EntityCollection != null && SharedData.EntityCollection.Any(x => x.EngineLogBookSetupId == EngineLogBookSetup.TimeSlot.GetKeyValue()) ? SharedData.EntityCollection.FirstOrDefault(x => x.EngineLogBookSetupId == EngineLogBookSetup.TimeSlot.GetKeyValue()).SetupAnswer.GetEnumById<TimeSlotType>() : null;

            //To reset the props changed event or Not-Dirty flag
            if (SharedData.SelectedPropulsionViewModel != null)
            {
                // Clearing the dirty state last keeps the defaults and flags set above from
                // counting as unsaved user changes. Any setting added to this method must come
                // before these calls.
                SharedData.SelectedPropulsionViewModel.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }
        #region Destructor

        /// <summary>
        /// To clear the collections
        /// </summary>
        public override void Cleanup()
        {
            // Releases what this view model holds. Each component collection first cleans up its
            // items, then itself, and every field is nulled so a repeated Cleanup skips it.
            if (_locationTypeList != null)
            {
                _locationTypeList.Clear();
                _locationTypeList = null;
            }
            if (_engineComponentList != null)
            {
                _engineComponentList.CleanupItems();
                _engineComponentList.Cleanup();
                _engineComponentList = null;
            }
            if (_cylinderComponentList != null)
            {
                _cylinderComponentList.CleanupItems();
                _cylinderComponentList.Cleanup();
                _cylinderComponentList = null;
            }
            if (_airCoolersComponentList != null)
            {
                _airCoolersComponentList.CleanupItems();
                _airCoolersComponentList.Cleanup();
                _airCoolersComponentList = null;
            }
            if (_turbochargerComponentList != null)
            {
                _turbochargerComponentList.CleanupItems();
                _turbochargerComponentList.Cleanup();
                _turbochargerComponentList = null;
            }
            if (_thrusterComponentList != null)
            {
                _thrusterComponentList.CleanupItems();
                _thrusterComponentList.Cleanup();
                _thrusterComponentList = null;
            }
            if (_sharedData != null)
            {
                // Cleanup also runs on the shared setup data passed in by the caller, not only on
                // collections this class built.
                _sharedData.Cleanup();
                _sharedData = null;
            }
            if (_componentList != null)
            {
                // Only the reference is dropped; the attribute list passed in by the caller is not
                // cleared.
                _componentList = null;
            }
            // base.Cleanup runs last, after the members of this class have been released.
            base.Cleanup();
        }
        #endregion Destructor



    }
}
