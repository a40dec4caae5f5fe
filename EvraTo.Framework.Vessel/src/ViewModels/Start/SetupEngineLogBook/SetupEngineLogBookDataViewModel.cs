/*
 * Holds the vessel setup state for the engine log book: vessel identity, propulsion type, and the
 * availability flags, counts and detail collections for generators, boilers, flow meters, cargo
 * gear, water makers, purifiers, compressors, refrigeration, air conditioning and tanks. Almost
 * every property is a plain wrapper whose setter calls the MvvmLight-style Set helper, which
 * stores the value and raises change notification for bindings. The lambda in each Set call
 * supplies the property name that gets notified. EntityCollection is the one setter that does
 * more: after storing the new collection it runs MapSetupEntityToContract. Nothing here links the
 * flags, counts and collections to each other, so code that sets one group member has to keep the
 * others consistent itself.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// The per-vessel setup entries. Assign them through EntityCollection rather than this
        /// field, because the mapping step only runs from that setter.
        /// </summary>
        SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> _entityCollection;

        /// <summary>
        /// Vessel identity text. These are null until assigned, and the setters store any string,
        /// including null or empty, without checks.
        /// </summary>
        string _vesselId;
        string _vesselName;
        string _vesselType;
        string _fleetType;

        /// <summary>
        /// Until assigned, this holds whichever EngineType member has the numeric value zero, like
        /// any unset enum field.
        /// </summary>
        EngineType _propulsionType;

        /// <summary>
        /// Propulsion-related flags. They start false, and setting one changes none of the others.
        /// </summary>
        bool _isSteamPropulsionAvailable;
        bool _isAuxiliaryBoilersAvailable;
        bool _isDieselElectricSelected;
        EngineViewModel _selectedPropulsionViewModel;
        bool _isMESumpTankReadOnly;

        /// <summary>
        /// Diesel generator group. The flag, the count and GeneratorList are stored separately: a
        /// count of 3 does not create three list entries, and clearing the flag leaves the count
        /// and list untouched.
        /// </summary>
        bool _isDieselGeneratorAvailable;
        int _generatorCount;
        SpecialisedObservableCollection<GeneratorDataViewModel> _generatorList;
        bool _isDGSumpTankReadOnly;

        /// <summary>
        /// Turbo alternator and shaft generator groups follow the same pattern: a flag, a count and
        /// a collection of ComponentDetailViewModel, all independent.
        /// </summary>
        bool _isTurboAvailable;
        int _turboAlternatorCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _turboAlternatorMappingCollection;

        bool _isShaftGeneratorAvailable;
        int _shaftGeneratorCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _shaftGeneratorMappingCollection;

        /// <summary>
        /// The generator flow meter flag, the common-meter flag and the meter count are three
        /// separate values. A common meter being fitted does not force the count to any value here.
        /// </summary>
        bool _isGeneratorFlowMeterAvailable;
        bool _isGeneratorCommonFlowMeterAvailable;
        int _generatorFlowMeterCount;

        /// <summary>
        /// Auxiliary boiler group, plus the ballast pump count, which has no matching flag or
        /// collection.
        /// </summary>
        bool _isBoilerOnboard;
        int _auxiliaryBoilersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _auxBoilerMappingCollection;
        int _ballastPumpsCount;

        /// <summary>
        /// Thermal boiler group. Like the other groups, its collection is null until assigned.
        /// </summary>
        bool _isThermalBoilerAvailable;
        int _thermalBoilerCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _thermalBoilerMappingCollection;

        /// <summary>
        /// Boiler and thermal boiler flow meter settings mirror the generator trio: an availability
        /// flag, a common-meter flag and a count, each set independently.
        /// </summary>
        bool _isBoilerFlowMeterAvailable;
        bool _isBoilerCommonFlowMeterAvailable;
        int _boilerFlowMeterCount;

        bool _isThermalBoilerFlowMeterAvailable;
        bool _isThermalBoilerCommonFlowMeterAvailable;
        int _thermalBoilerFlowMeterCount;

        /// <summary>
        /// Until assigned, this holds the VesselTypeGroup member whose numeric value is zero.
        /// </summary>
        VesselTypeGroup _selectedVesselType;
        int _cargoPumpsCount;
        int _pumpRoomCount;
        int _strippingPumpsCount;
        int _compressorCount;
        bool _isVesselGeared;
        int _cranesCount;

        /// <summary>
        /// Cargo-side flags. "Available" and "Selected" are separate booleans, so a value can be
        /// selected while not marked available unless callers prevent it.
        /// </summary>
        bool _isCargoAvailable;
        bool _isCargoSelected;
        bool _isPumpRoomSelected;
        bool _isStrippingPumpsAvailable;
        bool _isCompressorAvailable;
        bool _isCraneAvailable;
        bool _isGearAvailable;

        /// <summary>
        /// Fresh water generator settings: fitted flag, plant count, detail collection, common flow
        /// meter flag and meter count.
        /// </summary>
        bool _isFWGFitted;
        int _fwgPlantCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _fwgMappingCollection;
        bool _isFWGCommonFlowMeterFitted;
        int _fwgFlowMeterCount;

        /// <summary>
        /// Reverse osmosis settings, with the same five-part layout as the fresh water generator
        /// group.
        /// </summary>
        bool _isROFitted;
        int _roPlantCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _roMappingCollection;
        bool _isROCommonFlowMeterFitted;
        int _roFlowMeterCount;

        /// <summary>
        /// Each purifier kind pairs a count with a detail collection; these groups have no
        /// availability flag.
        /// </summary>
        int _fuelPurifiersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _fuelPurifierMappingCollection;

        int _lubOilPurifiersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _lubPurifierMappingCollection;

        int _dieselOilPurifiersCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _dieselPurifierMappingCollection;

        /// <summary>
        /// Main and refrigeration compressor groups, each a flag, a count and a collection.
        /// </summary>
        bool _isMainCompressorAvailable;
        int _mainCompressorCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _mainCompressorMappingCollection;
        bool _isRefCompressorAvailable;
        int _refCompressorCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _refCompressorMappingCollection;

        /// <summary>
        /// Refrigerated compartments have a ComponentDetailViewModel mapping collection and a
        /// separate TankDataViewModel collection. Keeping the two aligned is left to the code that
        /// fills them.
        /// </summary>
        bool _isRefCompartmentAvailable;
        int _refCompartmentCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _refCompartmentMappingCollection;
        SpecialisedObservableCollection<TankDataViewModel> _refCompartments;

        /// <summary>
        /// Air conditioning and accommodation blower groups, stored the same way as the other
        /// component groups.
        /// </summary>
        bool _isAirConditionAvailable;
        int _airConditionCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _airConditionMappingCollection;
        bool _isAccomodationBlowerAvailable;
        int _accomodationBlowerCount;
        SpecialisedObservableCollection<ComponentDetailViewModel> _accomodationBlowerMappingCollection;

        /// <summary>
        /// Tank counts start at zero. Writing these fields directly, rather than through a
        /// Set-based property, raises no change notification.
        /// </summary>
        int _meSumpTankCount;
        int _dgSumpTankCount;
        int _meExpansionTankCount;
        int _dgExpansionTankCount;
        int _tcDrainTanksCount;
        int _sternTubeDrainTanksCount;
        int _fvCoolingTanksCount;
        int _meCamShaftLubOilSumpTankCount;
        int _fuelOilSettlingTankCount;
        int _fuelOilServiceTankCount;
        int _fwTankCount;
        /// <summary>
        /// Water tank entries. This list is null until something assigns it.
        /// </summary>
        SpecialisedObservableCollection<TankDataViewModel> _waterTankList;

        /// <summary>
        /// MARPOL tank count and list are independent; the count is not derived from the list size.
        /// </summary>
        int _marpolTankCount;
        SpecialisedObservableCollection<TankDataViewModel> _marpolTankList;

        /// <summary>
        /// Replacing this collection notifies bindings and then runs the setup-to-contract mapping.
        /// Adding or removing items inside the existing collection does not pass through this
        /// setter.
        /// </summary>
        public SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> EntityCollection
        {
            get { return _entityCollection; }
            set
            {
                // Set runs first so that, once it returns, the field holds the new value; the
                // mapping that follows then reads the current collection.
                Set(() => EntityCollection, ref _entityCollection, value);
                // This call ignores Set's result, so the mapping runs on every assignment,
                // including re-assigning the same collection or assigning null.
                MapSetupEntityToContract();
            }
        }

        /// <summary>
        /// Vessel identity properties. Each assignment goes through Set, so bound views see changes
        /// without extra code.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        public string VesselType
        {
            get { return _vesselType; }
            set { Set(() => VesselType, ref _vesselType, value); }
        }
        public string FleetType
        {
            get { return _fleetType; }
            set { Set(() => FleetType, ref _fleetType, value); }
        }

        /// <summary>
        /// Only replacing the value notifies. Nothing here updates the steam, diesel-electric or
        /// boiler flags when the propulsion type changes.
        /// </summary>
        public EngineType PropulsionType
        {
            get { return _propulsionType; }
            set { Set(() => PropulsionType, ref _propulsionType, value); }
        }

        public bool IsSteamPropulsionAvailable
        {
            get { return _isSteamPropulsionAvailable; }
            set { Set(() => IsSteamPropulsionAvailable, ref _isSteamPropulsionAvailable, value); }
        }

        public bool IsAuxiliaryBoilersAvailable
        {
            get { return _isAuxiliaryBoilersAvailable; }
            set { Set(() => IsAuxiliaryBoilersAvailable, ref _isAuxiliaryBoilersAvailable, value); }
        }
        public bool IsDieselElectricSelected
        {
            get { return _isDieselElectricSelected; }
            set { Set(() => IsDieselElectricSelected, ref _isDieselElectricSelected, value); }
        }
        /// <summary>
        /// Holds a reference to an EngineViewModel. Changes made inside that object are not seen by
        /// this setter.
        /// </summary>
        public EngineViewModel SelectedPropulsionViewModel
        {
            get { return _selectedPropulsionViewModel; }
            set { Set(() => SelectedPropulsionViewModel, ref _selectedPropulsionViewModel, value); }
        }
        /// <summary>
        /// Read-only sump tank flags are plain stored booleans. Whatever sets them also has to
        /// decide when they apply; the setters do no checking.
        /// </summary>
        public bool IsMESumpTankReadOnly
        {
            get { return _isMESumpTankReadOnly; }
            set { Set(() => IsMESumpTankReadOnly, ref _isMESumpTankReadOnly, value); }
        }

        public bool IsDieselGeneratorAvailable
        {
            get { return _isDieselGeneratorAvailable; }
            set { Set(() => IsDieselGeneratorAvailable, ref _isDieselGeneratorAvailable, value); }
        }
        /// <summary>
        /// The count is stored as given. No range is enforced, so zero or negative values pass
        /// through unchanged.
        /// </summary>
        public int GeneratorCount
        {
            get { return _generatorCount; }
            set { Set(() => GeneratorCount, ref _generatorCount, value); }
        }
        /// <summary>
        /// Replacing the generator list notifies bindings. Editing its items does not raise this
        /// property's notification.
        /// </summary>
        public SpecialisedObservableCollection<GeneratorDataViewModel> GeneratorList
        {
            get { return _generatorList; }
            set { Set(() => GeneratorList, ref _generatorList, value); }
        }
        public bool IsDGSumpTankReadOnly
        {
            get { return _isDGSumpTankReadOnly; }
            set { Set(() => IsDGSumpTankReadOnly, ref _isDGSumpTankReadOnly, value); }
        }

        public bool IsTurboAvailable
        {
            get { return _isTurboAvailable; }
            set { Set(() => IsTurboAvailable, ref _isTurboAvailable, value); }
        }
        public int TurboAlternatorCount
        {
            get { return _turboAlternatorCount; }
            set { Set(() => TurboAlternatorCount, ref _turboAlternatorCount, value); }
        }
        /// <summary>
        /// Mapping collections are replaced as whole objects. For example, assigning a new
        /// collection with two entries does not change TurboAlternatorCount.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> TurboAlternatorMappingCollection
        {
            get { return _turboAlternatorMappingCollection; }
            set { Set(() => TurboAlternatorMappingCollection, ref _turboAlternatorMappingCollection, value); }
        }

        public bool IsShaftGeneratorAvailable
        {
            get { return _isShaftGeneratorAvailable; }
            set { Set(() => IsShaftGeneratorAvailable, ref _isShaftGeneratorAvailable, value); }
        }
        public int ShaftGeneratorCount
        {
            get { return _shaftGeneratorCount; }
            set { Set(() => ShaftGeneratorCount, ref _shaftGeneratorCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> ShaftGeneratorMappingCollection 
        {
            get { return _shaftGeneratorMappingCollection; }
            set { Set(() => ShaftGeneratorMappingCollection, ref _shaftGeneratorMappingCollection, value); }
        }

        /// <summary>
        /// The generator flow meter availability and common-meter flags can both be true at once;
        /// nothing here makes them exclusive.
        /// </summary>
        public bool IsGeneratorFlowMeterAvailable
        {
            get { return _isGeneratorFlowMeterAvailable; }
            set { Set(() => IsGeneratorFlowMeterAvailable, ref _isGeneratorFlowMeterAvailable, value); }
        }


        public bool IsGeneratorCommonFlowMeterAvailable
        {
            get { return _isGeneratorCommonFlowMeterAvailable; }
            set { Set(() => IsGeneratorCommonFlowMeterAvailable, ref _isGeneratorCommonFlowMeterAvailable, value); }
        }
        /// <summary>
        /// The flow meter count is independent of GeneratorCount. For example, 3 generators with 1
        /// meter is stored exactly as given.
        /// </summary>
        public int GeneratorFlowMeterCount
        {
            get { return _generatorFlowMeterCount; }
            set { Set(() => GeneratorFlowMeterCount, ref _generatorFlowMeterCount, value); }
        }
        public bool IsBoilerOnboard
        {
            get { return _isBoilerOnboard; }
            set { Set(() => IsBoilerOnboard, ref _isBoilerOnboard, value); }
        }
        /// <summary>
        /// Auxiliary boiler count and IsBoilerOnboard are unlinked, so a count above zero with the
        /// flag false is accepted.
        /// </summary>
        public int AuxiliaryBoilersCount
        {
            get { return _auxiliaryBoilersCount; }
            set { Set(() => AuxiliaryBoilersCount, ref _auxiliaryBoilersCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> AuxBoilerMappingCollection
        {
            get { return _auxBoilerMappingCollection; }
            set { Set(() => AuxBoilerMappingCollection, ref _auxBoilerMappingCollection, value); }
        }
        /// <summary>
        /// Ballast pump count has no availability flag or collection, so it is the only value
        /// recorded for ballast pumps.
        /// </summary>
        public int BallastPumpsCount
        {
            get { return _ballastPumpsCount; }
            set { Set(() => BallastPumpsCount, ref _ballastPumpsCount, value); }
        }

        public bool IsThermalBoilerAvailable
        {
            get { return _isThermalBoilerAvailable; }
            set { Set(() => IsThermalBoilerAvailable, ref _isThermalBoilerAvailable, value); }
        }
        public int ThermalBoilerCount
        {
            get { return _thermalBoilerCount; }
            set { Set(() => ThermalBoilerCount, ref _thermalBoilerCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> ThermalBoilerMappingCollection
        {
            get { return _thermalBoilerMappingCollection; }
            set { Set(() => ThermalBoilerMappingCollection, ref _thermalBoilerMappingCollection, value); }
        }

        public bool IsBoilerFlowMeterAvailable
        {
            get { return _isBoilerFlowMeterAvailable; }
            set { Set(() => IsBoilerFlowMeterAvailable, ref _isBoilerFlowMeterAvailable, value); }
        }
        public bool IsBoilerCommonFlowMeterAvailable
        {
            get { return _isBoilerCommonFlowMeterAvailable; }
            set { Set(() => IsBoilerCommonFlowMeterAvailable, ref _isBoilerCommonFlowMeterAvailable, value); }
        }
        public int BoilerFlowMeterCount
        {
            get { return _boilerFlowMeterCount; }
            set { Set(() => BoilerFlowMeterCount, ref _boilerFlowMeterCount, value); }
        }
        public bool IsThermalBoilerFlowMeterAvailable
        {
            get { return _isThermalBoilerFlowMeterAvailable; }
            set { Set(() => IsThermalBoilerFlowMeterAvailable, ref _isThermalBoilerFlowMeterAvailable, value); }
        }

        public bool IsThermalBoilerCommonFlowMeterAvailable
        {
            get { return _isThermalBoilerCommonFlowMeterAvailable; }
            set { Set(() => IsThermalBoilerCommonFlowMeterAvailable, ref _isThermalBoilerCommonFlowMeterAvailable, value); }
        }
        public int ThermalBoilerFlowMeterCount
        {
            get { return _thermalBoilerFlowMeterCount; }
            set { Set(() => ThermalBoilerFlowMeterCount, ref _thermalBoilerFlowMeterCount, value); }
        }


        /// <summary>
        /// Changing the vessel type group here does not reset the cargo, pump room, stripping pump,
        /// compressor or crane values.
        /// </summary>
        public VesselTypeGroup SelectedVesselType
        {
            get { return _selectedVesselType; }
            set { Set(() => SelectedVesselType, ref _selectedVesselType, value); }
        }
        public int CargoPumpsCount
        {
            get { return _cargoPumpsCount; }
            set { Set(() => CargoPumpsCount, ref _cargoPumpsCount, value); }
        }
        public int PumpRoomCount
        {
            get { return _pumpRoomCount; }
            set { Set(() => PumpRoomCount, ref _pumpRoomCount, value); }
        }
        public int StrippingPumpsCount
        {
            get { return _strippingPumpsCount; }
            set { Set(() => StrippingPumpsCount, ref _strippingPumpsCount, value); }
        }
        /// <summary>
        /// CompressorCount is a separate value from MainCompressorCount and RefCompressorCount;
        /// setting one leaves the others unchanged.
        /// </summary>
        public int CompressorCount
        {
            get { return _compressorCount; }
            set { Set(() => CompressorCount, ref _compressorCount, value); }
        }
        /// <summary>
        /// IsVesselGeared and IsGearAvailable are two separate booleans, as are IsCraneAvailable
        /// and CranesCount.
        /// </summary>
        public bool IsVesselGeared
        {
            get { return _isVesselGeared; }
            set { Set(() => IsVesselGeared, ref _isVesselGeared, value); }
        }
        public int CranesCount
        {
            get { return _cranesCount; }
            set { Set(() => CranesCount, ref _cranesCount, value); }
        }

        public bool IsCargoAvailable
        {
            get { return _isCargoAvailable; }
            set { Set(() => IsCargoAvailable, ref _isCargoAvailable, value); }
        }
        /// <summary>
        /// IsCargoSelected and IsCargoAvailable are separate, as are IsPumpRoomSelected and
        /// PumpRoomCount; each setter changes only its own field.
        /// </summary>
        public bool IsCargoSelected
        {
            get { return _isCargoSelected; }
            set { Set(() => IsCargoSelected, ref _isCargoSelected, value); }
        }
        public bool IsPumpRoomSelected
        {
            get { return _isPumpRoomSelected; }
            set { Set(() => IsPumpRoomSelected, ref _isPumpRoomSelected, value); }
        }

        public bool IsStrippingPumpsAvailable
        {
            get { return _isStrippingPumpsAvailable; }
            set { Set(() => IsStrippingPumpsAvailable, ref _isStrippingPumpsAvailable, value); }
        }
        public bool IsCompressorAvailable
        {
            get { return _isCompressorAvailable; }
            set { Set(() => IsCompressorAvailable, ref _isCompressorAvailable, value); }
        }
        public bool IsCraneAvailable
        {
            get { return _isCraneAvailable; }
            set { Set(() => IsCraneAvailable, ref _isCraneAvailable, value); }
        }
        public bool IsGearAvailable
        {
            get { return _isGearAvailable; }
            set { Set(() => IsGearAvailable, ref _isGearAvailable, value); }
        }

        /// <summary>
        /// The FWG fitted flag does not clear the plant count, mapping collection or flow meter
        /// settings when it is set false.
        /// </summary>
        public bool IsFWGFitted
        {
            get { return _isFWGFitted; }
            set { Set(() => IsFWGFitted, ref _isFWGFitted, value); }
        }
        public int FWGPlantCount
        {
            get { return _fwgPlantCount; }
            set { Set(() => FWGPlantCount, ref _fwgPlantCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> FWGMappingCollection
        {
            get { return _fwgMappingCollection; }
            set { Set(() => FWGMappingCollection, ref _fwgMappingCollection, value); }
        }
        /// <summary>
        /// The common flow meter flag and FWGFlowMeterCount are stored independently, so one common
        /// meter can still be paired with any count.
        /// </summary>
        public bool IsFWGCommonFlowMeterFitted
        {
            get { return _isFWGCommonFlowMeterFitted; }
            set { Set(() => IsFWGCommonFlowMeterFitted, ref _isFWGCommonFlowMeterFitted, value); }
        }
        public int FWGFlowMeterCount
        {
            get { return _fwgFlowMeterCount; }
            set { Set(() => FWGFlowMeterCount, ref _fwgFlowMeterCount, value); }
        }

        public bool IsROFitted
        {
            get { return _isROFitted; }
            set { Set(() => IsROFitted, ref _isROFitted, value); }
        }
        /// <summary>
        /// The RO plant count is not checked against ROMappingCollection's size.
        /// </summary>
        public int ROPlantCount
        {
            get { return _roPlantCount; }
            set { Set(() => ROPlantCount, ref _roPlantCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> ROMappingCollection
        {
            get { return _roMappingCollection; }
            set { Set(() => ROMappingCollection, ref _roMappingCollection, value); }
        }
        public bool IsROCommonFlowMeterFitted
        {
            get { return _isROCommonFlowMeterFitted; }
            set { Set(() => IsROCommonFlowMeterFitted, ref _isROCommonFlowMeterFitted, value); }
        }
        public int ROFlowMeterCount
        {
            get { return _roFlowMeterCount; }
            set { Set(() => ROFlowMeterCount, ref _roFlowMeterCount, value); }
        }

        /// <summary>
        /// Purifier counts accept any int. The matching mapping collections must be resized by the
        /// code that sets the count.
        /// </summary>
        public int FuelPurifiersCount
        {
            get { return _fuelPurifiersCount; }
            set { Set(() => FuelPurifiersCount, ref _fuelPurifiersCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> FuelPurifierMappingCollection
        {
            get { return _fuelPurifierMappingCollection; }
            set { Set(() => FuelPurifierMappingCollection, ref _fuelPurifierMappingCollection, value); }
        }
        public int LubOilPurifiersCount
        {
            get { return _lubOilPurifiersCount; }
            set { Set(() => LubOilPurifiersCount, ref _lubOilPurifiersCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> LubPurifierMappingCollection
        {
            get { return _lubPurifierMappingCollection; }
            set { Set(() => LubPurifierMappingCollection, ref _lubPurifierMappingCollection, value); }
        }
        public int DieselOilPurifiersCount
        {
            get { return _dieselOilPurifiersCount; }
            set { Set(() => DieselOilPurifiersCount, ref _dieselOilPurifiersCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> DieselPurifierMappingCollection
        {
            get { return _dieselPurifierMappingCollection; }
            set { Set(() => DieselPurifierMappingCollection, ref _dieselPurifierMappingCollection, value); }
        }

        /// <summary>
        /// The main compressor flag, count and collection change only when assigned individually.
        /// </summary>
        public bool IsMainCompressorAvailable
        {
            get { return _isMainCompressorAvailable; }
            set { Set(() => IsMainCompressorAvailable, ref _isMainCompressorAvailable, value); }
        }
        public int MainCompressorCount
        {
            get { return _mainCompressorCount; }
            set { Set(() => MainCompressorCount, ref _mainCompressorCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> MainCompressorMappingCollection
        {
            get { return _mainCompressorMappingCollection; }
            set { Set(() => MainCompressorMappingCollection, ref _mainCompressorMappingCollection, value); }
        }

        /// <summary>
        /// The refrigeration compressor group is independent of the refrigerated compartment group
        /// that follows.
        /// </summary>
        public bool IsRefCompressorAvailable
        {
            get { return _isRefCompressorAvailable; }
            set { Set(() => IsRefCompressorAvailable, ref _isRefCompressorAvailable, value); }
        }
        public int RefCompressorCount
        {
            get { return _refCompressorCount; }
            set { Set(() => RefCompressorCount, ref _refCompressorCount, value); }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompressorMappingCollection
        {
            get { return _refCompressorMappingCollection; }
            set { Set(() => RefCompressorMappingCollection, ref _refCompressorMappingCollection, value); }
        }


        /// <summary>
        /// The refrigerated compartment flag and count do not build or clear the compartment
        /// mapping collection.
        /// </summary>
        public bool IsRefCompartmentAvailable
        {
            get { return _isRefCompartmentAvailable; }
            set { Set(() => IsRefCompartmentAvailable, ref _isRefCompartmentAvailable, value); }
        }
        public int RefCompartmentCount
        {
            get { return _refCompartmentCount; }
            set { Set(() => RefCompartmentCount, ref _refCompartmentCount, value); }
        }
        /// <summary>
        /// Like the other mapping collections, this one notifies only when it is replaced as a
        /// whole. Item changes inside it need their own notification.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompartmentMappingCollection
        {
            get { return _refCompartmentMappingCollection; }
            set { Set(() => RefCompartmentMappingCollection, ref _refCompartmentMappingCollection, value); }
        }
    }
}
