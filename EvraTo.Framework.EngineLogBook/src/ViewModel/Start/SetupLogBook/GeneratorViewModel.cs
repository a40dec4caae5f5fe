/*
 * Configures the generator section of an engine log book: diesel generator sets with their
 * cylinders, air coolers and turbochargers, plus turbo alternators, shaft generators and fuel flow
 * meters. Most public flags, counts and mapping collections pass straight through to a shared
 * SetupEngineLogBookDataViewModel, so edits land in that object rather than in fields here. Each
 * pass-through setter first runs a private On...Changing hook that stores the value and cascades
 * to dependent counts and rebuilt entry lists. The constructor loads the vessel attributes, fills
 * the fixed dropdowns, attaches the shared data, then builds one component option list per system
 * area and re-points existing selections at matching options. CreateValidationForDropdown stops at
 * the first blank selection with an alert, and Cleanup releases the lists and the shared data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class GeneratorViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel attributes whose Name matches an enum key and whose AttributeValue gives the
        /// system area id used to filter components; FetchDynamicSystemAreaId reads it, so it must
        /// be set before OnSelected runs.
        /// </summary>
        private List<VesselAttributeSpecific> _componentList;

        /// <summary>
        /// The configuration object behind nearly every flag, count and mapping below; Cleanup
        /// calls Cleanup on it as well as dropping the reference.
        /// </summary>
        private SetupEngineLogBookDataViewModel _sharedData;
        private string _title;
        private bool _isViewVisible;

        private List<SpeedType> _speedTypeList;
        private List<LocationType> _locationTypeList;

        /// <summary>
        /// Option lists, one per system area, built in OnSelected from the available components;
        /// existing selections are swapped for objects from these lists.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _generatorComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _cylinderComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _airCoolersComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _turbochargerComponentList;

        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _turboAlternatorComponentList;
        /// <summary>
        /// The TurboAlternatorMappingCollection and ShaftGeneratorMappingCollection properties read
        /// and write SharedData, not these fields; the fields are only read and nulled by the
        /// Initialise and Cleanup methods.
        /// </summary>
        private SpecialisedObservableCollection<ComponentDetailViewModel> _turboAlternatorMappingCollection;

        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _shaftGeneratorComponentList;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _shaftGeneratorMappingCollection;

        #endregion

        #region Properties

        public SetupEngineLogBookDataViewModel SharedData
        {
            get => _sharedData;
            // Raises a change only for SharedData itself; the pass-through properties read the new
            // object on their next get.
            set => Set(() => SharedData, ref _sharedData, value);
        }

        public string Title
        {
            get => _title;
            set => Set(() => Title, ref _title, value);
        }

        public bool IsViewVisible
        {
            get => _isViewVisible;
            set => Set(() => IsViewVisible, ref _isViewVisible, value);
        }

        /// <summary>
        /// Pattern shared by the pass-through flags and counts: the getter reads SharedData and
        /// falls back to false or 0 when it is null, and the setter stores nothing locally but
        /// hands the value to its hook, which writes SharedData and applies side effects before the
        /// change notification. With SharedData null a set leaves no stored value, so the next get
        /// still returns the default.
        /// </summary>
        public bool IsDieselGeneratorAvailable
        {
            get => this.SharedData != null ? this.SharedData.IsDieselGeneratorAvailable : default;
            set
            {
                this.OnIsDieselGeneratorAvailableChanging(ref value);
                this.RaisePropertyChanged(() => this.IsDieselGeneratorAvailable);
            }
        }

        /// <summary>
        /// There is no equality check, so every set rebuilds GeneratorList from scratch and
        /// discards earlier generator entries, even when the new count equals the old one.
        /// </summary>
        public int GeneratorCount
        {
            get => this.SharedData != null ? this.SharedData.GeneratorCount : default;
            set
            {
                this.OnGeneratorCountChanging(ref value);
                this.RaisePropertyChanged(() => this.GeneratorCount);
            }
        }

        public SpecialisedObservableCollection<GeneratorDataViewModel> GeneratorList
        {
            // With SharedData null each get creates a fresh empty collection, so nothing added to
            // the returned object is kept.
            get => this.SharedData != null ? this.SharedData.GeneratorList : new SpecialisedObservableCollection<GeneratorDataViewModel>(this.NavigationContext);
            set
            {
                this.OnGeneratorListChanging(ref value);
                this.RaisePropertyChanged(() => this.GeneratorList);
            }
        }

        /// <summary>
        /// Filled once by InitialiseDropDowns and released by Cleanup.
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
        /// Clearing this flag forces TurboAlternatorCount to 0, which empties the turbo alternator
        /// mapping; setting it back does not restore the old count.
        /// </summary>
        public bool IsTurboAvailable
        {
            get => this.SharedData != null ? this.SharedData.IsTurboAvailable : default;
            set
            {
                this.OnIsTurboAvailableChanging(ref value);
                this.RaisePropertyChanged(() => this.IsTurboAvailable);
            }
        }

        /// <summary>
        /// Each set replaces the turbo alternator mapping with that many fresh numbered entries, so
        /// earlier selections are lost.
        /// </summary>
        public int TurboAlternatorCount
        {
            get => this.SharedData != null ? this.SharedData.TurboAlternatorCount : default;
            set
            {
                this.OnTurboAlternatorCountChanging(ref value);
                this.RaisePropertyChanged(() => this.TurboAlternatorCount);
            }
        }

        /// <summary>
        /// Clearing this flag forces ShaftGeneratorCount to 0; setting it back leaves the count at
        /// 0 until it is set again.
        /// </summary>
        public bool IsShaftGeneratorAvailable
        {
            get => this.SharedData != null ? this.SharedData.IsShaftGeneratorAvailable : default;
            set
            {
                this.OnIsShaftGeneratorAvailableChanging(ref value);
                this.RaisePropertyChanged(() => this.IsShaftGeneratorAvailable);
            }
        }

        /// <summary>
        /// Each set empties the shaft generator mapping and refills it with that many numbered
        /// entries.
        /// </summary>
        public int ShaftGeneratorCount
        {
            get => this.SharedData != null ? this.SharedData.ShaftGeneratorCount : default;
            set
            {
                this.OnShaftGeneratorCountChanging(ref value);
                this.RaisePropertyChanged(() => this.ShaftGeneratorCount);
            }
        }

        /// <summary>
        /// Turning this off sets FlowMeterCount to 0; turning it on leaves the count where it is.
        /// </summary>
        public bool IsFlowMeterAvailable
        {
            get => this.SharedData != null ? this.SharedData.IsGeneratorFlowMeterAvailable : default;
            set
            {
                this.OnIsFlowMeterAvailableChanging(ref value);
                this.RaisePropertyChanged(() => this.IsFlowMeterAvailable);
            }
        }

        /// <summary>
        /// True means one common meter, so FlowMeterCount becomes 1; false means one meter per
        /// generator, so FlowMeterCount takes GeneratorCount.
        /// </summary>
        public bool IsCommonFlowMeterAvailable
        {
            get => this.SharedData != null ? this.SharedData.IsGeneratorCommonFlowMeterAvailable : default;
            set
            {
                this.OnIsCommonFlowMeterAvailableChanging(ref value);
                this.RaisePropertyChanged(() => this.IsCommonFlowMeterAvailable);
            }
        }

        /// <summary>
        /// Set directly or derived by the two flow meter flags and by GeneratorCount changes; its
        /// hook only copies the value into SharedData.
        /// </summary>
        public int FlowMeterCount
        {
            get => this.SharedData != null ? this.SharedData.GeneratorFlowMeterCount : default;
            set
            {
                this.OnFlowMeterCountChanging(ref value);
                this.RaisePropertyChanged(() => this.FlowMeterCount);
            }
        }

        /// <summary>
        /// Null until OnSelected builds it; OnSelected also treats a non-null value as a sign that
        /// the option lists already exist.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> GeneratorComponentList
        {
            get => _generatorComponentList;
            set => Set(() => GeneratorComponentList, ref _generatorComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> CylinderComponentList
        {
            get => _cylinderComponentList;
            set => Set(() => CylinderComponentList, ref _cylinderComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> AirCoolersComponentList
        {
            get => _airCoolersComponentList;
            set => Set(() => AirCoolersComponentList, ref _airCoolersComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> TurbochargerComponentList
        {
            get => _turbochargerComponentList;
            set => Set(() => TurbochargerComponentList, ref _turbochargerComponentList, value);
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> TurboAlternatorComponentList
        {
            get => _turboAlternatorComponentList;
            set => Set(() => TurboAlternatorComponentList, ref _turboAlternatorComponentList, value);
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboAlternatorMappingCollection
        {
            // Same fallback as GeneratorList: with SharedData null, each get returns a new empty
            // collection.
            get => this.SharedData != null ? this.SharedData.TurboAlternatorMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>(this.NavigationContext);
            set
            {
                this.OnTurboAlternatorMappingCollectionChanging(ref value);
                this.RaisePropertyChanged(() => this.TurboAlternatorMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ShaftGeneratorComponentList
        {
            get => _shaftGeneratorComponentList;
            set => Set(() => ShaftGeneratorComponentList, ref _shaftGeneratorComponentList, value);
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> ShaftGeneratorMappingCollection
        {
            // Same fallback as GeneratorList: with SharedData null, each get returns a new empty
            // collection.
            get => this.SharedData != null ? this.SharedData.ShaftGeneratorMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>(this.NavigationContext);
            set
            {
                this.OnShaftGeneratorMappingCollectionChanging(ref value);
                this.RaisePropertyChanged(() => this.ShaftGeneratorMappingCollection);
            }
        }
        #endregion

        /// <summary>
        /// Order matters: _componentList must be set before OnSelected because the system area ids
        /// come from it, and SharedData must be set before OnSelected so the generator, turbo
        /// alternator and shaft generator entries it re-points are found.
        /// </summary>
        public GeneratorViewModel(INavigationContext context, SetupEngineLogBookDataViewModel sharedData,
            List<SearchComponentsResponse> availableComponentList, List<VesselAttributeSpecific> componentList) : base(context)
        {
            this._componentList = componentList;
            this.InitialiseDropDowns();
            this.SharedData = sharedData;
            this.Title = "Generators";

            this.OnSelected(availableComponentList);
        }

        /// <summary>
        /// Fills sample data only when IsInDesignMode is true; otherwise SharedData stays null and
        /// every pass-through property returns its default.
        /// </summary>
        public GeneratorViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                // Created first because every property set below writes into it; without it the
                // sets would store nothing.
                this.SharedData = new SetupEngineLogBookDataViewModel();

                this.IsDieselGeneratorAvailable = true;
                // Setting 4 runs the full cascade: DG sump tank count 4 and read-only,
                // FlowMeterCount 4 because the common meter is off, and four numbered generator
                // entries, which the next statement replaces with four parameterless ones.
                this.GeneratorCount = 4;
                this.GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>
                {
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel(),
                    new GeneratorDataViewModel(),
                };
                this.IsTurboAvailable = true;
                // Builds two numbered turbo alternator entries; the shaft generator count below
                // does the same for its mapping.
                this.TurboAlternatorCount = 2;
                this.IsShaftGeneratorAvailable = true;
                this.ShaftGeneratorCount = 2;
                this.IsFlowMeterAvailable = true;
                // Setting false makes FlowMeterCount equal GeneratorCount, 4, so the explicit 2 on
                // the next line has to come after it to stick.
                this.IsCommonFlowMeterAvailable = false;
                this.FlowMeterCount = 2;
            }
        }

        /// <summary>
        /// Returns true when every required selection is filled; otherwise shows one information
        /// alert and returns false. Once toReturn is false, every later check is skipped by its
        /// toReturn guard, so at most one alert appears: with generator 1 missing its equipment and
        /// generator 2 missing a cylinder, only the equipment alert is shown. Sections whose flag
        /// is off, whose count is 0 or whose mapping is null or empty pass unchecked.
        /// </summary>
        public bool CreateValidationForDropdown()
        {
            bool toReturn = true;
            if (toReturn && this.IsDieselGeneratorAvailable && this.GeneratorCount > 0 && GeneratorList != null && GeneratorList.Any())
            {
                foreach (var item in GeneratorList)
                {
                    // A generator with no CylinderDetail is skipped entirely, including its
                    // equipment check.
                    if (item.CylinderDetail != null)
                    {
                        if (toReturn && item.CylinderDetail.Component == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Equipment detail in generator cannot be blank.");
                            toReturn = false;
                        }

                        // Cylinder rows are checked only when CylinderCount is positive; a zero
                        // count skips them even if the mapping still holds entries. The same rule
                        // applies to air coolers and turbochargers below.
                        if (toReturn && item.CylinderDetail.CylinderCount > 0 && item.CylinderDetail.CylinderMappingCollection != null && item.CylinderDetail.CylinderMappingCollection.Any())
                        {
                            foreach (var cylinder in item.CylinderDetail.CylinderMappingCollection)
                            {
                                if (cylinder.ComponentDetail == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Information, "Cylinder details in generator cannot be blank.");
                                    toReturn = false;
                                    break;
                                }
                            }
                        }
                        if (toReturn && item.CylinderDetail.AirCoolersCount > 0 && item.CylinderDetail.AirCoolersMappingCollection != null && item.CylinderDetail.AirCoolersMappingCollection.Any())
                        {
                            foreach (var airCooler in item.CylinderDetail.AirCoolersMappingCollection)
                            {
                                if (airCooler.ComponentDetail == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Information, "Air coolers details in generator cannot be blank.");
                                    toReturn = false;
                                    break;
                                }
                            }
                        }
                        if (toReturn && item.CylinderDetail.TurboChargersCount > 0 && item.CylinderDetail.TurboChargerMappingCollection != null && item.CylinderDetail.TurboChargerMappingCollection.Any())
                        {
                            foreach (var turboCharger in item.CylinderDetail.TurboChargerMappingCollection)
                            {
                                if (turboCharger.ComponentDetail == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Information, "Turbo charger details in generator cannot be blank.");
                                    toReturn = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Turbo alternator and shaft generator rows are checked only when their availability
            // flag is on, and the mappings are read through SharedData.
            if (toReturn && this.IsTurboAvailable)
            {
                if (this.TurboAlternatorCount > 0 && this.TurboAlternatorMappingCollection != null && this.TurboAlternatorMappingCollection.Any())
                {
                    foreach (var turboAlternator in TurboAlternatorMappingCollection)
                    {
                        if (turboAlternator.ComponentDetail == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Turbo alternator detail in generator cannot be blank.");
                            toReturn = false;
                            break;
                        }
                    }
                }
            }
            if (toReturn && this.IsShaftGeneratorAvailable)
            {
                if (this.ShaftGeneratorCount > 0 && this.ShaftGeneratorMappingCollection != null && this.ShaftGeneratorMappingCollection.Any())
                {
                    foreach (var shaftGenerator in ShaftGeneratorMappingCollection)
                    {
                        if (shaftGenerator.ComponentDetail == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Shaft generator detail in generator cannot be blank.");
                            toReturn = false;
                            break;
                        }
                    }
                }
            }
            return toReturn;
        }
        #region Private Methods

        /// <summary>
        /// Writes the count first so that this.GeneratorCount, which reads SharedData, already
        /// returns the new value when it is copied into DGSumpTankCount. A positive count locks the
        /// DG sump tank count to one per generator; 0 unlocks it but leaves the last sump tank
        /// count in place.
        /// </summary>
        private void OnGeneratorCountChanging(ref int value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.GeneratorCount = value;
                if (value > 0)
                {
                    this.SharedData.IsDGSumpTankReadOnly = true;
                    this.SharedData.DGSumpTankCount = this.GeneratorCount;
                }
                else
                {
                    this.SharedData.IsDGSumpTankReadOnly = false;
                }
            }
            // With separate meters the meter count follows the generator count, so 3 generators
            // give 3 meters; with a common meter the count is left alone.
            if (!this.IsCommonFlowMeterAvailable)
            {
                this.FlowMeterCount = value;
            }

            // The old list is cleaned and nulled through the property, which also nulls
            // SharedData.GeneratorList, and only then does Initialise attach a new empty list,
            // because it creates one only when the property reads null.
            this.CleanupGeneratorList();
            this.InitialiseGeneratorList();
            if (value > 0 && this.GeneratorList != null)
            {
                List<GeneratorDataViewModel> tempList = new List<GeneratorDataViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Entries are numbered from 1, start as MediumSpeed with three empty component
                    // detail lists, and each gets SharedData's
                    // SetGeneratorInternalComponentsEquipmentDetails as its callback; a value of 3
                    // gives generators 1, 2 and 3.
                    tempList.Add(new GeneratorDataViewModel(this.NavigationContext, SpeedType.MediumSpeed, i + 1, null,
                        new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(),
                        new List<ComponentDetailViewModel>(), SharedData.SetGeneratorInternalComponentsEquipmentDetails));
                }
                // The whole batch goes in with a single AddRange call after the loop.
                this.GeneratorList.AddRange(tempList);
            }
        }

        private void InitialiseGeneratorList()
        {
            if (this.GeneratorList == null)
            {
                // Assigning through the property stores the new list on SharedData via
                // OnGeneratorListChanging.
                this.GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Forwards the value to SharedData; with SharedData null the assignment is dropped. The
        /// other mapping, list and flow meter count hooks below follow the same rule.
        /// </summary>
        private void OnShaftGeneratorMappingCollectionChanging(ref SpecialisedObservableCollection<ComponentDetailViewModel> value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.ShaftGeneratorMappingCollection = value;
            }
        }

        private void OnTurboAlternatorMappingCollectionChanging(ref SpecialisedObservableCollection<ComponentDetailViewModel> value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.TurboAlternatorMappingCollection = value;
            }
        }

        private void OnFlowMeterCountChanging(ref int value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.GeneratorFlowMeterCount = value;
            }
        }

        /// <summary>
        /// With 4 generators, switching to a common meter gives FlowMeterCount 1 and switching back
        /// gives 4.
        /// </summary>
        private void OnIsCommonFlowMeterAvailableChanging(ref bool value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.IsGeneratorCommonFlowMeterAvailable = value;
            }
            if (value)
            {
                this.FlowMeterCount = 1;
            }
            else
            {
                this.FlowMeterCount = this.GeneratorCount;
            }
        }

        private void OnIsFlowMeterAvailableChanging(ref bool value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.IsGeneratorFlowMeterAvailable = value;
            }
            // Only the off case changes the count; turning meters on keeps whatever count was
            // there.
            if (!value)
            {
                this.FlowMeterCount = 0;
            }
        }

        /// <summary>
        /// Stores the count, empties the mapping, then refills it with value numbered entries
        /// labelled "Shaft Generator Equipment", each given SharedData's
        /// SetShaftGeneratorEquipmentDetails as its callback. A count of 0 leaves the mapping
        /// empty, and every change loses earlier selections.
        /// </summary>
        private void OnShaftGeneratorCountChanging(ref int value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.ShaftGeneratorCount = value;
            }
            this.CleanupShaftGeneratorMappingCollection();
            this.InitialiseShaftGeneratorMappingCollection();
            if (this.SharedData != null)
            {
                this.AddComponenents(this.ShaftGeneratorMappingCollection, "Shaft Generator Equipment", value, this.SharedData.SetShaftGeneratorEquipmentDetails);
            }
        }

        /// <summary>
        /// Creates and attaches a new collection through the property, so it lands on SharedData,
        /// when none exists; otherwise clears the existing one in place and keeps the same
        /// instance.
        /// </summary>
        private void InitialiseShaftGeneratorMappingCollection()
        {
            if (this.ShaftGeneratorMappingCollection == null)
            {
                this.ShaftGeneratorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(this.NavigationContext);
            }
            else if (this.ShaftGeneratorMappingCollection != null)
            {
                this.ShaftGeneratorMappingCollection.Clear();
            }
        }

        private void OnIsShaftGeneratorAvailableChanging(ref bool value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.IsShaftGeneratorAvailable = value;
            }
            // Zeroing the count runs OnShaftGeneratorCountChanging, which empties the mapping.
            if (!value)
            {
                this.ShaftGeneratorCount = 0;
            }
        }

        /// <summary>
        /// Same sequence as the shaft generator count, with the "Turbo Alternator Equipment" label
        /// and SharedData's SetTurboAlternatorEquipmentDetails callback.
        /// </summary>
        private void OnTurboAlternatorCountChanging(ref int value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.TurboAlternatorCount = value;
            }
            this.CleanupTurboAlternatorMappingCollection();
            this.InitialiseTurboAlternatorMappingCollection();
            if (this.SharedData != null)
            {
                this.AddComponenents(this.TurboAlternatorMappingCollection, "Turbo Alternator Equipment", value, this.SharedData.SetTurboAlternatorEquipmentDetails);
            }
        }

        /// <summary>
        /// Appends noOfComponents entries numbered from 1, each with the label and callback; does
        /// nothing for a null collection or a count of 0 or less. A count of 2 with label "Turbo
        /// Alternator Equipment" adds entries 1 and 2. Existing entries are kept, so callers empty
        /// or replace the collection first.
        /// </summary>
        private void AddComponenents(SpecialisedObservableCollection<ComponentDetailViewModel> collection, string label, int noOfComponents, Action action)
        {
            if (collection != null && noOfComponents > 0)
            {
                List<ComponentDetailViewModel> tempList = new List<ComponentDetailViewModel>();
                for (int i = 0; i < noOfComponents; i++)
                {
                    tempList.Add(new ComponentDetailViewModel(this.NavigationContext, i + 1, label, action));
                }
                collection.AddRange(tempList);
            }
        }

        /// <summary>
        /// Tests the backing field, not the property; when the field is null it assigns a new
        /// collection through the property, which replaces SharedData's turbo alternator mapping.
        /// </summary>
        private void InitialiseTurboAlternatorMappingCollection()
        {
            if (this._turboAlternatorMappingCollection == null)
            {
                this.TurboAlternatorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(this.NavigationContext);
            }
        }

        private void OnIsTurboAvailableChanging(ref bool value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.IsTurboAvailable = value;
            }
            // Zeroing the count runs OnTurboAlternatorCountChanging, which rebuilds the mapping
            // with no entries.
            if (!value)
            {
                this.TurboAlternatorCount = 0;
            }
        }

        private void OnGeneratorListChanging(ref SpecialisedObservableCollection<GeneratorDataViewModel> value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.GeneratorList = value;
            }
        }

        /// <summary>
        /// Does nothing when the generator option list already exists or the input is null or
        /// empty. Otherwise it splits the available components into six option lists by system
        /// area, then swaps each existing selection for the option object with the same
        /// ComponentId. Selections with an empty ComponentId or no matching option keep their
        /// current object.
        /// </summary>
        private void OnSelected(List<SearchComponentsResponse> availableComponentList)
        {
            if (this.GeneratorComponentList == null)
            {
                if (availableComponentList != null && availableComponentList.Any())
                {
                    // FetchDynamicSystemAreaId is evaluated inside the filter, once per candidate
                    // component; when no attribute matches the tab it returns null, and the filter
                    // then keeps only components whose SystemAreaId equals null.
                    this.GeneratorComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => 
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.GeneratorSets)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true))); 
                    
                    this.CylinderComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x =>
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.GeneratorCylinderValve)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true)));
                    
                    this.AirCoolersComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x =>
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.AirInletManifold)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true))); 
                    
                    this.TurbochargerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x =>
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.GeneratorTurboCharger)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true)));
                    this.TurboAlternatorComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x =>
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.TurboAlternator)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true)));

                    this.ShaftGeneratorComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x =>
                    x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookGeneratorTab.ShaftAlternator)).Select(x => new SearchComponentsResponseViewModel(x, this.NavigationContext, null, true)));
                    

                    // The generator entries come from SharedData, so this re-points selections
                    // made before this view model was created.
                    if (this.GeneratorList != null && this.GeneratorList.Any())
                    {
                        foreach (var generatorDetail in this.GeneratorList)
                        {
                            if (generatorDetail.CylinderDetail != null)
                            {
                                if (generatorDetail.CylinderDetail.Component != null && !string.IsNullOrEmpty(generatorDetail.CylinderDetail.Component.ComponentId))
                                {
                                    // If several options share a ComponentId, the first one wins.
                                    var temp = this.GeneratorComponentList.Where(x => x.ComponentId == generatorDetail.CylinderDetail.Component.ComponentId).FirstOrDefault();
                                    if (temp != null)
                                    {
                                        generatorDetail.CylinderDetail.Component = temp;
                                    }
                                }
                                if (generatorDetail.CylinderDetail.CylinderMappingCollection != null && generatorDetail.CylinderDetail.CylinderMappingCollection.Any())
                                {
                                    foreach (var cylinderDetail in generatorDetail.CylinderDetail.CylinderMappingCollection)
                                    {
                                        if (cylinderDetail.ComponentDetail != null && !string.IsNullOrEmpty(cylinderDetail.ComponentDetail.ComponentId))
                                        {
                                            var temp = this.CylinderComponentList.Where(x => x.ComponentId == cylinderDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                            if (temp != null)
                                            {
                                                cylinderDetail.ComponentDetail = temp;
                                            }
                                        }
                                    }
                                }
                                if (generatorDetail.CylinderDetail.AirCoolersMappingCollection != null && generatorDetail.CylinderDetail.AirCoolersMappingCollection.Any())
                                {
                                    foreach (var airCoolerDetail in generatorDetail.CylinderDetail.AirCoolersMappingCollection)
                                    {
                                        if (airCoolerDetail.ComponentDetail != null && !string.IsNullOrEmpty(airCoolerDetail.ComponentDetail.ComponentId))
                                        {
                                            var temp = this.AirCoolersComponentList.Where(x => x.ComponentId == airCoolerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                            if (temp != null)
                                            {
                                                airCoolerDetail.ComponentDetail = temp;
                                            }
                                        }
                                    }
                                }
                                if (generatorDetail.CylinderDetail.TurboChargerMappingCollection != null && generatorDetail.CylinderDetail.TurboChargerMappingCollection.Any())
                                {
                                    foreach (var turboChargerDetail in generatorDetail.CylinderDetail.TurboChargerMappingCollection)
                                    {
                                        if (turboChargerDetail.ComponentDetail != null && !string.IsNullOrEmpty(turboChargerDetail.ComponentDetail.ComponentId))
                                        {
                                            var temp = this.TurbochargerComponentList.Where(x => x.ComponentId == turboChargerDetail.ComponentDetail.ComponentId).FirstOrDefault();
                                            if (temp != null)
                                            {
                                                turboChargerDetail.ComponentDetail = temp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Turbo alternator and shaft generator selections are re-pointed only when
                    // their count is positive; both mappings are read through SharedData.
                    if (this.TurboAlternatorCount > 0 && this.TurboAlternatorMappingCollection != null)
                    {
                        foreach (var turboAlternator in this.TurboAlternatorMappingCollection)
                        {
                            if (turboAlternator.ComponentDetail != null && !string.IsNullOrEmpty(turboAlternator.ComponentDetail.ComponentId))
                            {
                                var temp = this.TurboAlternatorComponentList.Where(x => x.ComponentId == turboAlternator.ComponentDetail.ComponentId).FirstOrDefault();
                                if (temp != null)
                                {
                                    turboAlternator.ComponentDetail = temp;
                                }
                            }
                        }
                    }
                    if (this.ShaftGeneratorCount > 0 && this.ShaftGeneratorMappingCollection != null)
                    {
                        foreach (var shaftGenerator in this.ShaftGeneratorMappingCollection)
                        {
                            if (shaftGenerator.ComponentDetail != null && !string.IsNullOrEmpty(shaftGenerator.ComponentDetail.ComponentId))
                            {
                                var temp = this.ShaftGeneratorComponentList.Where(x => x.ComponentId == shaftGenerator.ComponentDetail.ComponentId).FirstOrDefault();
                                if (temp != null)
                                {
                                    shaftGenerator.ComponentDetail = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void InitialiseDropDowns()
        {
            // Fixed dropdown contents kept in the order listed.
            this.LocationTypeList = new List<LocationType>
            {
                LocationType.LiquidForge,
                LocationType.Liquid_Foam__Fire_Extinguisher,
                LocationType.CO2__FM200__Clean_Agent__Fire_Extinguisher,
                LocationType.Dry_Powder__Fire_Extinguisher,
                LocationType.Water__Fire_Extinguisher,
                LocationType.CO2_Bottle,
                LocationType.OXY_Acetylene_bottle,
            };
            // Only high and medium speed are offered; new generator entries start as MediumSpeed.
            this.SpeedTypeList = new List<SpeedType>
            {
                SpeedType.HighSpeed,
                SpeedType.MediumSpeed
            };
        }

        /// <summary>
        /// Turning diesel generators off first clears the flow meter flag, which zeroes
        /// FlowMeterCount, then sets GeneratorCount to 0, which unlocks the DG sump tank and leaves
        /// GeneratorList empty. Turning them on changes nothing else, so the count stays as it was
        /// until set.
        /// </summary>
        private void OnIsDieselGeneratorAvailableChanging(ref bool value)
        {
            if (this.SharedData != null)
            {
                this.SharedData.IsDieselGeneratorAvailable = value;
            }
            if (!value)
            {
                this.IsFlowMeterAvailable = value;
                this.GeneratorCount = 0;
            }
        }
        /// <summary>
        /// Maps an enum value to a system area id by finding the first attribute whose Name equals
        /// EnumsHelper.GetKeyValue for that value and returning its AttributeValue; returns null
        /// when the attribute list is null or no name matches.
        /// </summary>
        private string FetchDynamicSystemAreaId<T>(T systemAreaName) where T : struct, IConvertible
        {
            if (_componentList != null && _componentList.Any(x => x.Name == EnumsHelper.GetKeyValue<T>(systemAreaName)))
                return _componentList.FirstOrDefault(x => x.Name == EnumsHelper.GetKeyValue<T>(systemAreaName)).AttributeValue;
            else
            return null;
        }

        /// <summary>
        /// Calls Cleanup on the collection held in the backing field and drops it; the mapping the
        /// property exposes through SharedData is not touched here.
        /// </summary>
        private void CleanupTurboAlternatorMappingCollection()
        {
            if (this._turboAlternatorMappingCollection != null)
            {
                this._turboAlternatorMappingCollection.Cleanup();
                this._turboAlternatorMappingCollection = null;
            }
        }

        private void CleanupShaftGeneratorMappingCollection()
        {
            if (this._shaftGeneratorMappingCollection != null)
            {
                this._shaftGeneratorMappingCollection.Cleanup();
                this._shaftGeneratorMappingCollection = null;
            }
        }

        /// <summary>
        /// Works through the property: Cleanup runs on SharedData's list, and setting null clears
        /// SharedData.GeneratorList via its hook. With SharedData null, the getter returns a fresh
        /// collection, so only that new object is cleaned.
        /// </summary>
        private void CleanupGeneratorList()
        {
            if (this.GeneratorList != null)
            {
                this.GeneratorList.Cleanup();
                this.GeneratorList = null;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the dropdown and option lists and the backing mapping fields, then calls
        /// Cleanup on the shared data object received in the constructor. base.Cleanup runs last,
        /// after every field has been handled.
        /// </summary>
        public override void Cleanup()
        {
            if (this._locationTypeList != null)
            {
                this._locationTypeList.Clear();
                this._locationTypeList = null;
            }
            if (this._speedTypeList != null)
            {
                this._speedTypeList.Clear();
                this._speedTypeList = null;
            }
            if (this._generatorComponentList != null)
            {
                this._generatorComponentList.Cleanup();
                this._generatorComponentList = null;
            }
            if (this._turbochargerComponentList != null)
            {
                this._turbochargerComponentList.Cleanup();
                this._turbochargerComponentList = null;
            }
            if (this._turboAlternatorComponentList != null)
            {
                this._turboAlternatorComponentList.Cleanup();
                this._turboAlternatorComponentList = null;
            }
            if (this._turboAlternatorMappingCollection != null)
            {
                this._turboAlternatorMappingCollection.Cleanup();
                this._turboAlternatorMappingCollection = null;
            }

            if (this._shaftGeneratorComponentList != null)
            {
                this._shaftGeneratorComponentList.Cleanup();
                this._shaftGeneratorComponentList = null;
            }
            if (this._shaftGeneratorMappingCollection != null)
            {
                this._shaftGeneratorMappingCollection.Cleanup();
                this._shaftGeneratorMappingCollection = null;
            }
            if (this._sharedData != null)
            {
                this._sharedData.Cleanup();
                this._sharedData = null;
            }
            // The attribute list is only dereferenced, not cleared, so the caller's list keeps its
            // contents.
            if (this._componentList != null)
            {
                _componentList = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
