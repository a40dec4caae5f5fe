/*
 * Holds the vessel and equipment answers for an engine log book setup screen and mirrors some of
 * them into EntityCollection as setup entries keyed by EngineLogBookSetupId. Availability flags
 * are stored as "Y"/"N" answers, and counts are stored as their decimal string. A count entry is
 * flagged IsDeleted instead of updated while its matching availability flag is false. None of this
 * syncing happens until _isInitialised is true and EntityCollection is set, so loading values
 * earlier only stores them. Assigning a generator, turbo alternator or shaft generator collection
 * calls that equipment's detail method.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Constants.DataGrid;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Gate for every syncing setter below: while false, a setter only stores the new value and
        /// raises its change notification, so loading stored values does not write back into
        /// EntityCollection.
        /// </summary>
        private bool _isInitialised;

        private List<Lookup> _vesselTypeList;

        /// <summary>
        /// Setup entries that the setters read and edit; each setter looks up its own
        /// EngineLogBookSetupId and replaces the first entry it finds with that id.
        /// </summary>
        private SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> _entityCollection;

        /// <summary>
        /// Copied onto each new setup entry the setters create, so VesselId needs to be set before
        /// any setter may add an entry.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private string _vesselType;
        private string _fleetType;
        private EngineType _propulsionType;

        private bool _isSteamPropulsionAvailable;
        private bool _isAuxiliaryBoilersAvailable;
        private bool _isLogbookInitiated;
        private bool _isDieselElectricSelected;
        private EngineViewModel _selectedPropulsionViewModel;
        private bool _isMESumpTankReadOnly;

        private bool _isDieselGeneratorAvailable;
        private int _generatorCount;
        private SpecialisedObservableCollection<GeneratorDataViewModel> _generatorList;
        private bool _isDGSumpTankReadOnly;

        private bool _isTurboAvailable;
        private int _turboAlternatorCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _turboAlternatorMappingCollection;

        private bool _isShaftGeneratorAvailable;
        private int _shaftGeneratorCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _shaftGeneratorMappingCollection;

        private bool _isGeneratorFlowMeterAvailable;
        private bool _isGeneratorCommonFlowMeterAvailable;
        private int _generatorFlowMeterCount;

        private bool _isBoilerOnboard;
        private int _auxiliaryBoilersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _auxBoilerMappingCollection;
        private int _ballastPumpsCount;

        private bool _isThermalBoilerAvailable;
        private int _thermalBoilerCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _thermalBoilerMappingCollection;

        private bool _isBoilerFlowMeterAvailable;
        private bool _isBoilerCommonFlowMeterAvailable;
        private int _boilerFlowMeterCount;

        private bool _isThermalBoilerFlowMeterAvailable;
        private bool _isThermalBoilerCommonFlowMeterAvailable;
        private int _thermalBoilerFlowMeterCount;

        private Lookup _selectedVesselType;
        private int _cargoPumpsCount;
        private int _pumpRoomCount;
        private int _strippingPumpsCount;
        private int _compressorCount;
        private bool _isVesselGeared;
        private int _cranesCount;
        private bool _isCargoAvailable;
        private bool _isCargoSelected;
        private bool _isPumpRoomSelected;
        private bool _isStrippingPumpsAvailable;
        private bool _isCompressorAvailable;
        private bool _isCraneAvailable;
        private bool _isGearAvailable;

        private bool _isFWGFitted;
        private int _fwgPlantCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _fwgMappingCollection;
        private bool _isFWGCommonFlowMeterFitted;
        private int _fwgFlowMeterCount;

        private bool _isROFitted;
        private int _roPlantCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _roMappingCollection;
        private bool _isROCommonFlowMeterFitted;
        private int _roFlowMeterCount;

        private int _fuelPurifiersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _fuelPurifierMappingCollection;

        private int _lubOilPurifiersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _lubPurifierMappingCollection;

        private int _dieselOilPurifiersCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _dieselPurifierMappingCollection;

        private bool _isMainCompressorAvailable;
        private int _mainCompressorCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _mainCompressorMappingCollection;

        private bool _isRefCompressorAvailable;
        private int _refCompressorCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _refCompressorMappingCollection;

        private bool _isRefCompartmentAvailable;
        private int _refCompartmentCount;
        private SpecialisedObservableCollection<TankDataViewModel> _refCompartments;

        private bool _isAirConditionAvailable;
        private int _airConditionCount;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _airConditionMappingCollection;

        private bool _isAccomodationBlowerAvailable;
        private int _accomodationBlowerCount;

        private int _meSumpTankCount;
        private int _dgSumpTankCount;
        private int _meExpansionTankCount;
        private int _dgExpansionTankCount;
        private int _tcDrainTanksCount;
        private int _sternTubeDrainTanksCount;
        private int _fvCoolingTanksCount;
        private int _meCamShaftLubOilSumpTankCount;
        private int _fuelOilSettlingTankCount;
        private int _fuelOilServiceTankCount;

        private int _fwTankCount;
        private SpecialisedObservableCollection<TankDataViewModel> _waterTankList;

        private int _marpolTankCount;
        private SpecialisedObservableCollection<TankDataViewModel> _marpolTankList;

        private SpecialisedObservableCollection<ELBSetupTabVisibility> _tabList;

        /// <summary>
        /// Contains the setup data
        /// </summary>
        public SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> EntityCollection { get { return _entityCollection; } set { Set(() => EntityCollection, ref _entityCollection, value); MapSetupEntityToContract(); } }

        #endregion
        #region Properties

        /// <summary>
        /// Changing this later does not update entries already in EntityCollection; only entries
        /// created afterwards take the new id.
        /// </summary>
        public string VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }

        public string VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }

        public string VesselType { get { return _vesselType; } set { Set(() => VesselType, ref _vesselType, value); } }

        public string FleetType { get { return _fleetType; } set { Set(() => FleetType, ref _fleetType, value); } }

        public EngineType PropulsionType { get { return _propulsionType; } set { Set(() => PropulsionType, ref _propulsionType, value); } }

        public bool IsSteamPropulsionAvailable { get { return _isSteamPropulsionAvailable; } set { Set(() => IsSteamPropulsionAvailable, ref _isSteamPropulsionAvailable, value); } }

        public bool IsAuxiliaryBoilersAvailable { get { return _isAuxiliaryBoilersAvailable; } set { Set(() => IsAuxiliaryBoilersAvailable, ref _isAuxiliaryBoilersAvailable, value); } }

        public bool IsLogbookInitiated { get { return _isLogbookInitiated; } set { Set(() => IsLogbookInitiated, ref _isLogbookInitiated, value); } }

        public bool IsDieselElectricSelected { get { return _isDieselElectricSelected; } set { Set(() => IsDieselElectricSelected, ref _isDieselElectricSelected, value); } }

        public EngineViewModel SelectedPropulsionViewModel { get { return _selectedPropulsionViewModel; } set { Set(() => SelectedPropulsionViewModel, ref _selectedPropulsionViewModel, value); } }

        public bool IsMESumpTankReadOnly { get { return _isMESumpTankReadOnly; } set { Set(() => IsMESumpTankReadOnly, ref _isMESumpTankReadOnly, value); } }

        /// <summary>
        /// Records whether diesel generators are fitted as a "Y"/"N" setup answer; GeneratorCount
        /// reads the backing field to decide whether its own entry is kept or flagged deleted.
        /// </summary>
        public bool IsDieselGeneratorAvailable
        {
            get { return _isDieselGeneratorAvailable; }
            set
            {
                // The sync runs only when Set reports a change, so assigning the current value
                // again never touches EntityCollection.
                if (Set(() => IsDieselGeneratorAvailable, ref _isDieselGeneratorAvailable, value))
                {
                    // Leaves before any lookup so values assigned during loading are not treated
                    // as user edits.
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    // The enum member is turned into the string key that setup entries carry in
                    // EngineLogBookSetupId.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsGeneratorAvailable);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    // A new entry carries only the key and vessel id here; it reaches the
                    // collection only if its answer differs from the new one below.
                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // True is stored as "Y" and false as "N".
                    var newAnswerValue = IsDieselGeneratorAvailable ? "Y" : "N";
                    // When the stored answer already matches, nothing changes, and an entry
                    // flagged IsDeleted stays flagged.
                    if (existingElbSetupVm.SetupAnswer != newAnswerValue)
                    {
                        existingElbSetupVm.IsDeleted = false;
                        existingElbSetupVm.SetupAnswer = newAnswerValue;

                        // When the entry already existed, this finds that same object, so removing
                        // and re-adding moves it to the end of the collection and raises remove
                        // and add notifications; a new entry finds no match and is just added.
                        var eontt = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (eontt != null)
                            _entityCollection.Remove(eontt);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }

        /// <summary>
        /// Records the number of diesel generators as a string answer under the DGCount key, but
        /// only while IsDieselGeneratorAvailable is true.
        /// </summary>
        public int GeneratorCount
        {
            get { return _generatorCount; }
            set
            {
                if (Set(() => GeneratorCount, ref _generatorCount, value))
                {
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    // The lookup happens before the availability check because the unavailable
                    // branch also needs the existing entry.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.DGCount);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    // Reads the field, so the availability flag must already be set before the
                    // count for this branch to choose right.
                    if (!_isDieselGeneratorAvailable)
                    {
                        // Only the IsDeleted flag changes. The stored answer is left as it was;
                        // entering a count again once availability is switched back on revives
                        // the entry.
                        if (existingElbSetupVm != null)
                            existingElbSetupVm.IsDeleted = true;

                        return;
                    }

                    // No entry is created while generators are unavailable, because that branch
                    // has already returned.
                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // Runs when the text differs or the entry is flagged deleted; for example a
                    // stored "3" flagged deleted and a new count of 3 still passes, clearing the
                    // flag. A count of 0 is stored as "0", and the value is not range checked.
                    if (existingElbSetupVm.SetupAnswer != _generatorCount.ToString() || existingElbSetupVm.IsDeleted)
                    {
                        existingElbSetupVm.SetupAnswer = _generatorCount.ToString();
                        existingElbSetupVm.IsDeleted = false;

                        // Same remove-then-add as the availability setter, moving the entry to the
                        // end of the collection.
                        var elb = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (elb != null)
                            _entityCollection.Remove(elb);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }

        /// <summary>
        /// SetGeneratorInternalComponentsEquipmentDetails runs only when a different collection
        /// reference is assigned; adding to or editing the items of the current collection does not
        /// call it.
        /// </summary>
        public SpecialisedObservableCollection<GeneratorDataViewModel> GeneratorList
        {
            get { return _generatorList; }
            set
            {
                if (Set(() => GeneratorList, ref _generatorList, value))
                    SetGeneratorInternalComponentsEquipmentDetails();
            }
        }

        public bool IsDGSumpTankReadOnly { get { return _isDGSumpTankReadOnly; } set { Set(() => IsDGSumpTankReadOnly, ref _isDGSumpTankReadOnly, value); } }

        /// <summary>
        /// Same sync as IsDieselGeneratorAvailable, under the IsTurboAvailable key, and read by
        /// TurboAlternatorCount through the field.
        /// </summary>
        public bool IsTurboAvailable
        {
            get { return _isTurboAvailable; }
            set
            {
                if (Set(() => IsTurboAvailable, ref _isTurboAvailable, value))
                {
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    // Each flag and count has its own enum member, so the availability answer and
                    // the count answer are separate entries in EntityCollection.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsTurboAvailable);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // Unlike the diesel generator setter, this reads the backing field; after Set
                    // both hold the same value.
                    var newAnswerValue = _isTurboAvailable ? "Y" : "N";
                    // A matching answer leaves the entry alone, including any IsDeleted flag.
                    if (existingElbSetupVm.SetupAnswer != newAnswerValue)
                    {
                        existingElbSetupVm.SetupAnswer = newAnswerValue;
                        existingElbSetupVm.IsDeleted = false;

                        var eontt = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (eontt != null)
                            _entityCollection.Remove(eontt);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the turbo alternator count under the TurboAlternatorCount key, mirroring
        /// GeneratorCount but gated on IsTurboAvailable.
        /// </summary>
        public int TurboAlternatorCount
        {
            get { return _turboAlternatorCount; }
            set
            {
                if (Set(() => TurboAlternatorCount, ref _turboAlternatorCount, value))
                {
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.TurboAlternatorCount);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    // For example, with turbo alternators unavailable and the count set to 2, an
                    // existing entry is only flagged IsDeleted and keeps its old answer, and no
                    // entry is added when none exists.
                    if (!_isTurboAvailable)
                    {
                        if (existingElbSetupVm != null)
                            existingElbSetupVm.IsDeleted = true;

                        return;
                    }

                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // A flagged entry is revived even when its text already matches the count.
                    if (existingElbSetupVm.SetupAnswer != _turboAlternatorCount.ToString() || existingElbSetupVm.IsDeleted)
                    {
                        existingElbSetupVm.SetupAnswer = _turboAlternatorCount.ToString();
                        existingElbSetupVm.IsDeleted = false;

                        var eontt = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (eontt != null)
                            _entityCollection.Remove(eontt);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }

        /// <summary>
        /// SetTurboAlternatorEquipmentDetails runs only when a new collection reference is
        /// assigned, not when the items inside change.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboAlternatorMappingCollection
        {
            get { return _turboAlternatorMappingCollection; }
            set
            {
                if (Set(() => TurboAlternatorMappingCollection, ref _turboAlternatorMappingCollection, value))
                    SetTurboAlternatorEquipmentDetails();
            }
        }


        /// <summary>
        /// Same sync as the other availability flags, under the IsShaftGenAvailable key;
        /// ShaftGeneratorCount reads its backing field.
        /// </summary>
        public bool IsShaftGeneratorAvailable
        {
            get { return _isShaftGeneratorAvailable; }
            set
            {
                if (Set(() => IsShaftGeneratorAvailable, ref _isShaftGeneratorAvailable, value))
                {
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsShaftGenAvailable);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // True is stored as "Y" and false as "N", as for the other flags.
                    var newAnswerValue = _isShaftGeneratorAvailable ? "Y" : "N";
                    if (existingElbSetupVm.SetupAnswer != newAnswerValue)
                    {
                        existingElbSetupVm.SetupAnswer = newAnswerValue;
                        existingElbSetupVm.IsDeleted = false;

                        // Remove-then-add moves an existing entry to the end; a newly created one
                        // is just appended.
                        var eontt = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (eontt != null)
                            _entityCollection.Remove(eontt);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }
        /// <summary>
        /// Stores the shaft generator count under the ShaftGenCount key while
        /// IsShaftGeneratorAvailable is true, following the same rules as GeneratorCount.
        /// </summary>
        public int ShaftGeneratorCount
        {
            get { return _shaftGeneratorCount; }
            set
            {
                if (Set(() => ShaftGeneratorCount, ref _shaftGeneratorCount, value))
                {
                    if (!_isInitialised)
                        return;

                    if (_entityCollection == null)
                        return;

                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ShaftGenCount);
                    var existingElbSetupVm = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    // When unavailable, an existing count entry is only flagged IsDeleted and
                    // keeps its answer; nothing is created or moved.
                    if (!_isShaftGeneratorAvailable)
                    {
                        if (existingElbSetupVm != null)
                            existingElbSetupVm.IsDeleted = true;

                        return;
                    }

                    if (existingElbSetupVm == null)
                    {
                        existingElbSetupVm = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        existingElbSetupVm.EngineLogBookSetupId = setupValue;
                        existingElbSetupVm.VesselId = _vesselId;
                    }

                    // Example: stored answer "1", new count 2, so the answer becomes "2", the flag
                    // is cleared and the entry moves to the end.
                    if (existingElbSetupVm.SetupAnswer != _shaftGeneratorCount.ToString() || existingElbSetupVm.IsDeleted)
                    {
                        existingElbSetupVm.SetupAnswer = _shaftGeneratorCount.ToString();
                        existingElbSetupVm.IsDeleted = false;

                        var eontt = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (eontt != null)
                            _entityCollection.Remove(eontt);
                        _entityCollection.Add(existingElbSetupVm);
                    }
                }
            }
        }
        /// <summary>
        /// SetShaftGeneratorEquipmentDetails runs only on a change of collection reference, so
        /// replacing the collection is what triggers it.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ShaftGeneratorMappingCollection
        {
            get { return _shaftGeneratorMappingCollection; }
            set
            {
                if (Set(() => ShaftGeneratorMappingCollection, ref _shaftGeneratorMappingCollection, value))
                    SetShaftGeneratorEquipmentDetails();
            }
        }
        #endregion
    }
}
