/*
 * Sets up the propulsion step of an engine log book wizard. It picks or restores an engine view
 * model for the chosen propulsion type and loads the vessel's components that the step's selectors
 * list. Settings pass through a SetupEngineLogBookDataViewModel given as sharedData: the selected
 * engine and the steam flag are copied into it when set, and AssignPropulsionDetails reads them
 * back from it. On selection, OnSelected restores the engine when none is held. Then, while
 * EngineComponentList is null, it runs three component searches in turn, splits the results into
 * per-part collections and points saved selections at the loaded items. GoNext writes the
 * selection back and asks the shared data to set its main engine fields, and Cleanup releases
 * every collection and the engine view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// Wizard step whose base title is later replaced in AssignPropulsionDetails by a title that
    /// matches the propulsion type in the shared data.
    /// </summary>
    public class PropulsionViewModel : WizardStepViewModel
    {
        #region Fields

        /// <summary>
        /// Raise event to indiacte while waiting to retrive comonents ( i.e, true or false)
        /// </summary>
        private Action<bool> _isBusyRaised;
        /// <summary>
        /// Engine view model being edited; AssignPropulsionDetails decides whether it is a motor,
        /// diesel electric or steam engine.
        /// </summary>
        private EngineViewModel _selectedPropulsionViewModel;
        private List<LocationType> _locationTypeList;
        private bool _isSteamPropulsionAvailable;
        /// <summary>
        /// Stays null until an engine search returns at least one item; OnSelected treats null as
        /// "components not loaded yet".
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _engineComponentList;
        /// <summary>
        /// Cylinder, air cooler and turbocharger lists are built only from the engine search
        /// results, and are empty collections for propulsion types other than slow or medium speed
        /// motor.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _cylinderComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _airCoolersComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _turbochargerComponentList;
        /// <summary>
        /// Built from the thruster search; it keeps its previous value when that search returns
        /// nothing.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _thrusterComponentList;
        /// <summary>
        /// Built from the propeller search; it keeps its previous value when that search returns
        /// nothing.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _propellerComponentList;

        #endregion

        #region Properties

        public EngineViewModel SelectedPropulsionViewModel
        {
            get { return _selectedPropulsionViewModel; }
            set
            {
                Set(() => SelectedPropulsionViewModel, ref _selectedPropulsionViewModel, value);
                // Copying the value into the shared data keeps the wizard's shared state on the
                // engine this step is editing. AssignPropulsionDetails writes the field directly
                // so that a value read from the shared data is not written straight back.
                if (SharedData != null) (SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel = _selectedPropulsionViewModel;
            }
        }        

        /// <summary>
        /// Location choices for the step, set to seven fixed entries in the runtime constructor.
        /// </summary>
        public List<LocationType> LocationTypeList
        {
            get { return _locationTypeList; }
            set { Set(() => LocationTypeList, ref _locationTypeList, value); }
        }

        public bool IsSteamPropulsionAvailable
        {
            get { return _isSteamPropulsionAvailable; }
            set { Set(() => IsSteamPropulsionAvailable, ref _isSteamPropulsionAvailable, value);
                // The setter does nothing more than raise the change when SharedData is null, as
                // it is in the design-time constructor.
                if (SharedData != null)
                {
                    ((SetupEngineLogBookDataViewModel)SharedData).IsSteamPropulsionAvailable = _isSteamPropulsionAvailable;
                    // Turning steam on also clears IsDieselElectricSelected in the shared data;
                    // turning it off leaves that flag as it was.
                    if (_isSteamPropulsionAvailable)
                    {
                        ((SetupEngineLogBookDataViewModel)SharedData).IsDieselElectricSelected = false;
                    }
                }
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> EngineComponentList
        {
            get { return _engineComponentList; }
            set { Set(() => EngineComponentList, ref _engineComponentList, value); }
        }        

        public SpecialisedObservableCollection<SearchComponentsResponse> CylinderComponentList
        {
            get { return _cylinderComponentList; }
            set { Set(() => CylinderComponentList, ref _cylinderComponentList, value); }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> AirCoolersComponentList
        {
            get { return _airCoolersComponentList; }
            set { Set(() => AirCoolersComponentList, ref _airCoolersComponentList, value); }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> TurbochargerComponentList
        {
            get { return _turbochargerComponentList; }
            set { Set(() => TurbochargerComponentList, ref _turbochargerComponentList, value); }
        }       


        public SpecialisedObservableCollection<SearchComponentsResponse> ThrusterComponentList
        {
            get { return _thrusterComponentList; }
            set { Set(() => ThrusterComponentList, ref _thrusterComponentList, value); }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> PropellerComponentList
        {
            get { return _propellerComponentList; }
            set { Set(() => PropellerComponentList, ref _propellerComponentList, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Runtime constructor. isBusyRaised may be null, because each call to it in OnSelected is
        /// null-checked first.
        /// </summary>
        public PropulsionViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData,Action<bool> isBusyRaised)
            : base(context, "Motor / Diesel\nElectric Propulsion", raiseCommandChangesAction, sharedData)
        {
            LocationTypeList = new List<LocationType> { LocationType.Suez, LocationType.USGC, LocationType.Panama, LocationType.Norwegian, LocationType.RENTEVIA, LocationType.OutsideRENTEVIA, LocationType.Others };
            // Null marks the components as not loaded, so the first OnSelected runs the searches.
            EngineComponentList = null;
            _isBusyRaised = isBusyRaised;
        }


        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and no
        /// command action or shared data, and fills in sample engine values only when
        /// IsInDesignMode is true.
        /// </summary>
        public PropulsionViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "Motor / Diesel\nElectric Propulsion", null, null)
        {
            if (IsInDesignMode)
            {
                IsSteamPropulsionAvailable = false;
                SelectedPropulsionViewModel = new MotorEngineViewModel();
                SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.FixedPitch;
                SelectedPropulsionViewModel.IsFlowMeterAvailable = true;
                SelectedPropulsionViewModel.IsCommonFlowMeterAvailable = true;
                SelectedPropulsionViewModel.IsGearBoxAvailable = true;
                SelectedPropulsionViewModel.GearBoxCount = 2;
            }
        }
        #endregion
        #region Interface Methods

        /// <summary>
        /// Declared async void, so the caller is not made to wait. base.OnSelected runs only after
        /// the searches and list building have finished, or at once when the components are already
        /// loaded.
        /// </summary>
        protected async override void OnSelected()
        {
            if (SharedData != null)
            {
                // Details are restored only when no engine is held, so coming back to the step
                // keeps the engine already being edited.
                if (SelectedPropulsionViewModel == null)
                {
                    AssignPropulsionDetails();
                }                    
            }

            // The load block runs again on a later selection when the engine search returned
            // nothing, because EngineComponentList is still null then.
            if (EngineComponentList == null)
            {
                string componentId = "";
                // The engine system area key comes from SelectedPropulsionType.
                // MotorPropulsionSlowSpeed maps to the MotorPropulsionMainEngine key,
                // MotorPropulsionMediumSpeed to the DieselElectricMainEngineGenerator key and
                // SteamPropulsion to the SteamEngine key. Any other type keeps the initial value.
                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionSlowSpeed)
                {
                    componentId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselComponentKeys.MotorPropulsionMainEngine);
                }
                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionMediumSpeed)
                {
                    componentId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselComponentKeys.DieselElectricMainEngineGenerator);
                }
                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.SteamPropulsion)
                {
                    componentId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselComponentKeys.SteamEngine);
                }

                // One request object carries the vessel id from the shared data and the engine
                // room log book module key. Only its SyatemAreaId is changed for the later
                // propeller and thruster searches.
                SearchComponentsRequest searchRequest = new SearchComponentsRequest
                {
                    VesselId = ((SetupEngineLogBookDataViewModel)SharedData).VesselId,
                    SyatemAreaId = componentId,
                    IsAssigned = -1,
                    IsCritical = -1,
                    ModuleId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModules.EngineRoomLogBook)
                };
                // Each of the three searches asks for page 1 only.
                PagedRequest pagerequest = new PagedRequest { PageNumber = 1 };

                List<SearchComponentsResponse> engineComponentsResponseList = null;
                List<SearchComponentsResponse> propellerComponentsResponseList = null;
                List<SearchComponentsResponse> thrusterComponentsResponseList = null;
                ReleaseCurrentCancelationToken();
                // The token obtained here is passed to all three searches.
                var token = GetCurrentCancellationToken();
                // The busy callback is raised before the first search and cleared with false after
                // the lists are built.
                if (_isBusyRaised != null) { _isBusyRaised(true); }
                try
                {
                    CorePagedRequest<SearchComponentsRequest> corePagedRequest = new Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest>(pagerequest, searchRequest);
                    // The searches are awaited one after another. SyatemAreaId is changed on the
                    // shared request before each wrapper is built and sent, so each call goes out
                    // with its own area id; keep the order of change, wrap, call.
                    PagedResponse<List<SearchComponentsResponse>> resultEngine = await VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest, token);

                    searchRequest.SyatemAreaId = "GLAS00000858"; //Propeller
                    CorePagedRequest<SearchComponentsRequest> corePagedRequest2 = new Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest>(pagerequest, searchRequest);
                    PagedResponse<List<SearchComponentsResponse>> resultPropeller = await VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest2, token);

                    searchRequest.SyatemAreaId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselComponentKeys.Thruster);
                    CorePagedRequest<SearchComponentsRequest> corePagedRequest3 = new Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest>(pagerequest, searchRequest);
                    PagedResponse<List<SearchComponentsResponse>> resultThruster = await VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest3, token);

                    // A result is kept only when the response, its Result and at least one item
                    // all exist. Otherwise the local list stays null and its collection is not
                    // rebuilt below.
                    if (resultEngine != null && resultEngine.Result != null && resultEngine.Result.Any())
                    {
                        engineComponentsResponseList = resultEngine.Result;
                    }
                    if (resultPropeller != null && resultPropeller.Result != null && resultPropeller.Result.Any())
                    {
                        propellerComponentsResponseList = resultPropeller.Result;
                    }
                    if (resultThruster != null && resultThruster.Result != null && resultThruster.Result.Any())
                    {
                        thrusterComponentsResponseList = resultThruster.Result;
                    }
                }
                catch (Exception)
                {
                    
                }

                // If any search throws, the exception is caught and lists not yet assigned stay
                // null, so the blocks below skip them. An empty or failed engine search leaves
                // EngineComponentList null, so the next OnSelected searches again.
                if (engineComponentsResponseList != null && engineComponentsResponseList.Any())
                {
                    // The engine search can return items from several system areas. Only items
                    // whose SystemAreaId equals the engine key become engine choices; the other
                    // items feed the part lists below.
                    EngineComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == componentId));
                    // The cylinder area id depends on the engine speed. For slow speed the list
                    // keeps items with GLAS00000862, for medium speed it keeps items with
                    // GLAS00000863, and for any other type it is empty.
                    if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionSlowSpeed)
                    {
                        CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000862"));
                    }
                    else if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionMediumSpeed)
                    {
                        CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000863"));
                    }
                    else
                    {
                        CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>();
                    }

                    // Air coolers follow the same pattern: GLAS00000881 for slow speed,
                    // GLAS00000882 for medium speed, and an empty list otherwise.
                    if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionSlowSpeed)
                    {
                        AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000881"));
                    }
                    else if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionMediumSpeed)
                    {
                        AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000882"));
                    }
                    else
                    {
                        AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>();
                    }

                    // Turbochargers follow the same pattern: GLAS00000889 for slow speed,
                    // GLAS00000890 for medium speed, and an empty list otherwise.
                    if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionSlowSpeed)
                    {
                        TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000889"));
                    }
                    else if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedPropulsionType == EngineType.MotorPropulsionMediumSpeed)
                    {
                        TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(engineComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000890"));
                    }
                    else
                    {
                        TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>();
                    }

                    //Set already saved item component(its because delay in loading item source of combo box).
                    //Loop main engine, cylinder, air cooler, turbocharger.
                    if(SelectedPropulsionViewModel != null && SelectedPropulsionViewModel is MotorEngineViewModel && ((SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList != null && ((SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList).Any()))
                    {
                        // Restoring runs only when the engine is a MotorEngineViewModel with at
                        // least one main engine entry. The foreach casts every entry to
                        // CylinderDetailViewModel, so the list must hold only that type.
                        foreach(CylinderDetailViewModel engineDetail in ((SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList))
                        {
                            if(engineDetail.Component != null && !String.IsNullOrEmpty(engineDetail.Component.ComponentId))
                            {
                                // The saved Component is replaced by the object in
                                // EngineComponentList with the same ComponentId, so the selection
                                // is an item of the list its selector shows. The first match wins
                                // when ids repeat. When there is no match, the saved object is
                                // kept.
                                SearchComponentsResponse selectedEngine = EngineComponentList.Where(x => x.ComponentId == engineDetail.Component.ComponentId).FirstOrDefault();
                                if(selectedEngine != null)
                                {
                                    engineDetail.Component = selectedEngine;
                                }
                            }
                            // Each cylinder mapping is matched by ComponentId against
                            // CylinderComponentList in the same way; a mapping with no
                            // ComponentDetail or an empty id is skipped.
                            if (engineDetail.CylinderMappingCollection != null && engineDetail.CylinderMappingCollection.Any())
                            {
                                foreach(ComponentDetailViewModel cylinderDetail in engineDetail.CylinderMappingCollection)
                                {
                                    if (cylinderDetail.ComponentDetail != null && !String.IsNullOrEmpty(cylinderDetail.ComponentDetail.ComponentId))
                                    {
                                        SearchComponentsResponse selectedComponent = CylinderComponentList.Where(x => x.ComponentId == cylinderDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                        if (selectedComponent != null)
                                        {
                                            cylinderDetail.ComponentDetail = selectedComponent;
                                        }
                                    }
                                }
                            }
                            // Air cooler mappings are repointed at items of
                            // AirCoolersComponentList by ComponentId.
                            if (engineDetail.AirCoolersMappingCollection != null && engineDetail.AirCoolersMappingCollection.Any())
                            {
                                foreach (ComponentDetailViewModel airCoolerDetail in engineDetail.AirCoolersMappingCollection)
                                {
                                    if (airCoolerDetail.ComponentDetail != null && !String.IsNullOrEmpty(airCoolerDetail.ComponentDetail.ComponentId))
                                    {
                                        SearchComponentsResponse selectedComponent = AirCoolersComponentList.Where(x => x.ComponentId == airCoolerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                        if (selectedComponent != null)
                                        {
                                            airCoolerDetail.ComponentDetail = selectedComponent;
                                        }
                                    }
                                }
                            }
                            // Turbocharger mappings are repointed at items of
                            // TurbochargerComponentList by ComponentId.
                            if (engineDetail.TurboChargerMappingCollection != null && engineDetail.TurboChargerMappingCollection.Any())
                            {
                                foreach (ComponentDetailViewModel turboChargerDetail in engineDetail.TurboChargerMappingCollection)
                                {
                                    if (turboChargerDetail.ComponentDetail != null && !String.IsNullOrEmpty(turboChargerDetail.ComponentDetail.ComponentId))
                                    {
                                        SearchComponentsResponse selectedComponent = TurbochargerComponentList.Where(x => x.ComponentId == turboChargerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                        if (selectedComponent != null)
                                        {
                                            turboChargerDetail.ComponentDetail = selectedComponent;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Propellers are handled after the engine block, so they still load when the
                // engine search found nothing.
                if (propellerComponentsResponseList != null && propellerComponentsResponseList.Any())
                {
                    // The propeller list keeps the searched area id GLAS00000858 plus three more
                    // fixed ids. An item from any other area is dropped even though the search
                    // returned it.
                    PropellerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(propellerComponentsResponseList.Where(x => x.SystemAreaId == "GLAS00000858" || x.SystemAreaId == "GLAS00000958" || x.SystemAreaId == "GLAS00000959" || x.SystemAreaId == "GLAS00000962"));
                    //Set already saved item component(its because delay in loading item source of combo box).
                    if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.PropellerPitchCollection != null)
                    {
                        // Each saved propeller entry with a ComponentId is repointed at the
                        // matching item of PropellerComponentList; entries with no match keep
                        // their saved object.
                        foreach (PropellerDataViewModel propellerDetail in (SelectedPropulsionViewModel.PropellerPitchCollection))
                        {
                            if (propellerDetail.Component != null && !String.IsNullOrEmpty(propellerDetail.Component.ComponentId))
                            {
                                SearchComponentsResponse selectedComponent = PropellerComponentList.Where(x => x.ComponentId == propellerDetail.Component.ComponentId).FirstOrDefault();
                                if (selectedComponent != null)
                                {
                                    propellerDetail.Component = selectedComponent;
                                }
                            }
                        }
                    }
                }
                // Thrusters load on their own too, whatever the engine and propeller results were.
                if (thrusterComponentsResponseList != null && thrusterComponentsResponseList.Any())
                {
                    // The thruster list keeps items whose area is the Thruster key that was
                    // searched or one of two fixed ids.
                    ThrusterComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(thrusterComponentsResponseList.Where(x => x.SystemAreaId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselComponentKeys.Thruster) || x.SystemAreaId == "GLAS00000973" || x.SystemAreaId == "GLAS00000974"));
                    //Set already saved item component(its because delay in loading item source of combo box).
                    if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null)
                    {
                        // Each saved thruster entry with a ComponentId is repointed at the
                        // matching item of ThrusterComponentList.
                        foreach (ThrusterDataViewModel thrusterDetail in (SelectedPropulsionViewModel.SelectedThrusterTypeCollection))
                        {
                            if (thrusterDetail.Component != null && !String.IsNullOrEmpty(thrusterDetail.Component.ComponentId))
                            {
                                SearchComponentsResponse selectedComponent = ThrusterComponentList.Where(x => x.ComponentId == thrusterDetail.Component.ComponentId).FirstOrDefault();
                                if (selectedComponent != null)
                                {
                                    thrusterDetail.Component = selectedComponent;
                                }
                            }
                        }
                    }
                }

                // This is also reached after a caught search exception, so the busy indicator is
                // cleared when a search fails.
                if (_isBusyRaised != null) { _isBusyRaised(false); }
            }
            // The base step logic runs whether or not the load block ran.
            base.OnSelected();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets saved propulsion details.
        /// </summary>
        public void AssignPropulsionDetails()
        {
            // The field is written directly, bypassing the setter, so the value read from the
            // shared data is not copied back into it; the change is raised by hand so bindings
            // still update. When the shared data holds no engine, the branches below create one
            // through the setter, which does store it in the shared data.
            _selectedPropulsionViewModel = ((SetupEngineLogBookDataViewModel)SharedData).SelectedPropulsionViewModel;
            RaisePropertyChanged(() => SelectedPropulsionViewModel);
            // Steam: a steam engine with fixed pitch propellers is created if none exists. The
            // steam flag is turned on, which through its setter also clears
            // IsDieselElectricSelected, and the auxiliary boiler is marked unavailable.
            if (((SetupEngineLogBookDataViewModel)SharedData).PropulsionType == EngineType.SteamPropulsion)
            {
                if (SelectedPropulsionViewModel == null)
                {
                    SelectedPropulsionViewModel = new SteamEngineViewModel(NavigationContext);
                    SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.FixedPitch;
                }
                IsSteamPropulsionAvailable = true;
                Title = "Steam Propulsion";
                SelectedPropulsionViewModel.IsAuxBoilerAvailable = false;
            }
            else if (((SetupEngineLogBookDataViewModel)SharedData).PropulsionType == EngineType.DieselElectric)
            {
                // Diesel electric: the steam flag is turned off, which leaves
                // IsDieselElectricSelected alone, so the flag is set to true explicitly after the
                // engine is set up. Propeller count is free and the gear box is enabled.
                IsSteamPropulsionAvailable = false;
                Title = "Diesel Electric Propulsion";
                if (SelectedPropulsionViewModel == null)
                {
                    SelectedPropulsionViewModel = new DieselElectricEngineViewModel(NavigationContext);
                    SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.FixedPitch;
                }
                SelectedPropulsionViewModel.IsAuxBoilerAvailable = true;
                SelectedPropulsionViewModel.IsPropellerCountFixed = false;
                SelectedPropulsionViewModel.IsGearBoxEnable = true;
                ((SetupEngineLogBookDataViewModel)SharedData).IsDieselElectricSelected = true;
            }
            else
            {
                // Every other propulsion type gets a motor engine. For example,
                // MotorPropulsionSlowSpeed gives the slow speed title, a fixed propeller count and
                // a gear box that is disabled and not available. MotorPropulsionMediumSpeed, or
                // any other type, gives the medium speed title and an enabled gear box.
                IsSteamPropulsionAvailable = false;
                if (SelectedPropulsionViewModel == null)
                {
                    SelectedPropulsionViewModel = new MotorEngineViewModel(NavigationContext);
                    SelectedPropulsionViewModel.SelectedPropellerType = PropellerType.FixedPitch;
                }
                SelectedPropulsionViewModel.IsAuxBoilerAvailable = true;
                // Only slow speed clears IsGearBoxAvailable; the medium speed branch leaves
                // whatever value the engine already had.
                if (((SetupEngineLogBookDataViewModel)SharedData).PropulsionType == EngineType.MotorPropulsionSlowSpeed)
                {
                    Title = "Motor Propulsion (Slow Speed)";
                    SelectedPropulsionViewModel.IsPropellerCountFixed = true;
                    SelectedPropulsionViewModel.IsGearBoxEnable = false;
                    SelectedPropulsionViewModel.IsGearBoxAvailable = false;
                }
                else
                {
                    Title = "Motor Propulsion (Medium Speed)";
                    SelectedPropulsionViewModel.IsPropellerCountFixed = false;
                    SelectedPropulsionViewModel.IsGearBoxEnable = true;
                }
                ((SetupEngineLogBookDataViewModel)SharedData).IsDieselElectricSelected = false;
            }
        }
        #endregion

        #region IWizardStepViewModel implementation
        /// <summary>
        /// The step applies no validation, so moving forward is always allowed.
        /// </summary>
        public override bool CanGoNext()
        {
            return true;
        }
        /// <summary>
        /// The selection must be in the shared data before SetMainEngineFields is called, so keep
        /// these two steps in this order.
        /// </summary>
        public override void GoNext()
        {
            (SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel = SelectedPropulsionViewModel;
            (SharedData as SetupEngineLogBookDataViewModel).SetMainEngineFields();
        }
        /// <summary>
        /// Moving back is always allowed.
        /// </summary>
        public override bool CanGoBack()
        {
            return true;
        }
        /// <summary>
        /// Going back needs no work, because the step keeps its state in its fields and in the
        /// shared data.
        /// </summary>
        public override void GoBack()
        {
        }
        #endregion
        #region Clean Up
        /// <summary>
        /// Cleanup works on the fields rather than the setters, so it raises no change events and
        /// writes nothing to the shared data. Each collection has its items cleaned before the
        /// collection itself, then the field is set to null. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_locationTypeList != null)
            {
                _locationTypeList.Clear();
                _locationTypeList = null;
            }
            if (_selectedPropulsionViewModel != null)
            {
                _selectedPropulsionViewModel.Cleanup();
                _selectedPropulsionViewModel = null;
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
            if(_propellerComponentList != null)
            {
                _propellerComponentList.CleanupItems();
                _propellerComponentList.Cleanup();
                _propellerComponentList = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
