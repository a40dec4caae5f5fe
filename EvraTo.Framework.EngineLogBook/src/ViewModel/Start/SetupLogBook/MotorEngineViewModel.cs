// In accordance with StyleCop rules
#region namespaces

using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    /// <summary>
    /// View model for the motor engine details of the log book setup
    /// </summary>
    public class MotorEngineViewModel : EngineViewModel
    {
        #region Properties

        /// <summary>
        /// Set and Get MainEngineCount
        /// </summary>
        private int _mainEngineCount;

        /// <summary>
        /// Gets and sets engine count
        /// </summary>
        public int MainEngineCount
        {
            get
            {
                return _mainEngineCount;
            }

            set
            {
                // EngineCount is copied from MainEngineCount on every assignment, even when Set
                // reports no change, so the base class always follows this value.
                bool isCountChanged = Set(() => MainEngineCount, ref _mainEngineCount, value);
                this.EngineCount = this.MainEngineCount;
                // Zero or a negative count leaves an empty list. Any positive count builds one
                // cylinder detail entry per main engine.
                if (value > 0)
                {
                    // The list is rebuilt only when the count changed or no list exists yet, so
                    // per-engine entries typed in before are kept when the same count is set again.
                    if (isCountChanged || this._motorPropulsionMainEngineList == null)
                    {
                        List<CylinderDetailViewModel> mainEngineItems = new List<CylinderDetailViewModel>();
                        for (int index = 0; index < value; index++)
                        {
                            // Entries are numbered from one, so index 0 becomes engine 1. Each entry
                            // gets its own empty component lists and the on-board PC change action, so
                            // its edits reach that callback rather than the engine auto-save one.
                            CylinderDetailViewModel viewModel = new CylinderDetailViewModel(NavigationContext, true, index + 1, null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), this._internalChangesRaised);
                            mainEngineItems.Add(viewModel);
                        }

                        MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext, mainEngineItems);
                    }
                    // Inside this branch the count is always positive, so the zero test here never
                    // matches; only a single engine fixes the propeller count.
                    if (this._mainEngineCount == 1 || this._mainEngineCount == 0)
                    {
                        this.IsPropellerCountFixed = true;
                    }
                    else
                    {
                        this.IsPropellerCountFixed = false;
                    }

                    // With the count fixed, PropellerCount follows the engine count, so one engine
                    // gives one propeller. With two or more engines the current PropellerCount is
                    // left as it is.
                    if (this.IsPropellerCountFixed)
                    {
                        this.PropellerCount = this._mainEngineCount;
                    }
                }
                else
                {
                    MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext);
                }

                // Runs unconditionally, together with the save raised by the
                // MotorPropulsionMainEngineList setter above, so one assignment can trigger
                // auto-save more than once.
                RaiseEngineChanges();
            }
        }

        /// <summary>
        /// Set and Get whether the field IsRevolutionCounterReadOnly is read only or not
        /// </summary>
        private bool _isRevolutionCounterReadOnly;

        /// <summary>
        /// Gets whether field is read only by propeller type fixed pitch
        /// </summary>
        public bool IsRevolutionCounterReadOnly
        {
            // Changed only through SetRevolutionCounter, which raises the property change itself,
            // so there is no setter.
            get
            {
                return this._isRevolutionCounterReadOnly;
            }
        }

        /// <summary>
        /// Set and Get Revolution counter falg - Yes
        /// </summary>
        private bool _isRevolutionCounterAvailableYes;

        /// <summary>
        /// Gets and sets Yes for IsRevolutionCounterAvailable field
        /// </summary>
        public bool IsRevolutionCounterAvailableYes
        {
            get
            {
                return this._isRevolutionCounterAvailableYes;
            }

            set
            {
                // Only the Yes flag triggers auto-save. The paired No setter stays silent, so the
                // Yes change alone drives saving for this pair.
                if (Set(() => IsRevolutionCounterAvailableYes, ref _isRevolutionCounterAvailableYes, value))
                    RaiseEngineChanges();
            }
        }

        /// <summary>
        /// Set and Get Revolution counter falg - No
        /// </summary>
        private bool _isRevolutionCounterAvailableNo;

        /// <summary>
        /// Gets and sets No for IsRevolutionCounterAvailable field
        /// </summary>
        public bool IsRevolutionCounterAvailableNo
        {
            get
            {
                return this._isRevolutionCounterAvailableNo;
            }

            set
            {
                Set(() => IsRevolutionCounterAvailableNo, ref _isRevolutionCounterAvailableNo, value);
            }
        }

        /// <summary>
        /// Set and Get Selected Crankpin Bearing Monitoring (Onboard PC) flag - Yes
        /// </summary>
        private bool _isSelectedCrankpinBearingMonitoringOnboardAvailableYes;

        /// <summary>
        /// Gets and sets Yes for IsSelectedCrankpinBearingMonitoringOnboardAvailable field
        /// </summary>
        public bool IsSelectedCrankpinBearingMonitoringOnboardAvailableYes
        {
            get
            {
                return this._isSelectedCrankpinBearingMonitoringOnboardAvailableYes;
            }

            set
            {
                // As with the revolution counter, only the Yes side saves; the No flag is updated
                // without raising engine changes.
                if (Set(() => IsSelectedCrankpinBearingMonitoringOnboardAvailableYes, ref _isSelectedCrankpinBearingMonitoringOnboardAvailableYes, value))
                    RaiseEngineChanges();
            }
        }

        /// <summary>
        /// Set and Get Selected Crankpin Bearing Monitoring (Onboard PC) flag - No
        /// </summary>
        private bool _isSelectedCrankpinBearingMonitoringOnboardAvailableNo;

        /// <summary>
        /// Gets and sets No for IsSelectedCrankpinBearingMonitoringOnboardAvailable field
        /// </summary>
        public bool IsSelectedCrankpinBearingMonitoringOnboardAvailableNo
        {
            get
            {
                return this._isSelectedCrankpinBearingMonitoringOnboardAvailableNo;
            }

            set
            {
                Set(() => IsSelectedCrankpinBearingMonitoringOnboardAvailableNo, ref _isSelectedCrankpinBearingMonitoringOnboardAvailableNo, value);
            }
        }

        /// <summary>
        /// Set and Get Main Bearing Monitoring (Onboard PC) flag - Yes
        /// </summary>
        private bool _isMainBearingMonitoringOnboardAvailableYes;

        /// <summary>
        /// Gets and sets Yes for IsMainBearingMonitoringOnboardAvailable field
        /// </summary>
        public bool IsMainBearingMonitoringOnboardAvailableYes
        {
            get
            {
                return this._isMainBearingMonitoringOnboardAvailableYes;
            }

            set
            {
                // Auto-save fires only when the value actually changed, because Set returns false
                // on an equal value.
                if (Set(() => IsMainBearingMonitoringOnboardAvailableYes, ref _isMainBearingMonitoringOnboardAvailableYes, value)) 
                    RaiseEngineChanges();
            }
        }

        /// <summary>
        /// Set and Get Main Bearing Monitoring (Onboard PC) flag - No
        /// </summary>
        private bool _isMainBearingMonitoringOnboardAvailableNo;

        /// <summary>
        /// Gets and sets No for IsMainBearingMonitoringOnboardAvailable field
        /// </summary>
        public bool IsMainBearingMonitoringOnboardAvailableNo
        {
            get
            {
                return this._isMainBearingMonitoringOnboardAvailableNo;
            }

            set
            {
                Set(() => IsMainBearingMonitoringOnboardAvailableNo, ref _isMainBearingMonitoringOnboardAvailableNo, value);
            }
        }

        /// <summary>
        /// Set and Get Camshaft Lub Oil Tank available flag - Yes
        /// </summary>
        private bool _isCamshaftTankAvailableYes;

        /// <summary>
        /// Gets and sets Yes for IsCamshaftTankAvailableYes field
        /// </summary>
        public bool IsCamshaftTankAvailableYes
        {
            get
            {
                return this._isCamshaftTankAvailableYes;
            }

            set
            {
                if (Set(() => IsCamshaftTankAvailableYes, ref _isCamshaftTankAvailableYes, value))
                {
                    RaiseEngineChanges();
                    // Other view models listen on this token for the main engine camshaft lub oil
                    // tank. The message carries the new Yes value and is sent only when it
                    // changed.
                    Messenger.Default.Send(IsCamshaftTankAvailableYes, "UpdateMECamshaftLubOilTank");
                }
            }
        }

        /// <summary>
        /// Set and Get Camshaft Lub Oil Tank available flag - No
        /// </summary>
        private bool _isCamshaftTankAvailableNo;

        /// <summary>
        /// Gets and sets No for IsCamshaftTankAvailable field
        /// </summary>
        public bool IsCamshaftTankAvailableNo
        {
            get
            {
                return this._isCamshaftTankAvailableNo;
            }

            set
            {
                Set(() => IsCamshaftTankAvailableNo, ref _isCamshaftTankAvailableNo, value);
            }
        }

        /// <summary>
        /// Set and Get Camshaft tanks count
        /// </summary>
        private int _camShaftTanksCount;

        /// <summary>
        /// Gets and sets CamShaftTanksCount field
        /// </summary>
        public int CamShaftTanksCount
        {
            get
            {
                return this._camShaftTanksCount;
            }

            set
            {
                // RaiseEngineChanges is called even when Set reports no change, so rebinding the
                // same count still triggers auto-save.
                Set(() => CamShaftTanksCount, ref _camShaftTanksCount, value); 
                RaiseEngineChanges();
            }
        }

        /// <summary>
        /// Set and Get Sepcilised obervable collection for the items 
        /// </summary>
        private MotorPropulsionMainEngineListViewModel _motorPropulsionMainEngineList;

        /// <summary>
        /// Gets and sets MotorPropulsionMainEngineList field
        /// </summary>
        public MotorPropulsionMainEngineListViewModel MotorPropulsionMainEngineList
        {
            get
            {
                return this._motorPropulsionMainEngineList;
            }

            set
            {
                // Every replacement of the list, including a rebuild from MainEngineCount, is
                // pushed to auto-save.
                Set(() => MotorPropulsionMainEngineList, ref _motorPropulsionMainEngineList, value);
                RaiseEngineChanges();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorEngineViewModel" /> class.
        /// MotorEngineViewModel - Constructor
        /// </summary>
        public MotorEngineViewModel()
        {
            // Sample data for the XAML designer only. At run time the parameterless constructor
            // leaves every field at its default and no callbacks are set.
            if (IsInDesignMode)
            {
                // Setting this to 3 already builds a list, but the line below replaces it with the
                // design-time list of three blank cylinders.
                this.MainEngineCount = 3;
                this.MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel();
                IsSelectedCrankpinBearingMonitoringOnboardAvailableYes = true;
                IsMainBearingMonitoringOnboardAvailableYes = true;

                IsRevolutionCounterAvailableYes = true;
                IsCamshaftTankAvailableYes = true;
                CamShaftTanksCount = 2;
                IsTorsionMeterAvailable = true;
                TorsionMeterCount = 2;
                PropellerCount = 2;

                PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>();
                PropellerPitchCollection.Add(new PropellerDataViewModel());
                PropellerPitchCollection.Add(new PropellerDataViewModel());

                IsThrusterAvailable = true;
                ThrusterCount = 2;
                SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>();
                SelectedThrusterTypeCollection.Add(new ThrusterDataViewModel(NavigationContext.DesignContext(), 1, null, null) { SelectedThrusterType = DataServices.Shared.Enumerations.Vessel.ThrusterType.Tunnel });
                SelectedThrusterTypeCollection.Add(new ThrusterDataViewModel(NavigationContext.DesignContext(), 2, null, null) { SelectedThrusterType = DataServices.Shared.Enumerations.Vessel.ThrusterType.Tunnel });
            }
        }

        /// <summary>
        /// Action to let main parameters can be raised
        /// </summary>
        private Action _engineChangesRaised;

        /// <summary>
        /// Action to let on-board PC paramteres can be raised
        /// </summary>
        private Action _internalChangesRaised;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorEngineViewModel" /> class.
        /// MotorEngineViewModel - Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="mainChangesRaised">Action type property</param>
        /// <param name="propellerDataChangesRaised">Action type property</param>
        /// <param name="thrusterDataChagesRaised">Action type property</param>
        /// <param name="engineChangesRaised">Action type property</param>
        /// <param name="internalComponentChangesRaised">Action type property</param>
        public MotorEngineViewModel(INavigationContext context, Action mainChangesRaised, Action propellerDataChangesRaised, Action thrusterDataChagesRaised, Action engineChangesRaised, Action internalComponentChangesRaised)
            : base(context, mainChangesRaised, propellerDataChangesRaised, thrusterDataChagesRaised)
        {
            // Both actions may be null; RaiseEngineChanges checks before calling, and the cylinder
            // entries receive the internal one as is.
            this._engineChangesRaised = engineChangesRaised;
            this._internalChangesRaised = internalComponentChangesRaised;
            // The base class calls this when the propeller type changes, so the revolution counter
            // rules follow the chosen propeller type.
            this.OnPropellerTypeChange = new Action<bool>(this.SetRevolutionCounter);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raise engine changes for auto saving
        /// </summary>
        private void RaiseEngineChanges()
        {
            if (this._engineChangesRaised != null)
            {
                this._engineChangesRaised();
            }
        }

        /// <summary>
        /// Set revolution counter for reading
        /// </summary>
        /// <param name="isPropellerTypeFixed">isPropellerTypeFixed property</param>
        private void SetRevolutionCounter(bool isPropellerTypeFixed)
        {
            // A propeller type that is not fixed makes the counter read only and forces the answer
            // to No. Setting Yes to false saves only when it was true before.
            this._isRevolutionCounterReadOnly = !isPropellerTypeFixed;
            if (this._isRevolutionCounterReadOnly)
            {
                this.IsRevolutionCounterAvailableYes = false;
                this.IsRevolutionCounterAvailableNo = true;
            }
            else
            {
                // When the counter becomes editable nothing is reset, so this explicit call saves
                // the new state.
                this.RaiseEngineChanges();
            }

            // Raised by hand because the backing field is written directly rather than through
            // Set.
            this.RaisePropertyChanged(() => IsRevolutionCounterReadOnly);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clear up the memory
        /// </summary>
        public override void Cleanup()
        {
            // Items are cleaned up before the collection itself, then the reference is dropped so
            // Cleanup can run again without touching a disposed list.
            if (this._motorPropulsionMainEngineList != null)
            {
                this._motorPropulsionMainEngineList.CleanupItems();
                this._motorPropulsionMainEngineList.Cleanup();
                this._motorPropulsionMainEngineList = null;
            }

            // Dropping the callbacks stops any later property change on this instance from
            // reaching auto-save.
            this._engineChangesRaised = null;
            this._internalChangesRaised = null;
            base.Cleanup();
        }

        #endregion
    }

    /// <summary>
    /// View model class for motor propulsion main engine collection items
    /// </summary>
    public class MotorPropulsionMainEngineListViewModel : SpecialisedObservableCollection<CylinderDetailViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MotorPropulsionMainEngineListViewModel"/> class.
        /// MotorPropulsionMainEngineListViewModel - Constructor
        /// </summary>
        public MotorPropulsionMainEngineListViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time only: three blank cylinders to match the designer's main engine count of
            // 3.
            base.Add(new CylinderDetailViewModel());
            base.Add(new CylinderDetailViewModel());
            base.Add(new CylinderDetailViewModel());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorPropulsionMainEngineListViewModel"/> class.
        /// MotorPropulsionMainEngineListViewModel - Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        public MotorPropulsionMainEngineListViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorPropulsionMainEngineListViewModel"/> class.
        /// MotorPropulsionMainEngineListViewModel - Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="itemsCollection">CylinderDetailViewModel type parameter</param>
        public MotorPropulsionMainEngineListViewModel(INavigationContext context, List<CylinderDetailViewModel> itemsCollection) : base(context, itemsCollection)
        {
        }
    }
}
