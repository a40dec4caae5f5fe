/*
 * Holds the engine setup form state and keeps dependent fields consistent inside property setters.
 * Availability flags reset or copy counts for the gear box, torsion meters and flow meters. Count
 * setters rebuild child lists of PropellerDataViewModel and ThrusterDataViewModel numbered from 1.
 * Each setter stores its value through Set first and then writes other properties, so one
 * assignment can cascade: setting PropellerCount rebuilds the pitch list and, while torsion meters
 * are available, updates TorsionMeterCount. The context constructor fills the fixed option lists,
 * and Cleanup releases the collections and the propeller type callback.
 */
using System;
using System.Linq.Expressions;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// EngineViewModel
    /// </summary>  
    public class EngineViewModel : BaseViewModel
    {


        #region Fields
        /// <summary>
        /// Public callback raised by the SelectedPropellerType setter with false for fixed pitch
        /// and true otherwise; it stays null unless a caller assigns it, and Cleanup clears it.
        /// </summary>
        public Action<bool> OnPropellerTypeChange;
        private EngineType _selectedPropulsionType;
        private bool _isGearBoxEnable;
        private bool _isGearBoxAvailable;
        private int _gearBoxCount;
        private SpecialisedObservableCollection<TimeSlotType> _timeSlotTypeCollection;
        private TimeSlotType _selectedTimeSlotType;
        private SpecialisedObservableCollection<PropellerType> _propellerTypeCollection;
        private PropellerType _selectedPropellerType;
        private int _propellerCount;
        private bool _isTorsionMeterAvailable;
        private int _torsionMeterCount;
        private bool _isPropellerCountFixed;
        private bool _isPitchListVisible;
        /// <summary>
        /// One PropellerDataViewModel per propeller, replaced whenever PropellerCount is assigned.
        /// </summary>
        private SpecialisedObservableCollection<PropellerDataViewModel> _propellerPitchCollection;
        private bool _isThrusterAvailable;
        private int _thrusterCount;
        private SpecialisedObservableCollection<ThrusterType> _thrusterTypeCollection;
        /// <summary>
        /// One ThrusterDataViewModel per thruster, replaced whenever ThrusterCount is assigned.
        /// </summary>
        private SpecialisedObservableCollection<ThrusterDataViewModel> _selectedThrusterTypeCollection;
        private bool _isFlowMeterAvailable;
        private bool _isCommonFlowMeterAvailable;
        private int _flowMeterCount;
        private bool _isAuxBoilerAvailable;
        #endregion Fields

        #region Properties
        public EngineType SelectedPropulsionType
        {
            get => _selectedPropulsionType;
            set => Set(() => SelectedPropulsionType, ref _selectedPropulsionType, value);
        }

        public bool IsGearBoxEnable
        {
            get => _isGearBoxEnable;
            set => Set(() => IsGearBoxEnable, ref _isGearBoxEnable, value);
        }

        
        public bool IsGearBoxAvailable
        {
            get => _isGearBoxAvailable;
            set
            {
                Set(() => IsGearBoxAvailable, ref _isGearBoxAvailable, value);

                // Turning the gear box off resets GearBoxCount to 0; turning it on leaves the
                // count unchanged.
                if (_isGearBoxAvailable == false)
                {
                    GearBoxCount = 0;
                }
            }
        }

        public int GearBoxCount
        {
            get => _gearBoxCount;
            set => Set(() => GearBoxCount, ref _gearBoxCount, value);
        }

        public SpecialisedObservableCollection<TimeSlotType> TimeSlotTypeCollection
        {
            get => _timeSlotTypeCollection;
            set => Set(() => TimeSlotTypeCollection, ref _timeSlotTypeCollection, value);
        }

        public TimeSlotType SelectedTimeSlotType
        {
            get => _selectedTimeSlotType;
            set => Set(() => SelectedTimeSlotType, ref _selectedTimeSlotType, value);
        }

        public SpecialisedObservableCollection<PropellerType> PropellerTypeCollection
        {
            get => _propellerTypeCollection;
            set => Set(() => PropellerTypeCollection, ref _propellerTypeCollection, value);
        }

        public PropellerType SelectedPropellerType
        {
            get => _selectedPropellerType;
            set
            {
                Set(() => SelectedPropellerType, ref _selectedPropellerType, value);
                // Only FixedPitch hides the pitch list; every other type, such as
                // ControllablePitch, shows it and passes true to the callback, which runs before
                // IsPitchListVisible changes.
                if (_selectedPropellerType == PropellerType.FixedPitch)
                {
                    OnPropellerTypeChange?.Invoke(false);
                    IsPitchListVisible = false;
                }
                else
                {
                    OnPropellerTypeChange?.Invoke(true);
                    IsPitchListVisible = true;
                }
            }

           
        }     
        public int PropellerCount
        {
            get => _propellerCount;
            set
            {
                Set(() => PropellerCount, ref _propellerCount, value);

                // The list is replaced on every assignment, even when the value is unchanged, so
                // pitch data entered earlier is dropped. For example, PropellerCount = 3 gives
                // entries numbered 1, 2 and 3, and zero or a negative value gives an empty list.
                PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(this.NavigationContext);

                for(int index=0;index< _propellerCount; index++)
                {
                    PropellerPitchCollection.Add(new PropellerDataViewModel(NavigationContext,index+1 , null));
                }

                // While torsion meters are available they follow the propeller count one to one;
                // otherwise TorsionMeterCount is left untouched here.
                if (_isTorsionMeterAvailable==true)
                {
                    TorsionMeterCount = _propellerCount;
                }
            }
        }

        public bool IsTorsionMeterAvailable
        {
            get => _isTorsionMeterAvailable;
            set
            {
                Set(() => IsTorsionMeterAvailable, ref _isTorsionMeterAvailable, value);

                // Enabling copies the current propeller count, so 2 propellers give 2 meters;
                // disabling resets the count to 0.
                if (_isTorsionMeterAvailable == true)
                {
                    TorsionMeterCount = _propellerCount;
                }
                else
                {
                    TorsionMeterCount = 0;
                }
            }
        }

        public int TorsionMeterCount
        {
            get => _torsionMeterCount;
            set => Set(() => TorsionMeterCount, ref _torsionMeterCount, value);
        }

        /// <summary>
        /// This class attaches no side effects to the flag; DieselElectricEngineViewModel sets it
        /// from its motor count.
        /// </summary>
        public bool IsPropellerCountFixed
        {
            get => _isPropellerCountFixed;
            set => Set(() => IsPropellerCountFixed, ref _isPropellerCountFixed, value);
         }

        public bool IsPitchListVisible
        {
            get => _isPitchListVisible;
            set => Set(() => IsPitchListVisible, ref _isPitchListVisible, value);
        }

        public SpecialisedObservableCollection<PropellerDataViewModel> PropellerPitchCollection
        {
            get => _propellerPitchCollection;
            set => Set(() => PropellerPitchCollection, ref _propellerPitchCollection, value);
        }

        public bool IsThrusterAvailable
        {
            get => _isThrusterAvailable;
            set => Set(() => IsThrusterAvailable, ref _isThrusterAvailable, value);
        }

        public int ThrusterCount
        {
            get => _thrusterCount;
            set
            {
                Set(() => ThrusterCount, ref _thrusterCount, value);

                // Like the pitch list, this list is rebuilt on every assignment, with entries
                // numbered from 1 and a null third argument, so earlier thruster selections are
                // dropped.
                SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>(this.NavigationContext);

                for (int index = 0; index < _thrusterCount; index++)
                {
                    SelectedThrusterTypeCollection.Add(new ThrusterDataViewModel(NavigationContext, index + 1, null));
                }
            }
        }

        public SpecialisedObservableCollection<ThrusterType> ThrusterTypeCollection
        {
            get => _thrusterTypeCollection;
            set => Set(() => ThrusterTypeCollection, ref _thrusterTypeCollection, value);
        }

        public SpecialisedObservableCollection<ThrusterDataViewModel> SelectedThrusterTypeCollection
        {
            get => _selectedThrusterTypeCollection;
            set => Set(() => SelectedThrusterTypeCollection, ref _selectedThrusterTypeCollection, value);
        }

        public bool IsFlowMeterAvailable
        {
            get => _isFlowMeterAvailable;
            set
            {
                Set(() => IsFlowMeterAvailable, ref _isFlowMeterAvailable, value);

                // Disabling flow meters clears the common-meter flag and also sets the count to 0
                // explicitly, because clearing that flag does not touch the count; enabling
                // changes neither value.
                if(_isFlowMeterAvailable==false)
                {
                    IsCommonFlowMeterAvailable = _isFlowMeterAvailable;
                    FlowMeterCount = 0;
                }
            }
            
        }

        public bool IsCommonFlowMeterAvailable
        {
            get => _isCommonFlowMeterAvailable;
            set
            {
                Set(() => IsCommonFlowMeterAvailable, ref _isCommonFlowMeterAvailable, value);

                // A common meter means one meter in total, so the count becomes 1; clearing the
                // flag leaves the count as it was.
                if (_isCommonFlowMeterAvailable == true)
                {
                    FlowMeterCount = 1;
                }
            }
        }

        public int FlowMeterCount
        {
            get => _flowMeterCount;
            set => Set(() => FlowMeterCount, ref _flowMeterCount, value);
        }

        public bool IsAuxBoilerAvailable
        {
            get => _isAuxBoilerAvailable;
            set => Set(() => IsAuxBoilerAvailable, ref _isAuxBoilerAvailable, value);
        }
        #endregion Properties

        #region Constructors
        public EngineViewModel() : base(NavigationContext.DesignContext())
        {
        }

        public EngineViewModel(INavigationContext context) : base(context)
        {
            // Fills the selectable option lists when they are not yet set; the parameterless
            // constructor skips this, so in that instance the lists stay null.
            if (TimeSlotTypeCollection == null)
            {
                TimeSlotTypeCollection = new SpecialisedObservableCollection<TimeSlotType>()
                {
                    TimeSlotType.Auto,
                    TimeSlotType.Engine,
                    TimeSlotType.Off
                };
            }

            if (PropellerTypeCollection == null)
            {
                PropellerTypeCollection = new SpecialisedObservableCollection<PropellerType>()
                {
                    PropellerType.FixedPitch,
                    PropellerType.ControllablePitch
                };
            }

            if (ThrusterTypeCollection == null)
            {

                ThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterType>()
                {
                    ThrusterType.Bow,
                    ThrusterType.Stern,
                    ThrusterType.BowAndStern
                };
            }

            // The auxiliary boiler defaults to available for any instance built with a context.
            IsAuxBoilerAvailable = true;

        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Releases the collections and their items through the fields rather than the properties,
        /// so Set is not called for these resets. The callback is cleared first so that no handler
        /// stays referenced, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            OnPropellerTypeChange = null;

            if (_propellerTypeCollection != null)
            {
                _propellerTypeCollection.CleanupItems();
                _propellerTypeCollection.Cleanup();
                _propellerTypeCollection = null;
            }
            
            if (_propellerPitchCollection != null)
            {
                _propellerPitchCollection.CleanupItems();
                _propellerPitchCollection.Cleanup();
                _propellerPitchCollection = null;
            }

            if (_thrusterTypeCollection != null)
            {
                _thrusterTypeCollection.CleanupItems();
                _thrusterTypeCollection.Cleanup();
                _thrusterTypeCollection = null;
            }

            if (_selectedThrusterTypeCollection != null)
            {
                _selectedThrusterTypeCollection.CleanupItems();
                _selectedThrusterTypeCollection.Cleanup();
                _selectedThrusterTypeCollection = null;
            }

            base.Cleanup();
        }


        #endregion Public Methods
    }
}
