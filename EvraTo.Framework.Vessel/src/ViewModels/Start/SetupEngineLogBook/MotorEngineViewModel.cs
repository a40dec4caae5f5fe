/*
 * Holds the setup-form state for a motor-driven vessel's main engines, building one numbered
 * cylinder-detail entry per main engine and tying the revolution counter to the propeller type.
 * Setting MainEngineCount rebuilds the engine list and, for a single engine, fixes the propeller
 * count at one. The context constructor hooks the base class's propeller-type callback to
 * SetRevolutionCounter, which can make the counter read-only and switch it off. The parameterless
 * constructor fills sample values only in design mode. Cleanup releases the engine list's items,
 * then the list itself, before the base cleanup runs.
 */
#region ::Using::
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// Motor Engine Modal View Model
    /// </summary>
    public class MotorEngineViewModel : EngineViewModel
    {
        /// <summary>
        /// Number of main engines; zero or a negative value leaves an empty engine list.
        /// </summary>
        private int _mainEngineCount;

        private bool _isRevolutionCounterReadOnly;
        private bool _isRevolutionCounterAvailable;
        private bool _isSelectedCrankpinBearingMotoringOnboardAvailable;
        private bool _isMainBearingMotoringOnboardAvailable;
        private bool _isCamshaftTankAvailable;
        private int _camShaftTanksCount;
        private MotorPropulsionMainEngineListViewModel _motorPropulsionMainEngineList;

        public int MainEngineCount
        {
            get => _mainEngineCount;

            set
            {
                // The list below is rebuilt on every assignment, even when Set leaves the value
                // unchanged, so any earlier list contents are replaced.
                Set(() => MainEngineCount, ref _mainEngineCount, value);
                if (_mainEngineCount > 0)
                {
                    // A fresh list per assignment; e.g. a count of 3 yields entries numbered 1, 2
                    // and 3 (i + 1), each with empty component lists.
                    MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext);
                    for (var i = 0; i < _mainEngineCount; i++)
                    {
                        var cylinderDetailViewModel = new CylinderDetailViewModel(NavigationContext, true, i + 1, null, new System.Collections.Generic.List<ComponentDetailViewModel>(), new System.Collections.Generic.List<ComponentDetailViewModel>(), new System.Collections.Generic.List<ComponentDetailViewModel>());
                        MotorPropulsionMainEngineList.Add(cylinderDetailViewModel);
                    }

                    // Only a single main engine fixes the propeller count; with 2 or more the user
                    // may pick it freely.
                    if (_mainEngineCount == 1)
                    {
                        IsPropellerCountFixed = true;
                    }
                    else
                    {
                        IsPropellerCountFixed = false;
                    }
                    if (IsPropellerCountFixed)
                    {
                        // Here _mainEngineCount is always 1, so PropellerCount becomes 1.
                        PropellerCount = _mainEngineCount;
                    }
                }
                else
                {
                    MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Has no setter; it changes only through SetRevolutionCounter, which raises its change
        /// notice itself.
        /// </summary>
        public bool IsRevolutionCounterReadOnly => _isRevolutionCounterReadOnly;

        public bool IsRevolutionCounterAvailable
        {
            get => _isRevolutionCounterAvailable;

            set => Set(() => IsRevolutionCounterAvailable, ref _isRevolutionCounterAvailable, value);
        }

        public bool IsSelectedCrankpinBearingMotoringOnboardAvailable
        {
            get => _isSelectedCrankpinBearingMotoringOnboardAvailable;

            set => Set(() => IsSelectedCrankpinBearingMotoringOnboardAvailable, ref _isSelectedCrankpinBearingMotoringOnboardAvailable, value);
        }

        public bool IsMainBearingMotoringOnboardAvailable
        {
            get => _isMainBearingMotoringOnboardAvailable;

            set => Set(() => IsMainBearingMotoringOnboardAvailable, ref _isMainBearingMotoringOnboardAvailable, value);
        }

        public bool IsCamshaftTankAvailable
        {
            get => _isCamshaftTankAvailable;

            set => Set(() => IsCamshaftTankAvailable, ref _isCamshaftTankAvailable, value);
        }

        public int CamShaftTanksCount
        {
            get => _camShaftTanksCount;

            set => Set(() => CamShaftTanksCount, ref _camShaftTanksCount, value);
        }

        public MotorPropulsionMainEngineListViewModel MotorPropulsionMainEngineList
        {
            get => _motorPropulsionMainEngineList;

            set => Set(() => MotorPropulsionMainEngineList, ref _motorPropulsionMainEngineList, value);
        }

        public MotorEngineViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Design-time sample data; the list assigned next replaces the one this count
                // builds.
                this.MainEngineCount = 3;
                this.MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel();
                this.IsSelectedCrankpinBearingMotoringOnboardAvailable = true;
                this.IsMainBearingMotoringOnboardAvailable = true;
                this.IsRevolutionCounterAvailable = true;
                this.IsCamshaftTankAvailable = true;
                this.CamShaftTanksCount = 2;
                this.IsTorsionMeterAvailable = true;
                this.TorsionMeterCount = 2;
                this.PropellerCount = 2;
                this.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>
                {
                    new PropellerDataViewModel(),
                    new PropellerDataViewModel()
                };
                this.IsThrusterAvailable = true;
                this.ThrusterCount = 2;
                this.SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>
                {
                    new ThrusterDataViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),1,null){SelectedThrusterType= EvraTo.DataServices.Shared.Enumerations.Vessel.ThrusterType.Inline },
                    new ThrusterDataViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),2,null){SelectedThrusterType= EvraTo.DataServices.Shared.Enumerations.Vessel.ThrusterType.Inline }
                };
            }
        }

        public MotorEngineViewModel(INavigationContext context) : base(context)
        {
            // The base class holds this delegate and decides when a propeller type change invokes
            // it.
            OnPropellerTypeChange = SetRevolutionCounter;
        }

        /// <summary>
        /// A propeller type that isn't fixed makes the counter read-only and forces it unavailable;
        /// a fixed type makes it editable but leaves the availability flag as it was.
        /// </summary>
        private void SetRevolutionCounter(bool isPropellerTypeFixed)
        {
            _isRevolutionCounterReadOnly = !isPropellerTypeFixed;
            if (_isRevolutionCounterReadOnly)
                IsRevolutionCounterAvailable = false;
            // Raised by hand because the property is computed from the field and has no setter to
            // notify.
            RaisePropertyChanged(() => IsRevolutionCounterReadOnly);
        }

        public override void Cleanup()
        {
            // Items are cleaned before the list, and the field is nulled so a second Cleanup call
            // skips this block.
            if (_motorPropulsionMainEngineList != null)
            {
                _motorPropulsionMainEngineList.CleanupItems();
                _motorPropulsionMainEngineList.Cleanup();
                _motorPropulsionMainEngineList = null;
            }

            base.Cleanup();
        }
    }
}
