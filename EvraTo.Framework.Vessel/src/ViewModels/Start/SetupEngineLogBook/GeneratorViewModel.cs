/*
 * Runs the generator step of an engine log book setup wizard. The counts and flags the user enters
 * are kept on the wizard's shared data object rather than in this class, so they outlive the step
 * and other steps can read them. When the step is first selected, it loads the vessel's engine
 * components in one search and splits them into per-type lists. It then swaps any saved component
 * choices for the matching loaded items. Going forward hands the collected values to the shared
 * data, and Cleanup releases the lists the class owns.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// A wizard step whose state mostly lives in SharedData. The getters fall back to false, 0 or a
    /// new empty collection while SharedData is null, and the setters then only raise change
    /// notification.
    /// </summary>
    public class GeneratorViewModel : WizardStepViewModel
    {
        #region Fields
        /// <summary>
        /// Callback that receives true just before the component search in OnSelected and false
        /// once the results are handled; it may be null.
        /// </summary>
        private Action<bool> _isBusyRaised;
        /// <summary>
        /// The speed choices offered for each generator, filled once in the constructor.
        /// </summary>
        private List<SpeedType> _speedTypeList;
        private List<LocationType> _locationTypeList;
        /// <summary>
        /// The component lists are all null until OnSelected gets a non-empty search result. A null
        /// GeneratorComponentList is what makes OnSelected search again.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _generatorComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _cylinderComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _airCoolersComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _turbochargerComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _turboAlternatorComponentList;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _turboAlternatorMappingCollection;

        private SpecialisedObservableCollection<SearchComponentsResponse> _shaftGeneratorComponentList;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _shaftGeneratorMappingCollection;
        #endregion

        #region Properties
        /// <summary>
        /// Only the flag is stored on the shared data; switching it on does not create generators.
        /// </summary>
        public bool IsDieselGeneratorAvailable
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).IsDieselGeneratorAvailable : false;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).IsDieselGeneratorAvailable = value;
                }

                RaisePropertyChanged(() => IsDieselGeneratorAvailable);

                // Switching off resets GeneratorCount to 0, which in turn empties GeneratorList
                // and clears the sump tank read-only flag.
                if (!value)
                {
                    GeneratorCount = 0;
                }
            }
        }

        /// <summary>
        /// Setting any value, even the current one, rebuilds GeneratorList from scratch, so entries
        /// the user has already edited are lost.
        /// </summary>
        public int GeneratorCount
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).GeneratorCount : 0;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).GeneratorCount = value;
                    // Any positive count makes the diesel generator sump tank read-only on the
                    // shared data; 0 or a negative value makes it editable again.
                    if (value > 0)
                        (SharedData as SetupEngineLogBookDataViewModel).IsDGSumpTankReadOnly = true;
                    else
                        (SharedData as SetupEngineLogBookDataViewModel).IsDGSumpTankReadOnly = false;
                }

                RaisePropertyChanged(() => GeneratorCount);

                // For example, a value of 3 creates generators numbered 1, 2 and 3. Each starts at
                // medium speed, with null as its fourth argument and three new empty component
                // detail lists.
                if (value > 0)
                {
                    GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>();

                    for (int count = 0; count < value; count++)
                    {
                        GeneratorList.Add(new GeneratorDataViewModel(NavigationContext, SpeedType.MediumSpeed, count + 1, null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>()));
                    }
                }
                else
                {
                    GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>();
                }
            }
        }

        /// <summary>
        /// The same collection the shared data holds, so edits made through this step are visible
        /// to the rest of the wizard. If SharedData is null, each read returns a new empty
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<GeneratorDataViewModel> GeneratorList
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).GeneratorList : new SpecialisedObservableCollection<GeneratorDataViewModel>();
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).GeneratorList = value;
                }

                RaisePropertyChanged(() => GeneratorList);
            }
        }

        /// <summary>
        /// Set raises change notification only through the base helper; the list is replaced, not
        /// edited, when set.
        /// </summary>
        public List<SpeedType> SpeedTypeList
        {
            get => _speedTypeList;
            set => Set(() => SpeedTypeList, ref _speedTypeList, value);
        }

        public List<LocationType> LocationTypeList
        {
            get => _locationTypeList;
            set => Set(() => LocationTypeList, ref _locationTypeList, value);
        }

        /// <summary>
        /// Stores only the flag; TurboAlternatorCount and its mapping collection are left as they
        /// are.
        /// </summary>
        public bool IsTurboAvailable
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).IsTurboAvailable : false;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).IsTurboAvailable = value;
                }

                RaisePropertyChanged(() => IsTurboAvailable);
            }
        }

        /// <summary>
        /// Each set replaces TurboAlternatorMappingCollection, dropping any component already
        /// chosen for the earlier entries.
        /// </summary>
        public int TurboAlternatorCount
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).TurboAlternatorCount : 0;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).TurboAlternatorCount = value;
                }

                // For example, 2 yields entries numbered 1 and 2, both labelled "Turbo Alternator
                // Equipment"; 0 or less yields an empty collection.
                this.TurboAlternatorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    this.TurboAlternatorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Turbo Alternator Equipment"));
                }
                RaisePropertyChanged(() => TurboAlternatorCount);

            }
        }

        /// <summary>
        /// Stores only the flag; ShaftGeneratorCount and its mapping collection are left as they
        /// are.
        /// </summary>
        public bool IsShaftGeneratorAvailable
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).IsShaftGeneratorAvailable : false;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).IsShaftGeneratorAvailable = value;
                }

                RaisePropertyChanged(() => IsShaftGeneratorAvailable);
            }
        }

        /// <summary>
        /// Works like TurboAlternatorCount: each set rebuilds ShaftGeneratorMappingCollection with
        /// entries numbered from 1 and discards earlier selections.
        /// </summary>
        public int ShaftGeneratorCount
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).ShaftGeneratorCount : 0;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).ShaftGeneratorCount = value;
                }

                this.ShaftGeneratorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    this.ShaftGeneratorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Shaft Generator Equipment"));
                }
                RaisePropertyChanged(() => ShaftGeneratorCount);

            }
        }

        /// <summary>
        /// Stored under the generator-specific flow meter flag of the shared data.
        /// </summary>
        public bool IsFlowMeterAvailable
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).IsGeneratorFlowMeterAvailable : false;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).IsGeneratorFlowMeterAvailable = value;
                }

                RaisePropertyChanged(() => IsFlowMeterAvailable);
            }
        }

        /// <summary>
        /// Turning the common flow meter on forces FlowMeterCount to 1. Turning it off leaves the
        /// count at whatever it was.
        /// </summary>
        public bool IsCommonFlowMeterAvailable
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).IsGeneratorCommonFlowMeterAvailable : false;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).IsGeneratorCommonFlowMeterAvailable = value;
                }

                RaisePropertyChanged(() => IsCommonFlowMeterAvailable);

                if (value)
                {
                    FlowMeterCount = 1;
                }
            }
        }

        /// <summary>
        /// A plain pass-through to the shared generator flow meter count; no other property reacts
        /// to it.
        /// </summary>
        public int FlowMeterCount
        {
            get
            {
                return SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).GeneratorFlowMeterCount : 0;
            }
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).GeneratorFlowMeterCount = value;
                }

                RaisePropertyChanged(() => FlowMeterCount);
            }
        }



        /// <summary>
        /// Also serves as the loaded marker for OnSelected; the mapping code looks up saved engine
        /// components in this list.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> GeneratorComponentList
        {
            get => _generatorComponentList;
            set => Set(() => GeneratorComponentList, ref _generatorComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> CylinderComponentList
        {
            get => _cylinderComponentList;
            set => Set(() => CylinderComponentList, ref _cylinderComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> AirCoolersComponentList
        {
            get => _airCoolersComponentList;
            set => Set(() => AirCoolersComponentList, ref _airCoolersComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> TurbochargerComponentList
        {
            get => _turbochargerComponentList;
            set => Set(() => TurbochargerComponentList, ref _turbochargerComponentList, value);
        }

        /// <summary>
        /// Filled by OnSelected with the same system-area filter as TurbochargerComponentList, so
        /// the two hold equal sets of items.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> TurboAlternatorComponentList
        {
            get => _turboAlternatorComponentList;
            set => Set(() => TurboAlternatorComponentList, ref _turboAlternatorComponentList, value);
        }

        /// <summary>
        /// While SharedData is null, the getter hands out a fresh collection on each call, so items
        /// added to it are not kept.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboAlternatorMappingCollection
        {
            get => SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).TurboAlternatorMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).TurboAlternatorMappingCollection = value;
                }

                RaisePropertyChanged(() => TurboAlternatorMappingCollection);
            }
        }


        public SpecialisedObservableCollection<SearchComponentsResponse> ShaftGeneratorComponentList
        {
            get => _shaftGeneratorComponentList;
            set => Set(() => ShaftGeneratorComponentList, ref _shaftGeneratorComponentList, value);
        }

        /// <summary>
        /// Rebuilt by each ShaftGeneratorCount set; OnSelected matches its saved selections against
        /// ShaftGeneratorComponentList.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ShaftGeneratorMappingCollection
        {
            get => SharedData != null ? (SharedData as SetupEngineLogBookDataViewModel).ShaftGeneratorMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    (SharedData as SetupEngineLogBookDataViewModel).ShaftGeneratorMappingCollection = value;
                }

                RaisePropertyChanged(() => ShaftGeneratorMappingCollection);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes "Generator" and the shared data to the wizard base. The fixed location and speed
        /// lists are built here because nothing else fills them.
        /// </summary>
        public GeneratorViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData, Action<bool> isBusyRaised) : base(context, "Generator", raiseCommandChangesAction, sharedData)
        {
            LocationTypeList = new List<LocationType>
            {
                LocationType.AE1,
                LocationType.AE2,
                LocationType.AE3,
                LocationType.AE4,
                LocationType.ME,
                LocationType.PortSide,
                LocationType.StarboardSide
            };

            // High speed comes first in the choices, but new generators created by GeneratorCount
            // start at medium speed.
            SpeedTypeList = new List<SpeedType>();
            SpeedTypeList.Add(SpeedType.HighSpeed);
            SpeedTypeList.Add(SpeedType.MediumSpeed);

            _isBusyRaised = isBusyRaised;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It creates its own shared data object, so
        /// the sample values below have somewhere to be stored.
        /// </summary>
        public GeneratorViewModel() : base(NavigationContext.DesignContext(), "Generator", null, null)
        {
            if (IsInDesignMode)
            {
                SharedData = new SetupEngineLogBookDataViewModel();
                IsDieselGeneratorAvailable = true;
                // This already builds four generators, but the next statement replaces them with
                // four parameterless instances.
                GeneratorCount = 4;

                GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>
                {
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel()
                };

                IsTurboAvailable = true;
                TurboAlternatorCount = 2;

                IsShaftGeneratorAvailable = true;
                ShaftGeneratorCount = 2;

                IsFlowMeterAvailable = true;
                // Set to false before FlowMeterCount, so the sample count of 2 is not overridden
                // by the forced value of 1.
                IsCommonFlowMeterAvailable = false;
                FlowMeterCount = 2;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Searches only while GeneratorComponentList is null, so the components load once per
        /// successful result. Because the method is async void, base.OnSelected runs only after the
        /// search and mapping finish; when the list is already loaded it runs at once.
        /// </summary>
        protected override async void OnSelected()
        {
            if (GeneratorComponentList == null)
            {
                // The engine system-area key drives the search and also filters the engine list
                // below.
                var componentId = EnumsHelper.GetKeyValue(VesselComponentKeys.Engine);
                var searchRequest = new SearchComponentsRequest()
                {
                    VesselId = (SharedData as SetupEngineLogBookDataViewModel).VesselId,
                    SyatemAreaId = componentId,
                    IsAssigned = -1,
                    IsCritical = -1,
                    ModuleId = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance)
                };

                // Only page 1 is requested, and all the per-type lists below are split out of that
                // one page.
                var pagerequest = new PagedRequest()
                {
                    PageNumber = 1
                };

                List<SearchComponentsResponse> componentsResponseList = null;

                // A new token is taken for this search and passed to the service call. A cancelled
                // search is caught below and leaves the lists unloaded, the same as a failure.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // Raised before the try. Every exception inside it is caught, so the matching
                // false call below is reached on success, failure and cancellation alike.
                _isBusyRaised?.Invoke(true);

                try
                {
                    var corePagedRequest = new CorePagedRequest<SearchComponentsRequest>(pagerequest, searchRequest);

                    var result = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest, token);
                    // A null result, a null Result or an empty list all leave
                    // componentsResponseList null. In that case no lists are built and the next
                    // selection searches again.
                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        componentsResponseList = result.Result;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    // A failed search leaves the list null, so the next visit tries again.
                }

                if (componentsResponseList != null && componentsResponseList.Any())
                {
                    // Each list keeps only the items whose SystemAreaId equals its key; items
                    // matching none of the keys are dropped.
                    GeneratorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == componentId));
                    // The remaining lists are filtered on fixed system-area ids taken as they are.
                    CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == "GLAS00000862"));
                    AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == "GLAS00000881"));
                    TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == "GLAS00002033"));
                    TurboAlternatorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == "GLAS00002033"));
                    ShaftGeneratorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == "GLAS00000551"));


                    #region Code: Mapping the Component info from saved value

                    // Saved selections may be separate objects that carry only a ComponentId. Each
                    // one found in a loaded list is replaced by that list's own instance, so the
                    // selection and the list item are the same object. An id not found leaves the
                    // saved object unchanged.
                    if (GeneratorList != null && GeneratorList.Any())
                    {
                        foreach (var generatorDetail in this.GeneratorList)
                        {
                            // A generator with no CylinderDetail is skipped entirely, including
                            // its cylinder, air cooler and turbocharger selections.
                            if (generatorDetail.CylinderDetail != null)
                            {
                                //Engine Mapping
                                if (generatorDetail.CylinderDetail.Component != null && !string.IsNullOrEmpty(generatorDetail.CylinderDetail.Component.ComponentId))
                                {
                                    // The engine chosen for a generator is stored on
                                    // CylinderDetail.Component and is looked up in the engine
                                    // list. For example, a saved id that matches one engine item
                                    // is swapped for that item; with no match, FirstOrDefault
                                    // gives null and nothing changes.
                                    var selectedEngine = GeneratorComponentList.Where(x => x.ComponentId == generatorDetail.CylinderDetail.Component.ComponentId)?.FirstOrDefault();
                                    if (selectedEngine != null)
                                    {
                                        generatorDetail.CylinderDetail.Component = selectedEngine;
                                    }
                                }

                                //Cylinder Mapping - cylinderMappingcollection
                                if (generatorDetail.CylinderDetail.CylinderMappingCollection != null && generatorDetail.CylinderDetail.CylinderMappingCollection.Any())
                                {
                                    foreach (var cylinderDetail in generatorDetail.CylinderDetail.CylinderMappingCollection)
                                    {
                                        if (cylinderDetail.ComponentDetail != null && !string.IsNullOrEmpty(cylinderDetail.ComponentDetail.ComponentId))
                                        {
                                            // Cylinders, air coolers and turbochargers each look
                                            // up only their own list, so an id that exists only in
                                            // another list is not matched.
                                            var selectedComponent = CylinderComponentList.Where(x => x.ComponentId == cylinderDetail.ComponentDetail.ComponentId)?.FirstOrDefault();
                                            if (selectedComponent != null)
                                            {
                                                cylinderDetail.ComponentDetail = selectedComponent;
                                            }
                                        }
                                    }
                                }

                                //AirCoolers Mapping - aircoolersMappingCollection
                                if (generatorDetail.CylinderDetail.AirCoolersMappingCollection != null && generatorDetail.CylinderDetail.AirCoolersMappingCollection.Any())
                                {
                                    foreach (var airCoolerDetail in generatorDetail.CylinderDetail.AirCoolersMappingCollection)
                                    {
                                        if (airCoolerDetail.ComponentDetail != null && !string.IsNullOrEmpty(airCoolerDetail.ComponentDetail.ComponentId))
                                        {
                                            var selectedComponent = AirCoolersComponentList.Where(x => x.ComponentId == airCoolerDetail.ComponentDetail.ComponentId)?.FirstOrDefault();
                                            if (selectedComponent != null)
                                            {
                                                airCoolerDetail.ComponentDetail = selectedComponent;
                                            }
                                        }
                                    }
                                }

                                //Turbo Charger Mapping - TurboChargerMappingCollection
                                if (generatorDetail.CylinderDetail.TurboChargerMappingCollection != null && generatorDetail.CylinderDetail.TurboChargerMappingCollection.Any())
                                {
                                    foreach (var turboChargerDetail in generatorDetail.CylinderDetail.TurboChargerMappingCollection)
                                    {
                                        if (turboChargerDetail.ComponentDetail != null && !string.IsNullOrEmpty(turboChargerDetail.ComponentDetail.ComponentId))
                                        {
                                            var selectedComponent = TurbochargerComponentList.Where(x => x.ComponentId == turboChargerDetail.ComponentDetail.ComponentId)?.FirstOrDefault();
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

                    //Turbo Alternator Mapping
                    if (this.TurboAlternatorCount > 0 && this.TurboAlternatorMappingCollection != null)
                    {
                        // Runs only while TurboAlternatorCount is above 0. Those entries are
                        // numbered ones made by the count setter or restored from the shared data.
                        foreach (var turboAlternator in this.TurboAlternatorMappingCollection)
                        {
                            if (turboAlternator.ComponentDetail != null && !string.IsNullOrEmpty(turboAlternator.ComponentDetail.ComponentId))
                            {
                                var selectedComponent = TurboAlternatorComponentList.Where(x => x.ComponentId == turboAlternator.ComponentDetail.ComponentId)?.FirstOrDefault();
                                if (selectedComponent != null)
                                {
                                    turboAlternator.ComponentDetail = selectedComponent;
                                }
                            }
                        }
                    }

                    //Shaft Generator Mapping
                    if (this.ShaftGeneratorCount > 0 && this.ShaftGeneratorMappingCollection != null)
                    {
                        // Same id-to-instance swap as the turbo alternators, using
                        // ShaftGeneratorComponentList.
                        foreach (var shaftGenerator in this.ShaftGeneratorMappingCollection)
                        {
                            if (shaftGenerator.ComponentDetail != null && !string.IsNullOrEmpty(shaftGenerator.ComponentDetail.ComponentId))
                            {
                                var selectedComponent = ShaftGeneratorComponentList.Where(x => x.ComponentId == shaftGenerator.ComponentDetail.ComponentId)?.FirstOrDefault();
                                if (selectedComponent != null)
                                {
                                    shaftGenerator.ComponentDetail = selectedComponent;
                                }
                            }
                        }
                    }


                    #endregion
                }

                // Also reached when the search returned nothing, so the busy state is always
                // cleared before the base handler runs.
                _isBusyRaised?.Invoke(false);
            }

            base.OnSelected();
        }

        /// <summary>
        /// No validation on this step; the user can always move forward.
        /// </summary>
        public override bool CanGoNext()
        {
            return true;
        }

        /// <summary>
        /// Hands the collected generator values to the shared data's SetGeneratorFields method.
        /// </summary>
        public override void GoNext()
        {
            (SharedData as SetupEngineLogBookDataViewModel).SetGeneratorFields();
        }

        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Going back needs no work here, because all values already sit on the shared data.
        /// </summary>
        public override void GoBack()
        {

        }

        /// <summary>
        /// Releases the lists held in this class's own fields. Collections reached through
        /// SharedData are left to their owner.
        /// </summary>
        public override void Cleanup()
        {
            if (_locationTypeList != null)
            {
                _locationTypeList.Clear();
                _locationTypeList = null;
            }

            if (_speedTypeList != null)
            {
                _speedTypeList.Clear();
                _speedTypeList = null;
            }

            // Each component list first runs CleanupItems, then Cleanup on the collection itself,
            // and is then set to null. A null GeneratorComponentList would make a later OnSelected
            // search again.
            if (_generatorComponentList != null)
            {
                _generatorComponentList.CleanupItems();
                _generatorComponentList.Cleanup();
                _generatorComponentList = null;
            }

            if (_turbochargerComponentList != null)
            {
                _turbochargerComponentList.CleanupItems();
                _turbochargerComponentList.Cleanup();
                _turbochargerComponentList = null;
            }

            if (_turboAlternatorComponentList != null)
            {
                _turboAlternatorComponentList.CleanupItems();
                _turboAlternatorComponentList.Cleanup();
                _turboAlternatorComponentList = null;
            }

            if (_turboAlternatorMappingCollection != null)
            {
                _turboAlternatorMappingCollection.CleanupItems();
                _turboAlternatorMappingCollection.Cleanup();
                _turboAlternatorMappingCollection = null;
            }


            if (_shaftGeneratorComponentList != null)
            {
                _shaftGeneratorComponentList.CleanupItems();
                _shaftGeneratorComponentList.Cleanup();
                _shaftGeneratorComponentList = null;
            }

            if (_shaftGeneratorMappingCollection != null)
            {
                _shaftGeneratorMappingCollection.CleanupItems();
                _shaftGeneratorMappingCollection.Cleanup();
                _shaftGeneratorMappingCollection = null;
            }

            // The base cleanup runs last, after this class's own fields are released.
            base.Cleanup();
        }
        #endregion
    }
}
