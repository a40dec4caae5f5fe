/*
 * Holds the editable state of one generator load point in a performance trial. This covers a fixed
 * set of measured engine, cooling, turbocharger, gas and pilot fuel parameters, each wrapped in
 * its own GeneratorTrialParameterViewModel<decimal>, plus the load percentage, an enable flag and
 * a cylinder list. The constructor creates every parameter with an id from the GeneratorParameter
 * enumeration and wires each one's value-changed action to the owner's RaiseCommandChanged
 * callback. It then copies matching values from the supplied trial records. A positive
 * LoadPointPercentage enables the point and announces it through the MvvmLight messenger, while
 * null, zero or negative disables it and asks listeners to reset parameters and cylinders.
 * Validate, IsValidated, ParameterChanged and CylinderListChanged let an owner check the point
 * before saving, and Cleanup releases every parameter and has to be the last call on the instance.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using Model = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using System.Linq;
using System.Windows;
using System.Collections.Generic;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    /// <summary>
    /// Relies on BaseViewModel for property validation, dirty marking and cleanup. It adds
    /// per-parameter checks on top of the single base rule that AddLoadPointValidations registers
    /// for LoadPointPercentage.
    /// </summary>
    public class GeneratorLoadPointViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback the owner assigns to hear that something on this load point changed.
        /// RaiseCommandChanges invokes it after any parameter value change, and after a
        /// LoadPointPercentage change that is neither the first one nor made in view mode. Because
        /// it is a public field and not an event, assigning it replaces any earlier handler.
        /// Cleanup sets it back to null.
        /// </summary>
        public Action RaiseCommandChanged;

        #region Load Point Params

        /// <summary>
        /// The _engineKW.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _engineKW;
        /// <summary>
        /// The _generatorSpeed.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _generatorSpeed;
        /// <summary>
        /// The _sFOC.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _sFOC;
        /// <summary>
        /// The _generatorEfficiency.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _generatorEfficiency;
        /// <summary>
        /// The _coolingWaterPressureJacket.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _coolingWaterPressureJacket;
        /// <summary>
        /// The _coolingWaterPressureCooler.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _coolingWaterPressureCooler;
        /// <summary>
        /// The _lOPressureEngine.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _lOPressureEngine;
        /// <summary>
        /// The _lOPressureTurbocharger.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _lOPressureTurbocharger;
        /// <summary>
        /// The _scavengeAirPressure.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _scavengeAirPressure;
        /// <summary>
        /// The _scavengeTemp.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _scavengeTemp;
        /// <summary>
        /// The _fuelOilTemp.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _fuelOilTemp;
        /// <summary>
        /// The _eRTemp.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _eRTemp;
        /// <summary>
        /// The _lOTempIn.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _lOTempIn;
        /// <summary>
        /// The _lOTempOut.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _lOTempOut;
        /// <summary>
        /// The _coolingWaterTempIn.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _coolingWaterTempIn;
        /// <summary>
        /// The _coolingWaterTempOut.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _coolingWaterTempOut;
        /// <summary>
        /// The _oilCoolerCoolingWaterIn.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _oilCoolerCoolingWaterIn;
        /// <summary>
        /// The _oilCoolerCoolingWaterOut.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _oilCoolerCoolingWaterOut;
        /// <summary>
        /// The _airCoolerCoolingWaterIn.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _airCoolerCoolingWaterIn;
        /// <summary>
        /// The _airCoolerCoolingWaterOut.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _airCoolerCoolingWaterOut;
        /// <summary>
        /// The _tCExhGasInlet.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _tCExhGasInlet;
        /// <summary>
        /// The _tCExhGasOutlet.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _tCExhGasOutlet;
        /// <summary>
        /// The _tCRpm.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _tCRpm;
        /// <summary>
        /// The _cylinderList.
        /// </summary>
        private SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel> _cylinderList;
        /// <summary>
        /// The _loadPointIndex.
        /// </summary>
        private int? _loadPointIndex;
        /// <summary>
        /// The _loadPointId.
        /// </summary>
        private string _loadPointId;
        /// <summary>
        /// The _isLoadPointEnable.
        /// </summary>
        private bool _isLoadPointEnable;
        /// <summary>
        /// The _loadPointPercentage.
        /// </summary>
        private int? _loadPointPercentage;
        /// <summary>
        /// The group box visibility.
        /// </summary>
        private Visibility _groupBoxVisibility;
        /// <summary>
        /// The _groupBoxLoadPointPercentage.
        /// </summary>
        private int? _groupBoxLoadPointPercentage;
        /// <summary>
        /// The _generatorSpeedLimit.
        /// </summary>
        private int? _generatorSpeedLimit;
        /// <summary>
        /// The _generatorOutputLimit.
        /// </summary>
        private int? _generatorOutputLimit;
        /// <summary>
        /// The _cylinderCount.
        /// </summary>
        private int _cylinderCount;
        /// <summary>
        /// The _governorLoadIndicator.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _governorLoadIndicator;
        /// <summary>
        /// The _fuelOilPressure.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _fuelOilPressure;
        /// <summary>
        /// The _airCoolerAirTempInlet.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _airCoolerAirTempInlet;
        /// <summary>
        /// The _airCoolerAirTempOutlet.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _airCoolerAirTempOutlet;
        /// <summary>
        /// The _gasPressureInlet.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _gasPressureInlet;
        /// <summary>
        /// The _gVUGasPressure.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _gVUGasPressure;
        /// <summary>
        /// The _globalMFIDemand.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _globalMFIDemand;
        /// <summary>
        /// The _mainGasPositionControl.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _mainGasPositionControl;
        /// <summary>
        /// The _pilotMGOPressure.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _pilotMGOPressure;
        /// <summary>
        /// The _pilotMGOTemperature.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _pilotMGOTemperature;
        /// <summary>
        /// The _pilotMGOPumpOutPressure.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _pilotMGOPumpOutPressure;
        /// <summary>
        /// The _pilotMGOPressureControl.
        /// </summary>
        private GeneratorTrialParameterViewModel<decimal> _pilotMGOPressureControl;

        /// <summary>
        /// _isInitialLoad.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// _isViewMode.
        /// </summary>
        private bool _isViewMode = false;

        /// <summary>
        /// This and every parameter property that follows go through Set, so replacing the object
        /// raises a change notification. The objects are created in SetupLoadParameters during
        /// construction and set to null again in Cleanup. Between those points the code that calls
        /// them without null checks can rely on them existing.
        /// </summary>
        public GeneratorTrialParameterViewModel<decimal> EngineKW
        {
            get { return _engineKW; }
            set { Set(() => EngineKW, ref _engineKW, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> GeneratorSpeed
        {
            get { return _generatorSpeed; }
            set { Set(() => GeneratorSpeed, ref _generatorSpeed, value); }
        }

        /// <summary>
        /// SFOC follows the same pattern as its neighbours. Adding a parameter of this kind also
        /// needs creation and matching in SetupLoadParameters, and entries in Validate,
        /// ResetValidationWithNotify, IsValidated, ParameterChanged and Cleanup, or it will be
        /// silently skipped by one of those passes.
        /// </summary>
        public GeneratorTrialParameterViewModel<decimal> SFOC
        {
            get { return _sFOC; }
            set { Set(() => SFOC, ref _sFOC, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> GeneratorEfficiency
        {
            get { return _generatorEfficiency; }
            set { Set(() => GeneratorEfficiency, ref _generatorEfficiency, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> CoolingWaterPressureJacket
        {
            get { return _coolingWaterPressureJacket; }
            set { Set(() => CoolingWaterPressureJacket, ref _coolingWaterPressureJacket, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> CoolingWaterPressureCooler
        {
            get { return _coolingWaterPressureCooler; }
            set { Set(() => CoolingWaterPressureCooler, ref _coolingWaterPressureCooler, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> LOPressureEngine
        {
            get { return _lOPressureEngine; }
            set { Set(() => LOPressureEngine, ref _lOPressureEngine, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> LOPressureTurbocharger
        {
            get { return _lOPressureTurbocharger; }
            set { Set(() => LOPressureTurbocharger, ref _lOPressureTurbocharger, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> ScavengeAirPressure
        {
            get { return _scavengeAirPressure; }
            set { Set(() => ScavengeAirPressure, ref _scavengeAirPressure, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> ScavengeTemp
        {
            get { return _scavengeTemp; }
            set { Set(() => ScavengeTemp, ref _scavengeTemp, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> FuelOilTemp
        {
            get { return _fuelOilTemp; }
            set { Set(() => FuelOilTemp, ref _fuelOilTemp, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> ERTemp
        {
            get { return _eRTemp; }
            set { Set(() => ERTemp, ref _eRTemp, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> LOTempIn
        {
            get { return _lOTempIn; }
            set { Set(() => LOTempIn, ref _lOTempIn, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> LOTempOut
        {
            get { return _lOTempOut; }
            set { Set(() => LOTempOut, ref _lOTempOut, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> CoolingWaterTempIn
        {
            get { return _coolingWaterTempIn; }
            set { Set(() => CoolingWaterTempIn, ref _coolingWaterTempIn, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> CoolingWaterTempOut
        {
            get { return _coolingWaterTempOut; }
            set { Set(() => CoolingWaterTempOut, ref _coolingWaterTempOut, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> OilCoolerCoolingWaterIn
        {
            get { return _oilCoolerCoolingWaterIn; }
            set { Set(() => OilCoolerCoolingWaterIn, ref _oilCoolerCoolingWaterIn, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> OilCoolerCoolingWaterOut
        {
            get { return _oilCoolerCoolingWaterOut; }
            set { Set(() => OilCoolerCoolingWaterOut, ref _oilCoolerCoolingWaterOut, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> AirCoolerCoolingWaterIn
        {
            get { return _airCoolerCoolingWaterIn; }
            set { Set(() => AirCoolerCoolingWaterIn, ref _airCoolerCoolingWaterIn, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> AirCoolerCoolingWaterOut
        {
            get { return _airCoolerCoolingWaterOut; }
            set { Set(() => AirCoolerCoolingWaterOut, ref _airCoolerCoolingWaterOut, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> TCExhGasInlet
        {
            get { return _tCExhGasInlet; }
            set { Set(() => TCExhGasInlet, ref _tCExhGasInlet, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> TCExhGasOutlet
        {
            get { return _tCExhGasOutlet; }
            set { Set(() => TCExhGasOutlet, ref _tCExhGasOutlet, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> TCRpm
        {
            get { return _tCRpm; }
            set { Set(() => TCRpm, ref _tCRpm, value); }
        }

        /// <summary>
        /// Nothing in this class fills the list. CylinderListChanged reads it, Cleanup empties it,
        /// and clearing the load percentage sends the ResetCylinderList token so that registered
        /// listeners can reset it.
        /// </summary>
        public SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel> CylinderList
        {
            get { return _cylinderList; }
            set { Set(() => CylinderList, ref _cylinderList, value); }
        }

        public int? LoadPointIndex
        {
            get { return _loadPointIndex; }
            set { Set(() => LoadPointIndex, ref _loadPointIndex, value); }
        }

        public string LoadPointId
        {
            get { return _loadPointId; }
            set { Set(() => LoadPointId, ref _loadPointId, value); }
        }

        /// <summary>
        /// Gates Validate: when false, only the base rules are checked and the parameter rules are
        /// skipped. The LoadPointPercentage setter turns it on for positive percentages and off
        /// otherwise, but the public setter also allows direct changes that bypass the messages
        /// sent there.
        /// </summary>
        public bool IsLoadPointEnable
        {
            get { return _isLoadPointEnable; }
            set { Set(() => IsLoadPointEnable, ref _isLoadPointEnable, value); }
        }

        public int? LoadPointPercentage
        {
            get { return _loadPointPercentage; }
            set
            {
                // Everything below runs only when Set reports that the value changed. Reassigning
                // the same percentage therefore sends no messages, leaves dirty state alone and
                // does not clear _isInitialLoad.
                if (Set(() => LoadPointPercentage, ref _loadPointPercentage, value))
                {
                    // A positive value turns the point on; null, zero and negatives take the else
                    // branch. Example: setting 50 enables the point and sends
                    // GeneratorLoadPointToken, and setting 0 afterwards disables it and sends both
                    // reset tokens.
                    if (LoadPointPercentage != null && LoadPointPercentage > 0)
                    {
                        // Clears validation marks on every parameter before enabling, so errors
                        // shown for an earlier state do not linger. This calls each parameter
                        // without a null check, so the percentage must not be changed to a
                        // positive value after Cleanup.
                        ResetValidationWithNotify();
                        IsLoadPointEnable = true;
                        // Reads the base class member, not the IsValidated property declared in
                        // this class, which would itself run a full Validate over every parameter.
                        // Re-running Validate here applies the parameter rules now that
                        // IsLoadPointEnable has just become true.
                        if (base.IsValidated)
                        {
                            //Revalidate to pick up changes
                            Validate();
                        }
                        // MvvmLight delivers this only to recipients registered with the
                        // GeneratorLoadPointToken token, passing this instance as the message, so
                        // they can tell which load point was enabled.
                        Messenger.Default.Send<GeneratorLoadPointViewModel>(this, "GeneratorLoadPointToken");
                    }
                    else
                    {
                        // The flag is cleared before the two messages are sent, so recipients
                        // handling ResetLoadPointParameters and ResetCylinderList already see the
                        // point as disabled.
                        IsLoadPointEnable = false;
                        Messenger.Default.Send<GeneratorLoadPointViewModel>(this, "ResetLoadPointParameters");
                        Messenger.Default.Send<GeneratorLoadPointViewModel>(this, "ResetCylinderList");

                    }

                    // The first change after construction and every change in view mode skip dirty
                    // marking and the owner callback. Example: going from null to 75 as the first
                    // change leaves the point clean; a later change from 75 to 80 outside view
                    // mode marks it dirty and invokes RaiseCommandChanged.
                    if (!_isInitialLoad && !_isViewMode)
                    {
                        // ParameterChanged later reports this instance through IsDirty, but only
                        // when LoadPointPercentage is not null and _isInitialLoad has been
                        // cleared.
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                    // Cleared after the first real change whether or not the point is in view
                    // mode, so only that one change is exempt. In view mode, later changes still
                    // switch IsLoadPointEnable and send messages but never mark the point dirty.
                    _isInitialLoad = false;
                }
            }
        }

        /// <summary>
        /// Plain notified value; enabling or disabling the load point does not change it here.
        /// </summary>
        public Visibility GroupBoxVisibility
        {
            get { return _groupBoxVisibility; }
            set { Set(() => GroupBoxVisibility, ref _groupBoxVisibility, value); }
        }

        /// <summary>
        /// Kept separate from LoadPointPercentage. Setting it has none of the enable, message,
        /// validation or dirty effects of that setter.
        /// </summary>
        public int? GroupBoxLoadPointPercentage
        {
            get { return _groupBoxLoadPointPercentage; }
            set { Set(() => GroupBoxLoadPointPercentage, ref _groupBoxLoadPointPercentage, value); }
        }

        /// <summary>
        /// GeneratorSpeedLimit and GeneratorOutputLimit are stored and notified only; Validate and
        /// IsValidated do not compare parameter values against them.
        /// </summary>
        public int? GeneratorSpeedLimit
        {
            get { return _generatorSpeedLimit; }
            set { Set(() => GeneratorSpeedLimit, ref _generatorSpeedLimit, value); }
        }

        public int? GeneratorOutputLimit
        {
            get { return _generatorOutputLimit; }
            set { Set(() => GeneratorOutputLimit, ref _generatorOutputLimit, value); }
        }

        /// <summary>
        /// Uses a plain setter with no change notification, unlike the other properties, so a
        /// binding that has already read the value will not see later updates.
        /// </summary>
        public int CylinderCount
        {
            get { return _cylinderCount; }
            set { _cylinderCount = value; }
        }

        /// <summary>
        /// In view mode, LoadPointPercentage changes never mark the point dirty or invoke
        /// RaiseCommandChanged. Parameter value changes still reach RaiseCommandChanges through
        /// their own OnParameterValueChangedAction.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// This parameter and the gas and pilot parameters below take part in validation, reset,
        /// dirty checks and Cleanup in the same way as the first group.
        /// </summary>
        public GeneratorTrialParameterViewModel<decimal> GovernorLoadIndicator
        {
            get { return _governorLoadIndicator; }
            set { Set(() => GovernorLoadIndicator, ref _governorLoadIndicator, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> FuelOilPressure
        {
            get { return _fuelOilPressure; }
            set { Set(() => FuelOilPressure, ref _fuelOilPressure, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> AirCoolerAirTempInlet
        {
            get { return _airCoolerAirTempInlet; }
            set { Set(() => AirCoolerAirTempInlet, ref _airCoolerAirTempInlet, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> AirCoolerAirTempOutlet
        {
            get { return _airCoolerAirTempOutlet; }
            set { Set(() => AirCoolerAirTempOutlet, ref _airCoolerAirTempOutlet, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> GasPressureInlet
        {
            get { return _gasPressureInlet; }
            set { Set(() => GasPressureInlet, ref _gasPressureInlet, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> GVUGasPressure
        {
            get { return _gVUGasPressure; }
            set { Set(() => GVUGasPressure, ref _gVUGasPressure, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> GlobalMFIDemand
        {
            get { return _globalMFIDemand; }
            set { Set(() => GlobalMFIDemand, ref _globalMFIDemand, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> MainGasPositionControl
        {
            get { return _mainGasPositionControl; }
            set { Set(() => MainGasPositionControl, ref _mainGasPositionControl, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> PilotMGOPressure
        {
            get { return _pilotMGOPressure; }
            set { Set(() => PilotMGOPressure, ref _pilotMGOPressure, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> PilotMGOTemperature
        {
            get { return _pilotMGOTemperature; }
            set { Set(() => PilotMGOTemperature, ref _pilotMGOTemperature, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> PilotMGOPumpOutPressure
        {
            get { return _pilotMGOPumpOutPressure; }
            set { Set(() => PilotMGOPumpOutPressure, ref _pilotMGOPumpOutPressure, value); }
        }

        public GeneratorTrialParameterViewModel<decimal> PilotMGOPressureControl
        {
            get { return _pilotMGOPressureControl; }
            set { Set(() => PilotMGOPressureControl, ref _pilotMGOPressureControl, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorLoadPointViewModel" /> class.
        /// </summary>
        /// <param name="context">navigation context</param>
        /// <param name="isViewMode">The is View Mode.</param>
        public GeneratorLoadPointViewModel(INavigationContext context, List<Model::VesselPerformanceTrialEngineParameterDetail> loadPointParams, bool isViewMode = false)
            : base(context)
        {
            // Assigned first so the mode is in place before any parameter exists. The constructor
            // takes no initial percentage, so _isInitialLoad stays true until the first change.
            IsViewMode = isViewMode;
            // Registers the LoadPointPercentage range rule with the base validation before the
            // parameters are built; the rule needs no parameter objects.
            AddLoadPointValidations();
            // Has to run in the constructor, because Validate, ResetValidationWithNotify and the
            // LoadPointPercentage setter all call the parameter objects without null checks.
            SetupLoadParameters(loadPointParams);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Starts true, so a disabled load point is judged only by the base rules, such as the
            // LoadPointPercentage limit.
            var valid = true;

            if (IsLoadPointEnable)
            {
                // Each following line calls Validate before combining it with the running result.
                // Writing valid && X.Validate() instead would stop at the first failure and leave
                // later parameters without their error marks. Example: if EngineKW fails, valid
                // becomes false, yet GeneratorSpeed.Validate() and every later call still run and
                // flag their own errors.
                valid = EngineKW.Validate();
                valid = GeneratorSpeed.Validate() && valid;
                valid = SFOC.Validate() && valid;
                valid = GeneratorEfficiency.Validate() && valid;
                valid = CoolingWaterPressureJacket.Validate() && valid;
                valid = CoolingWaterPressureCooler.Validate() && valid;
                valid = LOPressureEngine.Validate() && valid;
                valid = LOPressureTurbocharger.Validate() && valid;
                valid = ScavengeAirPressure.Validate() && valid;
                valid = ScavengeTemp.Validate() && valid;
                valid = FuelOilTemp.Validate() && valid;
                valid = ERTemp.Validate() && valid;
                valid = LOTempIn.Validate() && valid;
                valid = LOTempOut.Validate() && valid;
                valid = CoolingWaterTempIn.Validate() && valid;
                valid = CoolingWaterTempOut.Validate() && valid;
                valid = OilCoolerCoolingWaterIn.Validate() && valid;
                valid = OilCoolerCoolingWaterOut.Validate() && valid;
                valid = AirCoolerCoolingWaterIn.Validate() && valid;
                valid = AirCoolerCoolingWaterOut.Validate() && valid;
                valid = TCExhGasInlet.Validate() && valid;
                valid = TCExhGasOutlet.Validate() && valid;
                valid = TCRpm.Validate() && valid;
                valid = GovernorLoadIndicator.Validate() && valid;
                valid = FuelOilPressure.Validate() && valid;
                valid = AirCoolerAirTempInlet.Validate() && valid;
                valid = AirCoolerAirTempOutlet.Validate() && valid;
                valid = GasPressureInlet.Validate() && valid;
                valid = GVUGasPressure.Validate() && valid;
                valid = GlobalMFIDemand.Validate() && valid;
                valid = MainGasPositionControl.Validate() && valid;
                valid = PilotMGOPressure.Validate() && valid;
                valid = PilotMGOTemperature.Validate() && valid;
                valid = PilotMGOPumpOutPressure.Validate() && valid;
                valid = PilotMGOPressureControl.Validate() && valid;
            }

            // base.Validate() is evaluated first, so the base rules are checked even when a
            // parameter has already failed. The result is true only if both the base rules and
            // every parameter passed.
            return base.Validate() && valid;
        }

        /// <summary>
        /// Clears validation state on every parameter and notifies bindings, so fields return to an
        /// unflagged look. It calls each parameter without a null check, so it needs the objects
        /// from SetupLoadParameters and must not run after Cleanup.
        /// </summary>
        public void ResetValidationWithNotify()
        {
            EngineKW.ResetValidationWithNotify();
            GeneratorSpeed.ResetValidationWithNotify();
            SFOC.ResetValidationWithNotify();
            GeneratorEfficiency.ResetValidationWithNotify();
            CoolingWaterPressureJacket.ResetValidationWithNotify();
            CoolingWaterPressureCooler.ResetValidationWithNotify();
            LOPressureEngine.ResetValidationWithNotify();
            LOPressureTurbocharger.ResetValidationWithNotify();
            ScavengeAirPressure.ResetValidationWithNotify();
            ScavengeTemp.ResetValidationWithNotify();
            FuelOilTemp.ResetValidationWithNotify();
            ERTemp.ResetValidationWithNotify();
            LOTempIn.ResetValidationWithNotify();
            LOTempOut.ResetValidationWithNotify();
            CoolingWaterTempIn.ResetValidationWithNotify();
            CoolingWaterTempOut.ResetValidationWithNotify();
            OilCoolerCoolingWaterIn.ResetValidationWithNotify();
            OilCoolerCoolingWaterOut.ResetValidationWithNotify();
            AirCoolerCoolingWaterIn.ResetValidationWithNotify();
            AirCoolerCoolingWaterOut.ResetValidationWithNotify();
            TCExhGasInlet.ResetValidationWithNotify();
            TCExhGasOutlet.ResetValidationWithNotify();
            TCRpm.ResetValidationWithNotify();
            GovernorLoadIndicator.ResetValidationWithNotify();
            FuelOilPressure.ResetValidationWithNotify();
            AirCoolerAirTempInlet.ResetValidationWithNotify();
            AirCoolerAirTempOutlet.ResetValidationWithNotify();
            GasPressureInlet.ResetValidationWithNotify();
            GVUGasPressure.ResetValidationWithNotify();
            GlobalMFIDemand.ResetValidationWithNotify();
            MainGasPositionControl.ResetValidationWithNotify();
            PilotMGOPressure.ResetValidationWithNotify();
            PilotMGOTemperature.ResetValidationWithNotify();
            PilotMGOPumpOutPressure.ResetValidationWithNotify();
            PilotMGOPressureControl.ResetValidationWithNotify();
        }

        /// <summary>
        /// Validates the property group.
        /// </summary>
        /// <returns>Returns true if property group validated otherwise false.</returns>
        public bool IsValidated
        {
            get
            {
                // A null parameter counts as valid in this pass, unlike in Validate. Comparing
                // IsValidPropertyGroup() with true means only a true result passes. Each line
                // evaluates its check before the running result, so every group check runs.
                var valid = EngineKW == null || (EngineKW.IsValidPropertyGroup() == true);
                valid = (GeneratorSpeed == null || (GeneratorSpeed.IsValidPropertyGroup() == true)) && valid;
                valid = (SFOC == null || (SFOC.IsValidPropertyGroup() == true)) && valid;
                valid = (GeneratorEfficiency == null || (GeneratorEfficiency.IsValidPropertyGroup() == true)) && valid;
                valid = (CoolingWaterPressureJacket == null || (CoolingWaterPressureJacket.IsValidPropertyGroup() == true)) && valid;
                valid = (CoolingWaterPressureCooler == null || (CoolingWaterPressureCooler.IsValidPropertyGroup() == true)) && valid;
                valid = (LOPressureEngine == null || (LOPressureEngine.IsValidPropertyGroup() == true)) && valid;
                valid = (LOPressureTurbocharger == null || (LOPressureTurbocharger.IsValidPropertyGroup() == true)) && valid;
                valid = (ScavengeAirPressure == null || (ScavengeAirPressure.IsValidPropertyGroup() == true)) && valid;
                valid = (ScavengeTemp == null || (ScavengeTemp.IsValidPropertyGroup() == true)) && valid;
                valid = (FuelOilTemp == null || (FuelOilTemp.IsValidPropertyGroup() == true)) && valid;
                valid = (ERTemp == null || (ERTemp.IsValidPropertyGroup() == true)) && valid;
                valid = (LOTempIn == null || (LOTempIn.IsValidPropertyGroup() == true)) && valid;
                valid = (LOTempOut == null || (LOTempOut.IsValidPropertyGroup() == true)) && valid;
                valid = (CoolingWaterTempIn == null || (CoolingWaterTempIn.IsValidPropertyGroup() == true)) && valid;
                valid = (CoolingWaterTempOut == null || (CoolingWaterTempOut.IsValidPropertyGroup() == true)) && valid;
                valid = (OilCoolerCoolingWaterIn == null || (OilCoolerCoolingWaterIn.IsValidPropertyGroup() == true)) && valid;
                valid = (OilCoolerCoolingWaterOut == null || (OilCoolerCoolingWaterOut.IsValidPropertyGroup() == true)) && valid;
                valid = (AirCoolerCoolingWaterIn == null || (AirCoolerCoolingWaterIn.IsValidPropertyGroup() == true)) && valid;
                valid = (AirCoolerCoolingWaterOut == null || (AirCoolerCoolingWaterOut.IsValidPropertyGroup() == true)) && valid;
                valid = (TCExhGasInlet == null || (TCExhGasInlet.IsValidPropertyGroup() == true)) && valid;
                valid = (TCExhGasOutlet == null || (TCExhGasOutlet.IsValidPropertyGroup() == true)) && valid;
                valid = (TCRpm == null || (TCRpm.IsValidPropertyGroup() == true)) && valid;
                valid = (GovernorLoadIndicator == null || (GovernorLoadIndicator.IsValidPropertyGroup() == true)) && valid;
                valid = (FuelOilPressure == null || (FuelOilPressure.IsValidPropertyGroup() == true)) && valid;
                valid = (AirCoolerAirTempInlet == null || (AirCoolerAirTempInlet.IsValidPropertyGroup() == true)) && valid;
                valid = (AirCoolerAirTempOutlet == null || (AirCoolerAirTempOutlet.IsValidPropertyGroup() == true)) && valid;
                valid = (GasPressureInlet == null || (GasPressureInlet.IsValidPropertyGroup() == true)) && valid;
                valid = (GVUGasPressure == null || (GVUGasPressure.IsValidPropertyGroup() == true)) && valid;
                valid = (GlobalMFIDemand == null || (GlobalMFIDemand.IsValidPropertyGroup() == true)) && valid;
                valid = (MainGasPositionControl == null || (MainGasPositionControl.IsValidPropertyGroup() == true)) && valid;
                valid = (PilotMGOPressure == null || (PilotMGOPressure.IsValidPropertyGroup() == true)) && valid;
                valid = (PilotMGOTemperature == null || (PilotMGOTemperature.IsValidPropertyGroup() == true)) && valid;
                valid = (PilotMGOPumpOutPressure == null || (PilotMGOPumpOutPressure.IsValidPropertyGroup() == true)) && valid;
                valid = (PilotMGOPressureControl == null || (PilotMGOPressureControl.IsValidPropertyGroup() == true)) && valid;

                // Reading this property also calls Validate. When the point is enabled, that
                // validates every parameter again and updates their error marks, so the getter has
                // side effects on what the view shows. The result is false if either the group
                // checks or the full validation fails.
                return Validate() && valid;
            }
        }

        private void SetupLoadParameters(List<Model::VesselPerformanceTrialEngineParameterDetail> loadPointParams)
        {
            // Each parameter gets its ParameterId from the matching GeneratorParameter member
            // through EnumsHelper.GetKeyValue. The loop below matches incoming records against
            // these ids, so a parameter whose id is missing or repeated here will not receive, or
            // will share, stored values.
            EngineKW = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.EngineKW),
            };
            // Subscribing RaiseCommandChanges means every value edit on this parameter reaches the
            // owner's RaiseCommandChanged callback. During construction that field is still null,
            // so values loaded below call nothing outside this instance.
            EngineKW.OnParameterValueChangedAction += RaiseCommandChanges;

            GeneratorSpeed = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GeneratorSpeed),
            };
            GeneratorSpeed.OnParameterValueChangedAction += RaiseCommandChanges;

            SFOC = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.SFOC),
            };
            SFOC.OnParameterValueChangedAction += RaiseCommandChanges;

            GeneratorEfficiency = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GeneratorEfficiency),
            };
            GeneratorEfficiency.OnParameterValueChangedAction += RaiseCommandChanges;

            CoolingWaterPressureJacket = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterPressureJacket),
            };
            CoolingWaterPressureJacket.OnParameterValueChangedAction += RaiseCommandChanges;

            CoolingWaterPressureCooler = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterPressureCooler),
            };
            CoolingWaterPressureCooler.OnParameterValueChangedAction += RaiseCommandChanges;

            LOPressureEngine = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.LOPressureEngine),
            };
            LOPressureEngine.OnParameterValueChangedAction += RaiseCommandChanges;

            LOPressureTurbocharger = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.LOPressureTurbocharger),
            };
            LOPressureTurbocharger.OnParameterValueChangedAction += RaiseCommandChanges;

            ScavengeAirPressure = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.ScavengeAirPressure),
            };
            ScavengeAirPressure.OnParameterValueChangedAction += RaiseCommandChanges;

            ScavengeTemp = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.ScavengeTemp),
            };
            ScavengeTemp.OnParameterValueChangedAction += RaiseCommandChanges;

            FuelOilTemp = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.FuelOilTemp),
            };
            FuelOilTemp.OnParameterValueChangedAction += RaiseCommandChanges;

            ERTemp = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.ERTemp),
            };
            ERTemp.OnParameterValueChangedAction += RaiseCommandChanges;

            LOTempIn = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.LOTempIn),
            };
            LOTempIn.OnParameterValueChangedAction += RaiseCommandChanges;

            LOTempOut = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.LOTempOut),
            };
            LOTempOut.OnParameterValueChangedAction += RaiseCommandChanges;

            CoolingWaterTempIn = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterTempIn),
            };
            CoolingWaterTempIn.OnParameterValueChangedAction += RaiseCommandChanges;

            CoolingWaterTempOut = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterTempOut),
            };
            CoolingWaterTempOut.OnParameterValueChangedAction += RaiseCommandChanges;

            OilCoolerCoolingWaterIn = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.OilCoolerCoolingWaterIn),
            };
            OilCoolerCoolingWaterIn.OnParameterValueChangedAction += RaiseCommandChanges;

            OilCoolerCoolingWaterOut = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.OilCoolerCoolingWaterOut),
            };
            OilCoolerCoolingWaterOut.OnParameterValueChangedAction += RaiseCommandChanges;

            AirCoolerCoolingWaterIn = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerCoolingWaterIn),
            };
            AirCoolerCoolingWaterIn.OnParameterValueChangedAction += RaiseCommandChanges;

            AirCoolerCoolingWaterOut = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerCoolingWaterOut),
            };
            AirCoolerCoolingWaterOut.OnParameterValueChangedAction += RaiseCommandChanges;

            TCExhGasInlet = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.TCExhGasInlet),
            };
            TCExhGasInlet.OnParameterValueChangedAction += RaiseCommandChanges;

            TCExhGasOutlet = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.TCExhGasOutlet),
            };
            TCExhGasOutlet.OnParameterValueChangedAction += RaiseCommandChanges;

            TCRpm = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.TCRpm),
            };
            TCRpm.OnParameterValueChangedAction += RaiseCommandChanges;

            GovernorLoadIndicator = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GovernorLoadIndicator),
            };
            GovernorLoadIndicator.OnParameterValueChangedAction += RaiseCommandChanges;

            FuelOilPressure = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.FuelOilPressure),
            };
            FuelOilPressure.OnParameterValueChangedAction += RaiseCommandChanges;

            AirCoolerAirTempInlet = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerAirTempInlet),
            };
            AirCoolerAirTempInlet.OnParameterValueChangedAction += RaiseCommandChanges;

            AirCoolerAirTempOutlet = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerAirTempOutlet),
            };
            AirCoolerAirTempOutlet.OnParameterValueChangedAction += RaiseCommandChanges;

            GasPressureInlet = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GasPressureInlet),
            };
            GasPressureInlet.OnParameterValueChangedAction += RaiseCommandChanges;

            GVUGasPressure = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GVUGasPressure),
            };
            GVUGasPressure.OnParameterValueChangedAction += RaiseCommandChanges;

            GlobalMFIDemand = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.GlobalMFIDemand),
            };
            GlobalMFIDemand.OnParameterValueChangedAction += RaiseCommandChanges;

            MainGasPositionControl = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.MainGasPositionControl),
            };
            MainGasPositionControl.OnParameterValueChangedAction += RaiseCommandChanges;

            PilotMGOPressure = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPressure),
            };
            PilotMGOPressure.OnParameterValueChangedAction += RaiseCommandChanges;

            PilotMGOTemperature = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOTemperature),
            };
            PilotMGOTemperature.OnParameterValueChangedAction += RaiseCommandChanges;

            PilotMGOPumpOutPressure = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPumpOutPressure),
            };
            PilotMGOPumpOutPressure.OnParameterValueChangedAction += RaiseCommandChanges;

            PilotMGOPressureControl = new GeneratorTrialParameterViewModel<decimal>(NavigationContext)
            {
                ParameterId = EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPressureControl),
            };
            PilotMGOPressureControl.OnParameterValueChangedAction += RaiseCommandChanges;

            // With a null or empty list, the parameters keep the defaults their constructor gives
            // them, and ResetValidationWithNotify is not called.
            if (loadPointParams != null && loadPointParams.Any())
            {
                // Each record is matched to at most one parameter: the first in the chain whose
                // ParameterId equals the record's TalIdEngineParameter. Records with an unknown id
                // are skipped. If two records share an id, the later one overwrites the earlier
                // value and detail id.
                foreach (var item in loadPointParams)
                {
                    // Comparison is by equality with the ids assigned above, so the order of the
                    // chain matters only if two parameters were given the same id.
                    if (item.TalIdEngineParameter == EngineKW.ParameterId)
                        SetGeneratorLoadPointParameters(EngineKW, item);
                    else if (item.TalIdEngineParameter == GeneratorSpeed.ParameterId)
                        SetGeneratorLoadPointParameters(GeneratorSpeed, item);
                    else if (item.TalIdEngineParameter == SFOC.ParameterId)
                        SetGeneratorLoadPointParameters(SFOC, item);
                    else if (item.TalIdEngineParameter == GeneratorEfficiency.ParameterId)
                        SetGeneratorLoadPointParameters(GeneratorEfficiency, item);
                    else if (item.TalIdEngineParameter == CoolingWaterPressureJacket.ParameterId)
                        SetGeneratorLoadPointParameters(CoolingWaterPressureJacket, item);
                    else if (item.TalIdEngineParameter == CoolingWaterPressureCooler.ParameterId)
                        SetGeneratorLoadPointParameters(CoolingWaterPressureCooler, item);
                    else if (item.TalIdEngineParameter == LOPressureEngine.ParameterId)
                        SetGeneratorLoadPointParameters(LOPressureEngine, item);
                    else if (item.TalIdEngineParameter == LOPressureTurbocharger.ParameterId)
                        SetGeneratorLoadPointParameters(LOPressureTurbocharger, item);
                    else if (item.TalIdEngineParameter == ScavengeAirPressure.ParameterId)
                        SetGeneratorLoadPointParameters(ScavengeAirPressure, item);
                    else if (item.TalIdEngineParameter == ScavengeTemp.ParameterId)
                        SetGeneratorLoadPointParameters(ScavengeTemp, item);
                    else if (item.TalIdEngineParameter == FuelOilTemp.ParameterId)
                        SetGeneratorLoadPointParameters(FuelOilTemp, item);
                    else if (item.TalIdEngineParameter == ERTemp.ParameterId)
                        SetGeneratorLoadPointParameters(ERTemp, item);
                    else if (item.TalIdEngineParameter == LOTempIn.ParameterId)
                        SetGeneratorLoadPointParameters(LOTempIn, item);
                    else if (item.TalIdEngineParameter == LOTempOut.ParameterId)
                        SetGeneratorLoadPointParameters(LOTempOut, item);
                    else if (item.TalIdEngineParameter == CoolingWaterTempIn.ParameterId)
                        SetGeneratorLoadPointParameters(CoolingWaterTempIn, item);
                    else if (item.TalIdEngineParameter == CoolingWaterTempOut.ParameterId)
                        SetGeneratorLoadPointParameters(CoolingWaterTempOut, item);
                    else if (item.TalIdEngineParameter == OilCoolerCoolingWaterIn.ParameterId)
                        SetGeneratorLoadPointParameters(OilCoolerCoolingWaterIn, item);
                    else if (item.TalIdEngineParameter == OilCoolerCoolingWaterOut.ParameterId)
                        SetGeneratorLoadPointParameters(OilCoolerCoolingWaterOut, item);
                    else if (item.TalIdEngineParameter == AirCoolerCoolingWaterIn.ParameterId)
                        SetGeneratorLoadPointParameters(AirCoolerCoolingWaterIn, item);
                    else if (item.TalIdEngineParameter == AirCoolerCoolingWaterOut.ParameterId)
                        SetGeneratorLoadPointParameters(AirCoolerCoolingWaterOut, item);
                    else if (item.TalIdEngineParameter == TCExhGasInlet.ParameterId)
                        SetGeneratorLoadPointParameters(TCExhGasInlet, item);
                    else if (item.TalIdEngineParameter == TCExhGasOutlet.ParameterId)
                        SetGeneratorLoadPointParameters(TCExhGasOutlet, item);
                    else if (item.TalIdEngineParameter == TCRpm.ParameterId)
                        SetGeneratorLoadPointParameters(TCRpm, item);
                    else if (item.TalIdEngineParameter == GovernorLoadIndicator.ParameterId)
                        SetGeneratorLoadPointParameters(GovernorLoadIndicator, item);
                    else if (item.TalIdEngineParameter == FuelOilPressure.ParameterId)
                        SetGeneratorLoadPointParameters(FuelOilPressure, item);
                    else if (item.TalIdEngineParameter == AirCoolerAirTempInlet.ParameterId)
                        SetGeneratorLoadPointParameters(AirCoolerAirTempInlet, item);
                    else if (item.TalIdEngineParameter == AirCoolerAirTempOutlet.ParameterId)
                        SetGeneratorLoadPointParameters(AirCoolerAirTempOutlet, item);
                    else if (item.TalIdEngineParameter == GasPressureInlet.ParameterId)
                        SetGeneratorLoadPointParameters(GasPressureInlet, item);
                    else if (item.TalIdEngineParameter == GVUGasPressure.ParameterId)
                        SetGeneratorLoadPointParameters(GVUGasPressure, item);
                    else if (item.TalIdEngineParameter == GlobalMFIDemand.ParameterId)
                        SetGeneratorLoadPointParameters(GlobalMFIDemand, item);
                    else if (item.TalIdEngineParameter == MainGasPositionControl.ParameterId)
                        SetGeneratorLoadPointParameters(MainGasPositionControl, item);
                    else if (item.TalIdEngineParameter == PilotMGOPressure.ParameterId)
                        SetGeneratorLoadPointParameters(PilotMGOPressure, item);
                    else if (item.TalIdEngineParameter == PilotMGOTemperature.ParameterId)
                        SetGeneratorLoadPointParameters(PilotMGOTemperature, item);
                    else if (item.TalIdEngineParameter == PilotMGOPumpOutPressure.ParameterId)
                        SetGeneratorLoadPointParameters(PilotMGOPumpOutPressure, item);
                    else if (item.TalIdEngineParameter == PilotMGOPressureControl.ParameterId)
                        SetGeneratorLoadPointParameters(PilotMGOPressureControl, item);

                    // Runs once per record inside the loop, clearing any validation state left by
                    // assigning ParameterValue. After the last record every parameter is reset, so
                    // the form opens without error marks.
                    ResetValidationWithNotify();
                }          
            }
        }
        /// <summary>
        /// Copies the record's EpdId into TrialEngineParameterDetailId and its value into
        /// ParameterValue. It leaves ParameterId untouched, because the caller has already matched
        /// the record on that id.
        /// </summary>
        private void SetGeneratorLoadPointParameters(GeneratorTrialParameterViewModel<decimal> generatorLoadPointParameter, Model::VesselPerformanceTrialEngineParameterDetail trialParam)
        {
            generatorLoadPointParameter.TrialEngineParameterDetailId = trialParam.EpdId;
            generatorLoadPointParameter.ParameterValue = trialParam.ParameterValue;
        }

        /// <summary>
        /// The null check lets parameters and the LoadPointPercentage setter call this before an
        /// owner has assigned RaiseCommandChanged, during construction for example, and after
        /// Cleanup has cleared it.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// The load point itself counts as changed only when a percentage is set, its first change
        /// has passed and the instance is dirty; otherwise any dirty parameter is enough. The chain
        /// stops at the first true term, and null parameters, as after Cleanup, count as unchanged.
        /// Example: percentage 60 after an edit, instance clean, SFOC dirty gives true. Cylinders
        /// are not included; CylinderListChanged covers them.
        /// </summary>
        public bool ParameterChanged()
        {
            return (LoadPointPercentage != null && !_isInitialLoad && IsDirty) || 
                (GeneratorSpeed != null && GeneratorSpeed.IsDirty) || 
                (EngineKW != null && EngineKW.IsDirty) ||
                (SFOC != null && SFOC.IsDirty) ||
                (GeneratorEfficiency != null && GeneratorEfficiency.IsDirty) ||
                (CoolingWaterPressureJacket != null && CoolingWaterPressureJacket.IsDirty) ||
                (CoolingWaterPressureCooler != null && CoolingWaterPressureCooler.IsDirty) ||
                (LOPressureEngine != null && LOPressureEngine.IsDirty) ||
                (LOPressureTurbocharger != null && LOPressureTurbocharger.IsDirty) ||
                (ScavengeAirPressure != null && ScavengeAirPressure.IsDirty) ||
                (ScavengeTemp != null && ScavengeTemp.IsDirty) ||
                (FuelOilTemp != null && FuelOilTemp.IsDirty) ||
                (ERTemp != null && ERTemp.IsDirty) ||
                (LOTempIn != null && LOTempIn.IsDirty) ||
                (LOTempOut != null && LOTempOut.IsDirty) ||
                (CoolingWaterTempIn != null && CoolingWaterTempIn.IsDirty) ||
                (CoolingWaterTempOut != null && CoolingWaterTempOut.IsDirty) ||
                (OilCoolerCoolingWaterIn != null && OilCoolerCoolingWaterIn.IsDirty) ||
                (OilCoolerCoolingWaterOut != null && OilCoolerCoolingWaterOut.IsDirty) ||
                (AirCoolerCoolingWaterIn != null && AirCoolerCoolingWaterIn.IsDirty) ||
                (AirCoolerCoolingWaterOut != null && AirCoolerCoolingWaterOut.IsDirty) ||
                (TCExhGasInlet != null && TCExhGasInlet.IsDirty) ||
                (TCExhGasOutlet != null && TCExhGasOutlet.IsDirty) ||
                (TCRpm != null && TCRpm.IsDirty) ||
                (GovernorLoadIndicator != null && GovernorLoadIndicator.IsDirty) ||
                (FuelOilPressure != null && FuelOilPressure.IsDirty) ||
                (AirCoolerAirTempInlet != null && AirCoolerAirTempInlet.IsDirty) ||
                (AirCoolerAirTempOutlet != null && AirCoolerAirTempOutlet.IsDirty) ||
                (GasPressureInlet != null && GasPressureInlet.IsDirty) ||
                (GVUGasPressure != null && GVUGasPressure.IsDirty) ||
                (GlobalMFIDemand != null && GlobalMFIDemand.IsDirty) ||
                (MainGasPositionControl != null && MainGasPositionControl.IsDirty) ||
                (PilotMGOPressure != null && PilotMGOPressure.IsDirty) ||
                (PilotMGOTemperature != null && PilotMGOTemperature.IsDirty) ||
                (PilotMGOPumpOutPressure != null && PilotMGOPumpOutPressure.IsDirty) ||
                (PilotMGOPressureControl != null && PilotMGOPressureControl.IsDirty);
        }

        /// <summary>
        /// A null or empty list reports no change; otherwise the result is true as soon as any one
        /// cylinder view model is dirty.
        /// </summary>
        public bool CylinderListChanged()
        {
            return CylinderList != null && CylinderList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddLoadPointValidations()
        {
            //Add property validation
            AddPropertyValidation(() => LoadPointPercentage, () =>
            {
                // Only values above 9999 produce the message. A null percentage compares as false
                // under the nullable comparison and yields string.Empty, the same result as an
                // accepted value, and zero and negatives also pass this rule. Example: 10000
                // yields "Value exceeds 9999.", and 9999 yields string.Empty.
                return LoadPointPercentage > 9999 ? string.Format("Value exceeds {0}.", 9999) : string.Empty;
            });
        }
        /// <summary>
        /// Releases every parameter and drops the owner callback before the base cleanup.
        /// Afterwards Validate, ResetValidationWithNotify and a positive LoadPointPercentage change
        /// would dereference null parameters, so the instance must not be used again.
        /// </summary>
        public override void Cleanup()
        {
            // Each block checks for null first, so parameters that were already released or never
            // created are skipped.
            if (EngineKW != null)
            {
                EngineKW.Cleanup();
                // Setting the property to null goes through Set, so bound views are told the
                // parameter object is gone.
                EngineKW = null;
            }
            if (GeneratorSpeed != null)
            {
                GeneratorSpeed.Cleanup();
                GeneratorSpeed = null;
            }
            if (SFOC != null)
            {
                SFOC.Cleanup();
                SFOC = null;
            }
            if (GeneratorEfficiency != null)
            {
                GeneratorEfficiency.Cleanup();
                GeneratorEfficiency = null;
            }
            if (CoolingWaterPressureJacket != null)
            {
                CoolingWaterPressureJacket.Cleanup();
                CoolingWaterPressureJacket = null;
            }
            if (CoolingWaterPressureCooler != null)
            {
                CoolingWaterPressureCooler.Cleanup();
                CoolingWaterPressureCooler = null;
            }
            if (LOPressureEngine != null)
            {
                LOPressureEngine.Cleanup();
                LOPressureEngine = null;
            }
            if (LOPressureTurbocharger != null)
            {
                LOPressureTurbocharger.Cleanup();
                LOPressureTurbocharger = null;
            }
            if (ScavengeAirPressure != null)
            {
                ScavengeAirPressure.Cleanup();
                ScavengeAirPressure = null;
            }
            if (ScavengeTemp != null)
            {
                ScavengeTemp.Cleanup();
                ScavengeTemp = null;
            }
            if (FuelOilTemp != null)
            {
                FuelOilTemp.Cleanup();
                FuelOilTemp = null;
            }
            if (ERTemp != null)
            {
                ERTemp.Cleanup();
                ERTemp = null;
            }
            if (LOTempIn != null)
            {
                LOTempIn.Cleanup();
                LOTempIn = null;
            }
            if (LOTempOut != null)
            {
                LOTempOut.Cleanup();
                LOTempOut = null;
            }
            if (CoolingWaterTempIn != null)
            {
                CoolingWaterTempIn.Cleanup();
                CoolingWaterTempIn = null;
            }
            if (CoolingWaterTempOut != null)
            {
                CoolingWaterTempOut.Cleanup();
                CoolingWaterTempOut = null;
            }
            if (OilCoolerCoolingWaterIn != null)
            {
                OilCoolerCoolingWaterIn.Cleanup();
                OilCoolerCoolingWaterIn = null;
            }
            if (OilCoolerCoolingWaterOut != null)
            {
                OilCoolerCoolingWaterOut.Cleanup();
                OilCoolerCoolingWaterOut = null;
            }
            if (AirCoolerCoolingWaterIn != null)
            {
                AirCoolerCoolingWaterIn.Cleanup();
                AirCoolerCoolingWaterIn = null;
            }
            if (AirCoolerCoolingWaterOut != null)
            {
                AirCoolerCoolingWaterOut.Cleanup();
                AirCoolerCoolingWaterOut = null;
            }
            if (TCExhGasInlet != null)
            {
                TCExhGasInlet.Cleanup();
                TCExhGasInlet = null;
            }
            if (TCExhGasOutlet != null)
            {
                TCExhGasOutlet.Cleanup();
                TCExhGasOutlet = null;
            }
            if (TCRpm != null)
            {
                TCRpm.Cleanup();
                TCRpm = null;
            }
            if (GovernorLoadIndicator != null)
            {
                GovernorLoadIndicator.Cleanup();
                GovernorLoadIndicator = null;
            }
            if (FuelOilPressure != null)
            {
                FuelOilPressure.Cleanup();
                FuelOilPressure = null;
            }
            if (AirCoolerAirTempInlet != null)
            {
                AirCoolerAirTempInlet.Cleanup();
                AirCoolerAirTempInlet = null;
            }
            if (AirCoolerAirTempOutlet != null)
            {
                AirCoolerAirTempOutlet.Cleanup();
                AirCoolerAirTempOutlet = null;
            }
            // The cylinder list is handled differently from the parameters: its items are cleaned
            // up first, then removed, then the collection itself is cleaned up, but the property
            // keeps the same collection object instead of becoming null.
            if (CylinderList != null)
            {
                CylinderList.CleanupItems();
                CylinderList.Clear();
                CylinderList.Cleanup();
            }
            if (GasPressureInlet != null)
            {
                GasPressureInlet.Cleanup();
                GasPressureInlet = null;
            }
            if (GVUGasPressure != null)
            {
                GVUGasPressure.Cleanup();
                GVUGasPressure = null;
            }
            if (GlobalMFIDemand != null)
            {
                GlobalMFIDemand.Cleanup();
                GlobalMFIDemand = null;
            }
            if (MainGasPositionControl != null)
            {
                MainGasPositionControl.Cleanup();
                MainGasPositionControl = null;
            }
            if (PilotMGOPressure != null)
            {
                PilotMGOPressure.Cleanup();
                PilotMGOPressure = null;
            }
            if (PilotMGOTemperature != null)
            {
                PilotMGOTemperature.Cleanup();
                PilotMGOTemperature = null;
            }
            if (PilotMGOPumpOutPressure != null)
            {
                PilotMGOPumpOutPressure.Cleanup();
                PilotMGOPumpOutPressure = null;
            }
            if (PilotMGOPressureControl != null)
            {
                PilotMGOPressureControl.Cleanup();
                PilotMGOPressureControl = null;
            }

            // Clearing the owner's callback means nothing in this instance can call back into the
            // owner once cleanup is done.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            // Base cleanup runs last, after all child objects and the callback have been released.
            base.Cleanup();
        }
        #endregion
    }
}
