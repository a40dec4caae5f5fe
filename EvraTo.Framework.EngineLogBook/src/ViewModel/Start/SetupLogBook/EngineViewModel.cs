/*
 * Holds the engine, gearbox, flow meter, propeller and thruster setup values of a logbook setup
 * screen, and keeps dependent values consistent when one of them changes. Property setters cascade
 * into each other: turning an availability flag off zeroes its count, and setting a propeller or
 * thruster count rebuilds one numbered row view model per unit. Changes are reported through three
 * callbacks handed to the constructor: one for general settings, one for propeller data and one
 * for thruster data. The rows receive the matching callback too. The full propeller component list
 * must be supplied through SetAvailablePropellerComponentList before the propeller type changes,
 * because the list offered to the user is filtered from it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using CommonServiceLocator;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

#endregion

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class EngineViewModel : BaseViewModel
    {
        /// <summary>
        /// Called only when SelectedPropellerType actually changes: with false for a fixed pitch
        /// propeller, and true for any other type, matching the new IsPitchListVisible value.
        /// </summary>
        public Action<bool> OnPropellerTypeChange;

        /// <summary>
        /// Invoked by RaiseMainChanges for engine, gearbox, time slot, flow meter and aux boiler
        /// changes; it is null with the design-time constructor, and the null-conditional call then
        /// does nothing.
        /// </summary>
        private Action _changesRaised;
        /// <summary>
        /// Passed into every PropellerDataViewModel row built by PropellerCount, so edits inside a
        /// row report through the same callback as the propeller settings here.
        /// </summary>
        private Action _propellerChangesRaised;
        /// <summary>
        /// Passed into every ThrusterDataViewModel row built by ThrusterCount, in the same way as
        /// the propeller callback.
        /// </summary>
        private Action _thrusterChangesRaised;

        private int _engineCount;
        private EngineType _selectedPropulsionType;

        private bool _isGearBoxEnable;

        private bool _isGearBoxAvailable;
        private bool _isGearBoxAvailableYes;
        private bool _isGearBoxAvailableNo;
        private int _gearBoxCount;

        private SpecialisedObservableCollection<TimeSlotType> _timeSlotTypeCollection;
        private TimeSlotType? _selectedTimeSlotType;

        private SpecialisedObservableCollection<PropellerType> _propellerTypeCollection;
        private bool _isPropellerTypeReadOnly;
        private PropellerType _selectedPropellerType;
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _propellerComponentList;
        /// <summary>
        /// Unfiltered component list stored by SetAvailablePropellerComponentList;
        /// PropellerComponentList is always a new filtered collection built from it, and while it
        /// is null the filtering steps leave PropellerComponentList as it is.
        /// </summary>
        private List<SearchComponentsResponseViewModel> _completeAvaialablePropellerComponentList;
        private int _propellerCount;
        private bool _isTorsionMeterAvailable;
        private int _torsionMeterCount;
        private bool _isPropellerCountFixed;
        private bool _isPitchListVisible;
        private SpecialisedObservableCollection<PropellerDataViewModel> _propellerPitchCollection;

        private bool _isThrusterAvailable;
        private int _thrusterCount;
        private SpecialisedObservableCollection<ThrusterType> _thrusterTypeCollection;
        private SpecialisedObservableCollection<ThrusterDataViewModel> _selectedThrusterTypeCollection;

        private bool _isFlowMeterAvailable;
        private bool _isCommonFlowMeterAvailable;
        private int _flowMeterCount;

        private bool _isAuxBoilerAvailable;

        public int EngineCount
        {
            get => _engineCount;
            set => Set(() => EngineCount, ref _engineCount, value);
        }

        public EngineType SelectedPropulsionType
        {
            get => _selectedPropulsionType;
            set
            {
                // The callback fires only on a real change, but the turbine check below runs on
                // every assignment.
                if (Set(() => SelectedPropulsionType, ref _selectedPropulsionType, value))
                    RaiseMainChanges();

                // A turbine forces a variable pitch propeller and locks the choice; assigning the
                // forced type goes through SelectedPropellerType, so the component filtering and
                // the pitch list update run as well.
                if (_selectedPropulsionType == EngineType.Turbine)
                {
                    IsPropellerTypeReadOnly = true;
                    SelectedPropellerType = PropellerType.VariablePitchPropeller;
                }
            }
        }

        public bool IsGearBoxEnable
        {
            get => _isGearBoxEnable;
            set { if (Set(() => IsGearBoxEnable, ref _isGearBoxEnable, value)) RaiseMainChanges(); }
        }

        public bool IsGearBoxAvailable
        {
            get => _isGearBoxAvailable;
            set
            {
                // Switching availability off also zeroes GearBoxCount; if the count was nonzero,
                // that fires RaiseMainChanges a second time.
                if (Set(() => IsGearBoxAvailable, ref _isGearBoxAvailable, value))
                    RaiseMainChanges();
                if (!_isGearBoxAvailable)
                    GearBoxCount = 0;
            }
        }

        public bool IsGearBoxAvailableYes
        {
            get => _isGearBoxAvailableYes;
            // The Yes and No flags are bound separately, and each one drives IsGearBoxAvailable:
            // Yes set to true makes it true, and No set to true makes it false. Neither setter
            // updates the other flag.
            set { if (Set(() => IsGearBoxAvailableYes, ref _isGearBoxAvailableYes, value)) IsGearBoxAvailable = value; }
        }

        public bool IsGearBoxAvailableNo
        {
            get => _isGearBoxAvailableNo;
            set { if (Set(() => IsGearBoxAvailableNo, ref _isGearBoxAvailableNo, value)) IsGearBoxAvailable = !value; }
        }

        public int GearBoxCount
        {
            get => _gearBoxCount;
            set { if (Set(() => GearBoxCount, ref _gearBoxCount, value)) RaiseMainChanges(); }
        }

        public SpecialisedObservableCollection<TimeSlotType> TimeSlotTypeCollection
        {
            get => _timeSlotTypeCollection;
            set => Set(() => TimeSlotTypeCollection, ref _timeSlotTypeCollection, value);
        }

        public TimeSlotType? SelectedTimeSlotType
        {
            get => _selectedTimeSlotType;
            set { if (Set(() => SelectedTimeSlotType, ref _selectedTimeSlotType, value)) RaiseMainChanges(); }
        }

        public SpecialisedObservableCollection<PropellerType> PropellerTypeCollection
        {
            get => _propellerTypeCollection;
            set => Set(() => PropellerTypeCollection, ref _propellerTypeCollection, value);
        }

        public bool IsPropellerTypeReadOnly
        {
            get => _isPropellerTypeReadOnly;
            set => Set(() => IsPropellerTypeReadOnly, ref _isPropellerTypeReadOnly, value);
        }

        public PropellerType SelectedPropellerType
        {
            get => _selectedPropellerType;
            set
            {
                // All of the work below happens only when the type actually changes, so assigning
                // the current type again neither refilters nor notifies.
                if (Set(() => SelectedPropellerType, ref _selectedPropellerType, value))
                {
                    if (_selectedPropellerType == PropellerType.FixedPitchPropeller)
                    {
                        // Rebuilds the offered component list by keeping only the items whose
                        // EquipmentCategoryName equals the key that EnumsHelper gives for a
                        // propulsion tab value.
                        if (_completeAvaialablePropellerComponentList != null)
                            PropellerComponentList =
                                new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(
                                    _completeAvaialablePropellerComponentList.Where(
                                        x =>
                                            x.EquipmentCategoryName ==
                                            EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab
                                                .VariablePitchPropeller)));

                        OnPropellerTypeChange?.Invoke(false);
                        IsPitchListVisible = false;
                    }
                    else
                    {
                        if (_completeAvaialablePropellerComponentList != null)
                            PropellerComponentList =
                                new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(
                                    _completeAvaialablePropellerComponentList.Where(x =>
                                        x.EquipmentCategoryName ==
                                        EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab.FixedPitchPropeller)));
                        OnPropellerTypeChange?.Invoke(true);
                        IsPitchListVisible = true;
                    }

                    // Rows that have no component get an empty SearchComponentsResponseViewModel,
                    // so after a type switch every pitch row holds a component object.
                    if (PropellerPitchCollection != null && PropellerPitchCollection.Any())
                        foreach (var propellerPitch in PropellerPitchCollection)
                            if (propellerPitch.Component == null)
                                propellerPitch.Component = new SearchComponentsResponseViewModel();
                    RaisePropellerChanges();
                }
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> PropellerComponentList
        {
            get => _propellerComponentList;
            set => Set(() => PropellerComponentList, ref _propellerComponentList, value);
        }

        public int PropellerCount
        {
            get => _propellerCount;
            set
            {
                // Everything after the Set runs even when the count is unchanged, so assigning the
                // same count of two or more again still replaces every row with fresh, empty ones.
                if (Set(() => PropellerCount, ref _propellerCount, value))
                    RaisePropellerChanges();
                if (value > 0)
                {
                    // Rows are numbered from 1; for example, a count of 3 gives rows 1, 2 and 3,
                    // each built with a null third argument and the propeller callback.
                    var propellerData = new List<PropellerDataViewModel>();
                    for (var i = 0; i < value; i++)
                    {
                        propellerData.Add(new PropellerDataViewModel(NavigationContext, i + 1, null,
                            _propellerChangesRaised));
                    }

                    // With one propeller, an existing single-row pitch list is kept, so a row that
                    // is already filled is not wiped out. With two or more, the list is always
                    // rebuilt from the fresh rows.
                    if ((PropellerCount == 1 && PropellerPitchCollection == null) ||
                        PropellerCount == 1 && PropellerPitchCollection != null &&
                        PropellerPitchCollection.Count != 1)
                        PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(propellerData);
                    else if (PropellerCount > 1)
                        PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(propellerData);
                }

                else
                {
                    // A count of zero or below leaves an empty collection rather than null, so
                    // bindings and the loop in SelectedPropellerType still see a valid list.
                    PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>();
                }

                // While torsion meters are available there is one per propeller; for example,
                // setting 4 propellers also sets TorsionMeterCount to 4.
                if (_isTorsionMeterAvailable)
                    TorsionMeterCount = _propellerCount;
            }
        }

        public bool IsTorsionMeterAvailable
        {
            get => _isTorsionMeterAvailable;
            set
            {
                if (Set(() => IsTorsionMeterAvailable, ref _isTorsionMeterAvailable, value))
                    RaisePropellerChanges();
                // Ties the meter count to the propeller count: turning the flag on with 2
                // propellers gives 2 meters, and turning it off gives 0.
                if (_isTorsionMeterAvailable)
                    TorsionMeterCount = _propellerCount;
                else
                    TorsionMeterCount = 0;
            }
        }

        public int TorsionMeterCount
        {
            get => _torsionMeterCount;
            set
            {
                // The propeller callback fires on every assignment, even when the value is
                // unchanged, because the Set result is not checked here.
                Set(() => TorsionMeterCount, ref _torsionMeterCount, value);
                RaisePropellerChanges();
            }
        }

        public bool IsPropellerCountFixed
        {
            get => _isPropellerCountFixed;
            set { if (Set(() => IsPropellerCountFixed, ref _isPropellerCountFixed, value)) RaisePropellerChanges(); }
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
            set
            {
                if (Set(() => IsThrusterAvailable, ref _isThrusterAvailable, value))
                    RaiseThrusterChanges();
                // Switching thrusters off goes through ThrusterCount, so the thruster rows are
                // also replaced by an empty collection.
                if (!value)
                    ThrusterCount = 0;
            }
        }

        public int ThrusterCount
        {
            get => _thrusterCount;
            set
            {
                // A real change raises the thruster callback here, and assigning
                // SelectedThrusterTypeCollection below raises it again; going from 0 to 2
                // thrusters therefore reports twice and builds rows 1 and 2.
                if (Set(() => ThrusterCount, ref _thrusterCount, value))
                    RaiseThrusterChanges();
                if (value > 0)
                {
                    var thrusterData = new List<ThrusterDataViewModel>();
                    for (var i = 0; i < value; i++)
                    {
                        thrusterData.Add(new ThrusterDataViewModel(NavigationContext, i + 1, null,
                            _thrusterChangesRaised));
                    }
                    // The thruster rows are always rebuilt, even when the count is unchanged, so
                    // any data already entered in the old rows is dropped.
                    SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>(thrusterData);
                }
                else
                {
                    SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>();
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
            set
            {
                // Unlike most setters here, the callback fires even when the same collection is
                // assigned again.
                Set(() => SelectedThrusterTypeCollection, ref _selectedThrusterTypeCollection, value);
                RaiseThrusterChanges();
            }
        }

        public bool IsFlowMeterAvailable
        {
            get => _isFlowMeterAvailable;
            set
            {
                if (Set(() => IsFlowMeterAvailable, ref _isFlowMeterAvailable, value))
                    RaiseMainChanges();
                // Turning flow meters off also clears the common meter flag and zeroes the count,
                // so no stale count or common flag remains.
                if (!_isFlowMeterAvailable)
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
                if (Set(() => IsCommonFlowMeterAvailable, ref _isCommonFlowMeterAvailable, value))
                    RaiseMainChanges();
                // A common flow meter means exactly one meter, so FlowMeterCount is set to 1
                // whenever the flag is true, even if the flag was already set.
                if (_isCommonFlowMeterAvailable)
                {
                    FlowMeterCount = 1;
                }
            }
        }

        public int FlowMeterCount
        {
            get => _flowMeterCount;
            set { if (Set(() => FlowMeterCount, ref _flowMeterCount, value)) RaiseMainChanges(); }
        }

        public bool IsAuxBoilerAvailable
        {
            get => _isAuxBoilerAvailable;
            set { if (Set(() => IsAuxBoilerAvailable, ref _isAuxBoilerAvailable, value)) RaiseMainChanges(); }
        }

        /// <summary>
        /// Design-time constructor: all three callbacks stay null, the option lists are not filled
        /// and no validation is registered.
        /// </summary>
        public EngineViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        public EngineViewModel(INavigationContext context, Action changesRaised, Action propellerDataChanged, Action thrusterDataChanged)
            : base(context)
        {
            _changesRaised = changesRaised;
            _propellerChangesRaised = propellerDataChanged;
            _thrusterChangesRaised = thrusterDataChanged;

            // The option lists are filled here with the values the user can pick from; the fields
            // are always null at this point, so the lists are always built.
            if (TimeSlotTypeCollection == null)
                TimeSlotTypeCollection = new SpecialisedObservableCollection<TimeSlotType>
                {
                    TimeSlotType.Hours,
                    TimeSlotType.Minutes,
                    TimeSlotType.Revolutions
                };

            if (PropellerTypeCollection == null)
                PropellerTypeCollection = new SpecialisedObservableCollection<PropellerType>
                {
                    PropellerType.FixedPitchPropeller,
                    PropellerType.VariablePitchPropeller
                };

            if (ThrusterTypeCollection == null)
                ThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterType>
                {
                    ThrusterType.Retractable,
                    ThrusterType.Tunnel,
                    ThrusterType.DuctFixed

                };

            // The general callback is already stored at this point, so setting the aux boiler
            // default invokes changesRaised once during construction.
            IsAuxBoilerAvailable = true;
            CreateValidations();
        }

        /// <summary>
        /// Writes the Yes/No backing fields directly and only raises property notifications, so
        /// loading a stored value updates the bound controls without going through
        /// IsGearBoxAvailable or firing the change callback. For example, passing true sets Yes to
        /// true and No to false.
        /// </summary>
        public void SetGearBoxAvailable(bool value)
        {
            _isGearBoxAvailableYes = value;
            _isGearBoxAvailableNo = !value;
            RaisePropertyChanged(() => IsGearBoxAvailableYes);
            RaisePropertyChanged(() => IsGearBoxAvailableNo);
        }

        /// <summary>
        /// Registers the only rule of this view model: the propeller count is an error only when
        /// engines exist. For example, EngineCount 2 with PropellerCount 0 gives the message, while
        /// EngineCount 0 with PropellerCount 0 gives null.
        /// </summary>
        private void CreateValidations()
        {
            RemovePropertyValidation(() => PropellerCount);
            AddPropertyValidation(() => PropellerCount,
                () => EngineCount > 0 && PropellerCount == 0 ? "No. of propeller cannot be zero." : null);
        }

        /// <summary>
        /// Only stores the reference; nothing is filtered until the propeller type changes or
        /// SetCurrentPropellerComponentList is called, so this has to come first.
        /// </summary>
        public void SetAvailablePropellerComponentList(
            List<SearchComponentsResponseViewModel> availablePropellerComponentList)
        {
            _completeAvaialablePropellerComponentList = availablePropellerComponentList;
        }

        /// <summary>
        /// Applies the same category filtering as the SelectedPropellerType setter for a given
        /// type, without raising callbacks or changing the pitch list, for example after the full
        /// list is set for a type that is already selected.
        /// </summary>
        public void SetCurrentPropellerComponentList(PropellerType availablePropellerType)
        {
            if (_completeAvaialablePropellerComponentList != null)
                if (availablePropellerType == PropellerType.VariablePitchPropeller)
                    PropellerComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(
                            _completeAvaialablePropellerComponentList.Where(
                                x =>
                                    x.EquipmentCategoryName ==
                                    EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab.FixedPitchPropeller)));
                else if (availablePropellerType == PropellerType.FixedPitchPropeller)
                    PropellerComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(
                            _completeAvaialablePropellerComponentList.Where(x =>
                                x.EquipmentCategoryName ==
                                EnumsHelper.GetKeyValue(EngineLogbookPropulsionTab.VariablePitchPropeller)));
        }

        private void RaiseMainChanges()
        {
            _changesRaised?.Invoke();
        }

        private void RaisePropellerChanges()
        {
            _propellerChangesRaised?.Invoke();
        }

        private void RaiseThrusterChanges()
        {
            _thrusterChangesRaised?.Invoke();
        }

        /// <summary>
        /// Drops the propeller type handler and the general callback, then cleans up each
        /// collection's items and the collection itself before nulling the field; the full
        /// component list has its items cleaned up one by one and is then cleared.
        /// </summary>
        public override void Cleanup()
        {
            OnPropellerTypeChange = null;
            _changesRaised = null;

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

            if (_completeAvaialablePropellerComponentList != null)
            {
                _completeAvaialablePropellerComponentList.ForEach(x => (x).Cleanup());
                _completeAvaialablePropellerComponentList.Clear();
                _completeAvaialablePropellerComponentList = null;
            }


            if (_propellerComponentList != null)
            {
                _propellerComponentList.CleanupItems();
                _propellerComponentList.Cleanup();
                _propellerComponentList = null;
            }
            // The base cleanup runs last, after this class has released its own collections.
            base.Cleanup();
        }
    }
}
