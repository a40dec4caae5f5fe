/*
 * Holds the bindable state for setting up a vessel's engine log book: tank lists, flags and counts
 * for air conditioning and accommodation blowers, and counts for the various engine-room tank
 * kinds. Every property setter goes through the base Set helper with its backing field, so all
 * values are stored the same way. The second constructor keeps the caller's collection of
 * EngineLogBookVesselSetupViewModel items and a vessel id. GetCollectionToSave hands that same
 * collection back for saving.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {

        #region Property Declaration

        /// <summary>
        /// Compartment list of TankDataViewModel items; the whole collection object can be swapped,
        /// not just its items.
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> RefCompartments
        {
            get
            {
                return _refCompartments;
            }
            set
            {
                // The property expression names the property and the ref argument lets Set write
                // the backing field, so the getter returns the new value afterwards.
                Set(() => RefCompartments, ref _refCompartments, value);
            }
        }
        /// <summary>
        /// Flag, count and mapping collection for air conditioning are stored separately; nothing
        /// here makes the count match the number of mapping items or clears them when the flag is
        /// false.
        /// </summary>
        public bool IsAirConditionAvailable
        {
            get
            {
                return _isAirConditionAvailable;
            }
            set
            {
                Set(() => IsAirConditionAvailable, ref _isAirConditionAvailable, value);
            }
        }
        public int AirConditionCount
        {
            get
            {
                return _airConditionCount;
            }
            set
            {
                Set(() => AirConditionCount, ref _airConditionCount, value);
            }
        }
        /// <summary>
        /// One ComponentDetailViewModel per mapped unit; replacing the collection swaps the whole
        /// list rather than editing it.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> AirConditionMappingCollection
        {
            get
            {
                return _airConditionMappingCollection;
            }
            set
            {
                Set(() => AirConditionMappingCollection, ref _airConditionMappingCollection, value);
            }
        }
        /// <summary>
        /// Same pattern as the air-conditioning group: the flag, AccomodationBlowerCount and
        /// AccomodationBlowerMappingCollection are independent values that callers keep consistent.
        /// </summary>
        public bool IsAccomodationBlowerAvailable
        {
            get
            {
                return _isAccomodationBlowerAvailable;
            }
            set
            {
                Set(() => IsAccomodationBlowerAvailable, ref _isAccomodationBlowerAvailable, value);
            }
        }
        public int AccomodationBlowerCount
        {
            get
            {
                return _accomodationBlowerCount;
            }
            set
            {
                Set(() => AccomodationBlowerCount, ref _accomodationBlowerCount, value);
            }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> AccomodationBlowerMappingCollection
        {
            get
            {
                return _accomodationBlowerMappingCollection;
            }
            set
            {
                Set(() => AccomodationBlowerMappingCollection, ref _accomodationBlowerMappingCollection, value);
            }
        }
        /// <summary>
        /// Tank counts from here on are plain ints with no range check in the setter, so zero or
        /// negative values are stored as given.
        /// </summary>
        public int MESumpTankCount
        {
            get
            {
                return _meSumpTankCount;
            }
            set
            {
                Set(() => MESumpTankCount, ref _meSumpTankCount, value);
            }
        }
        public int DGSumpTankCount
        {
            get
            {
                return _dgSumpTankCount;
            }
            set
            {
                Set(() => DGSumpTankCount, ref _dgSumpTankCount, value);
            }
        }
        public int MEExpansionTankCount
        {
            get
            {
                return _meExpansionTankCount;
            }
            set
            {
                Set(() => MEExpansionTankCount, ref _meExpansionTankCount, value);
            }
        }
        public int DGExpansionTankCount
        {
            get
            {
                return _dgExpansionTankCount;
            }
            set
            {
                Set(() => DGExpansionTankCount, ref _dgExpansionTankCount, value);
            }
        }
        public int TCDrainTanksCount
        {
            get
            {
                return _tcDrainTanksCount;
            }
            set
            {
                Set(() => TCDrainTanksCount, ref _tcDrainTanksCount, value);
            }
        }
        public int SternTubeDrainTanksCount
        {
            get
            {
                return _sternTubeDrainTanksCount;
            }
            set
            {
                Set(() => SternTubeDrainTanksCount, ref _sternTubeDrainTanksCount, value);
            }
        }
        public int FVCoolingTanksCount
        {
            get
            {
                return _fvCoolingTanksCount;
            }
            set
            {
                Set(() => FVCoolingTanksCount, ref _fvCoolingTanksCount, value);
            }
        }
        public int MECamShaftLubOilSumpTankCount
        {
            get
            {
                return _meCamShaftLubOilSumpTankCount;
            }
            set
            {
                Set(() => MECamShaftLubOilSumpTankCount, ref _meCamShaftLubOilSumpTankCount, value);
            }
        }
        public int FuelOilSettlingTankCount
        {
            get
            {
                return _fuelOilSettlingTankCount;
            }
            set
            {
                Set(() => FuelOilSettlingTankCount, ref _fuelOilSettlingTankCount, value);
            }
        }
        public int FuelOilServiceTankCount
        {
            get
            {
                return _fuelOilServiceTankCount;
            }
            set
            {
                Set(() => FuelOilServiceTankCount, ref _fuelOilServiceTankCount, value);
            }
        }
        /// <summary>
        /// FWTankCount and WaterTankList are stored separately; a count of 3 does not by itself
        /// create three list entries.
        /// </summary>
        public int FWTankCount
        {
            get
            {
                return _fwTankCount;
            }
            set
            {
                Set(() => FWTankCount, ref _fwTankCount, value);
            }
        }
        public SpecialisedObservableCollection<TankDataViewModel> WaterTankList
        {
            get
            {
                return _waterTankList;
            }
            set
            {
                Set(() => WaterTankList, ref _waterTankList, value);
            }
        }
        /// <summary>
        /// MarpolTankCount and MarpolTankList follow the same separate count-and-list pattern as
        /// the water tanks.
        /// </summary>
        public int MarpolTankCount
        {
            get
            {
                return _marpolTankCount;
            }
            set
            {
                Set(() => MarpolTankCount, ref _marpolTankCount, value);
            }
        }
        public SpecialisedObservableCollection<TankDataViewModel> MarpolTankList
        {
            get
            {
                return _marpolTankList;
            }
            set
            {
                Set(() => MarpolTankList, ref _marpolTankList, value);
            }
        }

        #endregion
        /// <summary>
        /// Uses the context from NavigationContext.DesignContext(); the entity collection and
        /// vessel id are not assigned here, so GetCollectionToSave returns null for objects built
        /// this way.
        /// </summary>
        public SetupEngineLogBookDataViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// entityCollection is kept by reference, so later edits through this view model act on the
        /// caller's collection.
        /// </summary>
        public SetupEngineLogBookDataViewModel(SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> entityCollection, string vesselId, INavigationContext context)
            : base(context)
        {
            _entityCollection = entityCollection;
            // A null argument is replaced with an empty collection, so an object built by this
            // constructor starts with a non-null collection to save.
            if (_entityCollection == null)
            {
                _entityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>();
            }
            // Stores the vessel id exactly as passed; null or empty is not checked here.
            this._vesselId = vesselId;
        }

        /// <summary>
        /// Returns the held collection object itself, not a copy; saving code sees every change
        /// made to its items.
        /// </summary>
        public SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> GetCollectionToSave()
        {
            return _entityCollection;
        }
    }
}
