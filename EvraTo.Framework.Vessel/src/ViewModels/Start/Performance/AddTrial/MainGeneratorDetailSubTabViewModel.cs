/*
 * Backs the generator details tab of a performance trial: it loads the vessel's generators into a
 * selection list, fetches the chosen generator's parameter details, and keeps five load points
 * whose engine parameter values are read from and written back to the shared trial entity. A new
 * trial, marked by a blank VptId, loads the list and builds the load points in the constructor. An
 * existing trial waits for the "SetGeneratorEditDetailsToken" message, after which SetEditDetails
 * reloads the list, rebuilds the load points and copies stored values into them. Changing the
 * selection goes through the SelectedMainGenerator setter and OnSelectedGeneratorChanged, which
 * pushes rated power, speed and cylinder count into every load point. SetDataForSave writes the
 * load points into SharedObject.Entity, and tab validity is recomputed from the shared object,
 * this view model's property rules and the enabled load points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    /// <summary>
    /// MainGeneratorDetailSubTabViewModel created as part for sequence diagram SD_UC-103-MN-36-P-02 and wffile >implementation.xlsx
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel{EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselEngineDetailResponseViewModel}" />
    public class MainGeneratorDetailSubTabViewModel : TabItemViewModel<VesselEngineDetailResponseViewModel>
    {
        #region Public Field       
        /// <summary>
        /// The raise command changed
        /// </summary>
        public Action RaiseCommandChanged;
        #endregion Public Field

        #region Private Fields
        /// <summary>
        /// The result
        /// </summary>
        private List<VesselEngineDetailResponse> _result;
        /// <summary>
        /// The generator detail result
        /// </summary>
        private VesselEngineDetailResponseViewModel _validPreviousMainGenerator;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The previous selected main generator
        /// </summary>
        private VesselEngineDetailResponseViewModel _previousSelectedMainGenerator;
        /// <summary>
        /// The is in edit mode
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// The total load points
        /// </summary>
        private SpecialisedObservableCollection<GeneratorLoadPointViewModel> _totalLoadPoints;
        /// <summary>
        /// The trial view model
        /// </summary>
        private VesselPerformanceTrialViewModel _sharedObject;
        /// <summary>
        /// The main generator
        /// </summary>
        private VesselEngineDetailResponseViewModel _generatorParameterDetails;
        /// <summary>
        /// The main generator details
        /// </summary>
        private SpecialisedObservableCollection<VesselEngineDetailResponseViewModel> _mainGeneratorList;

        /// <summary>
        /// The main generator
        /// </summary>
        private VesselEngineDetailResponseViewModel _selectedMainGenerator;
        /// <summary>
        /// The is first times et
        /// </summary>
        private bool _isFirsTimeSet = true;
        #endregion Private Fields

        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorDetailSubTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sharedObject">The shared object.</param>
        public MainGeneratorDetailSubTabViewModel(INavigationContext context, VesselPerformanceTrialViewModel sharedObject) : base(context, "DETAILS", true, true)
        {
            // Any string message sent with this token restores the previous selection through
            // AfterInvalidMainGeneratorMessage. The recipient is string.Empty rather than this,
            // and Cleanup unregisters with that same recipient and token.
            Messenger.Default.Register<string>(string.Empty, "PreviousValidMainGeneratorToken", AfterInvalidMainGeneratorMessage);
            // This message starts the load path for an existing trial: SetEditDetails reloads the
            // generator list and fills the load points from the stored entity.
            Messenger.Default.Register<string>(string.Empty, "SetGeneratorEditDetailsToken", AfterAllTabsInitialised);
            // Registered with this instance as recipient; each load point received with this token
            // has its validation reset and all of its parameter values cleared.
            Messenger.Default.Register<GeneratorLoadPointViewModel>(this, "ResetLoadPointParameters", ResetParameters);
            // The only property rule here requires a selected generator, and it feeds
            // IsValidPropertyGroup and base validation used by the tab validity checks.
            AddValidations();
            // While this flag is true, the first non-null selection loads generator details
            // directly instead of asking the user to confirm the change.
            _isFirsTimeSet = true;
            SharedObject = sharedObject;
            if (SharedObject != null)
            {
                // Every property change on the shared trial recomputes IsTabValid, so the tab
                // state follows edits made elsewhere in the trial.
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            }
            // A blank VptId is treated as a new trial; for an existing trial the list, load points
            // and edit mode are set later by SetEditDetails.
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.VptId))
            {
                // Refresh is started and not awaited, so the constructor goes on to build the load
                // points before the generator list arrives.
                _ = Refresh(SharedObject);

                _vesselId = SharedObject.VesId;
                // Creates the five disabled load points the user enables and fills for a new
                // trial.
                SetLoadPointDetails();
                IsInEditMode = false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorDetailSubTabViewModel"/> class.
        /// Design Constructor
        /// </summary>
        public MainGeneratorDetailSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true, false)
        { }
        #endregion Public Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in edit mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInEditMode
        {
            // Set to true only by SetEditDetails once an existing trial has been loaded; the
            // constructor sets false for a new trial.
            get { return _isInEditMode; }
            // Set raises the change notification only when the value actually differs.
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        /// <summary>
        /// Gets or sets the total load points.
        /// </summary>
        /// <value>
        /// The total load points.
        /// </value>
        public SpecialisedObservableCollection<GeneratorLoadPointViewModel> TotalLoadPoints
        {
            // Replaced as a whole by SetLoadPointDetails, which always builds five points with
            // indices 1 to 5.
            get { return _totalLoadPoints; }
            set { Set(() => TotalLoadPoints, ref _totalLoadPoints, value); }
        }       

        /// <summary>
        /// Gets or sets the vessel parameter details.
        /// </summary>
        /// <value>
        /// The vessel parameter details.
        /// </value>
        public VesselEngineDetailResponseViewModel GeneratorParameterDetails
        {
            // Holds the first entry returned for the selected generator; once it is non-null,
            // later selection changes ask for confirmation before reloading.
            get { return _generatorParameterDetails; }
            set { Set(() => GeneratorParameterDetails, ref _generatorParameterDetails, value); }
        }

        /// <summary>
        /// Gets or sets the main engine.
        /// </summary>
        /// <value>
        /// The main engine.
        /// </value>
        public SpecialisedObservableCollection<VesselEngineDetailResponseViewModel> MainGeneratorList
        {
            // Filled by Refresh, sorted by VesselParticularName, and by SetEditDetails in the
            // order the service returns; an empty or failed response leaves the old list.
            get { return _mainGeneratorList; }
            set { Set(() => MainGeneratorList, ref _mainGeneratorList, value); }
        }

        /// <summary>
        /// Gets or sets the trial view model.
        /// </summary>
        /// <value>
        /// The trial view model.
        /// </value>
        public VesselPerformanceTrialViewModel SharedObject
        {
            // The trial shared with the other tabs; its Entity receives the load point records on
            // save and its VptId decides between new-trial and edit behaviour.
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Gets or sets the main engine.
        /// </summary>
        /// <value>
        /// The main engine.
        /// </value>
        public VesselEngineDetailResponseViewModel SelectedMainGenerator
        {
            // Reads the field, which during a pending confirmation dialog already holds the newly
            // chosen generator.
            get { return _selectedMainGenerator; }
            set
            {
                // Set returns true only when the reference changed, so assigning the same instance
                // again does nothing further.
                if (Set(() => SelectedMainGenerator, ref _selectedMainGenerator, value))
                {
                    // Clearing the selection to null stores the null but starts no load, which
                    // Cleanup relies on.
                    if (SelectedMainGenerator != null)
                    {
                        // After the first load, with details present, a change asks the user;
                        // ConfirmChange then either loads the new generator or restores the
                        // previous one.
                        if (!_isFirsTimeSet && GeneratorParameterDetails != null)
                        {
                            // The dialog answer is handled asynchronously by ConfirmChange; until
                            // then the new selection is already stored in the field.
                            VMService.DialogService.Confirm("Some parameters will get affected .Do you want to change?", ConfirmChange);
                        }
                        else
                        {
                            // Runs for the first selection, or whenever no details were ever
                            // loaded; the task is not awaited.
                            _ = OnSelectedGeneratorChanged();
                            // Cleared right after the load is started, so every later change with
                            // details present goes through the confirmation path.
                            _isFirsTimeSet = false;
                        }
                    }
                }
            }
        }

        #endregion Public Properties

        #region Public Method

        /// <summary>
        /// Determines whether [is load point property changed].
        /// </summary>
        /// <returns></returns>
        public bool LoadPointPropertyChanged()
        {
            // True when the generator list collection is dirty, the load point collection is
            // dirty, or any load point reports a changed parameter; a null collection counts as
            // unchanged.
            return (MainGeneratorList != null && MainGeneratorList.IsDirty) || (TotalLoadPoints != null && (TotalLoadPoints.IsDirty || TotalLoadPoints.Any(x => x.ParameterChanged())));
        }
        #endregion Public Method

        #region private Methods

        /// <summary>
        /// Handles the PropertyChanged event of the shared object.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SharedObject_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The load point part only matters once the shared trial has been validated. Example:
            // with IsValidated false the result rests on the two property groups; with it true,
            // enabled points 1 and 3 where point 3 is not validated give false, and no enabled
            // point at all also gives false.
            IsTabValid = SharedObject.IsValidPropertyGroup() && IsValidPropertyGroup() && (!SharedObject.IsValidated || (TotalLoadPoints != null && TotalLoadPoints.Any(x => x.IsLoadPointEnable) && TotalLoadPoints.Where(x => x.IsLoadPointEnable).All(y => y.IsValidated)));
        }

        /// <summary>
        /// Resets the parameters of the load point.
        /// </summary>
        /// <param name="loadPoint">The load point.</param>
        private void ResetParameters(GeneratorLoadPointViewModel loadPoint)
        {
            // Validation state is reset first, then the same parameters that
            // SetLoadPointParameters saves are nulled; the load percentage is left as it was.
            loadPoint.ResetValidationWithNotify();
            loadPoint.AirCoolerCoolingWaterIn.ParameterValue = null;
            loadPoint.AirCoolerCoolingWaterOut.ParameterValue = null;
            loadPoint.CoolingWaterPressureCooler.ParameterValue = null;
            loadPoint.CoolingWaterPressureJacket.ParameterValue = null;
            loadPoint.CoolingWaterTempIn.ParameterValue = null;
            loadPoint.CoolingWaterTempOut.ParameterValue = null;
            loadPoint.ERTemp.ParameterValue = null;
            loadPoint.SFOC.ParameterValue = null;
            loadPoint.FuelOilTemp.ParameterValue = null;
            loadPoint.GeneratorEfficiency.ParameterValue = null;
            loadPoint.EngineKW.ParameterValue = null;
            loadPoint.GeneratorSpeed.ParameterValue = null;
            loadPoint.LOPressureEngine.ParameterValue = null;
            loadPoint.LOPressureTurbocharger.ParameterValue = null;
            loadPoint.LOTempIn.ParameterValue = null;
            loadPoint.LOTempOut.ParameterValue = null;
            loadPoint.OilCoolerCoolingWaterIn.ParameterValue = null;
            loadPoint.OilCoolerCoolingWaterOut.ParameterValue = null;
            loadPoint.ScavengeAirPressure.ParameterValue = null;
            loadPoint.ScavengeTemp.ParameterValue = null;
            loadPoint.TCExhGasInlet.ParameterValue = null;
            loadPoint.TCExhGasOutlet.ParameterValue = null;
            loadPoint.TCRpm.ParameterValue = null;
            loadPoint.GovernorLoadIndicator.ParameterValue = null;
            loadPoint.FuelOilPressure.ParameterValue = null;
            loadPoint.AirCoolerAirTempInlet.ParameterValue = null;
            loadPoint.AirCoolerAirTempOutlet.ParameterValue = null;
            loadPoint.GasPressureInlet.ParameterValue = null;
            loadPoint.GVUGasPressure.ParameterValue = null;
            loadPoint.GlobalMFIDemand.ParameterValue = null;
            loadPoint.MainGasPositionControl.ParameterValue = null;
            loadPoint.PilotMGOPressure.ParameterValue = null;
            loadPoint.PilotMGOTemperature.ParameterValue = null;
            loadPoint.PilotMGOPumpOutPressure.ParameterValue = null;
            loadPoint.PilotMGOPressureControl.ParameterValue = null;
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private async Task Refresh(VesselPerformanceTrialViewModel parameter)
        {
            // Without a vessel id no request is made and MainGeneratorList keeps its current
            // value.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.VesId))
            {
                List<VesselEngineDetailResponse> generatorDetails = null;
                // ComponentId comes from the trial's PtrId, which for a new trial may be empty,
                // and IsGenerator limits the request to generators.
                ComponentParameterValueRequest comPara = new ComponentParameterValueRequest { VesselId = parameter.VesId, ComponentId = parameter.PtrId, IsGenerator = true };

                ReleaseCurrentCancelationToken();
                // The request runs under the view model's current cancellation token.
                CancellationToken token = GetCurrentCancellationToken();

                // The busy marker is paired with RemoveIsBusy in the finally block, so it is
                // removed on success, cancellation or error.
                AddIsBusy();
                try
                {
                    generatorDetails = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesComponentBySysAreaId(
                        comPara, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty response keeps the previous list instead of showing an empty
                // one.
                if (generatorDetails != null && generatorDetails.Any())
                {
                    // Sorted by VesselParticularName, and each response is wrapped in its own view
                    // model for binding.
                    var dropdownlist = generatorDetails.OrderBy(x => x.VesselParticularName).Select(x => new VesselEngineDetailResponseViewModel(x, NavigationContext)).ToList();
                    MainGeneratorList = new SpecialisedObservableCollection<VesselEngineDetailResponseViewModel>(NavigationContext, dropdownlist);
                }
            }
        }

        /// <summary>
        /// Afters all tabs initialised.
        /// </summary>
        /// <param name="tabsInitialised">The tabs initialised.</param>
        private void AfterAllTabsInitialised(string tabsInitialised)
        {
            // The task is discarded, so the handler returns before the edit details are loaded.
            _ = SetEditDetails();
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // An empty message means the rule passes; a null selection yields the text shown to
            // the user.
            AddPropertyValidation(() => SelectedMainGenerator, () => SelectedMainGenerator == null ? "Select the generator for trial." : string.Empty);
        }

        /// <summary>
        /// Handles the answer of the change-confirmation dialog raised by the SelectedMainGenerator
        /// setter.
        /// </summary>
        private void ConfirmChange(bool? result)
        {
            // Only an explicit yes loads the new generator; a no or a dismissed dialog (null)
            // restores the previous one.
            if (result == true)
            {
                _ = OnSelectedGeneratorChanged();
            }
            else
            {
                // The field is written directly to bypass the setter, so restoring does not raise
                // another confirmation; the previous value is the last generator whose details
                // loaded, or null if none did.
                _selectedMainGenerator = _previousSelectedMainGenerator;
                // Tells the view that the selection went back to the previous generator, since the
                // field write alone raises nothing.
                RaisePropertyChanged(() => SelectedMainGenerator);
            }
        }

        /// <summary>
        /// Sets the data for save.
        /// </summary>
        /// <returns></returns>
        public bool SetDataForSave()
        {
            // Every point with a percentage is compared with each other enabled point. Example:
            // enabled points 1 and 2 both at 50 stop the save; 50 and 75 pass.
            foreach (var loadPoint in TotalLoadPoints.Where(x => x.LoadPointPercentage.HasValue).ToList())
            {
                if (TotalLoadPoints.Any(x => x != loadPoint && x.IsLoadPointEnable && x.LoadPointPercentage == loadPoint.LoadPointPercentage))
                {
                    // The save stops here before anything is written to the entity or to PtrId,
                    // and false tells the caller not to continue.
                    VMService.DialogService.Alert("Load % cannot be the same across load points");
                    RemoveIsBusy();
                    return false;
                }
            }

            // The trial records the selected generator's id, or null when nothing is selected.
            SharedObject.PtrId = SelectedMainGenerator?.VesselParticularId;
            foreach (var loadPoint in TotalLoadPoints)
            {
                // Enabled points are written to the entity, either by updating the stored record
                // or by creating a new one.
                if (loadPoint.IsLoadPointEnable)
                {
                    List<VesselPerformanceTrialEngineParameterDetail> loadPointParams = null;
                    VesselPerformanceTrialLoadPointDetail loadPointOrg = null;
                    // A LoadPointId is set only by SetEditDetails, so this branch handles load
                    // points that already exist in the entity.
                    if (!string.IsNullOrWhiteSpace(loadPoint.LoadPointId))
                    {
                        loadPointOrg = SharedObject.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => x.LpdId == loadPoint.LoadPointId).FirstOrDefault();
                        if (loadPointOrg != null)
                        {
                            // The edited percentage replaces the stored one.
                            loadPointOrg.LoadPercentage = loadPoint.LoadPointPercentage;

                            if (loadPointOrg.VesselPerformanceTrialEngineParameterDetails != null)
                            {
                                loadPointParams = loadPointOrg.VesselPerformanceTrialEngineParameterDetails.ToList();
                            }
                            else
                            {
                                loadPointParams = new List<VesselPerformanceTrialEngineParameterDetail>();
                            }
                            // Values are written into the record's own parameter list: stored
                            // parameters are updated in place and new positive ones are appended.
                            SetLoadPointParameters(loadPoint, loadPointOrg.VesselPerformanceTrialEngineParameterDetails);
                            // Stored cylinders are kept unchanged; the cylinder list of the load
                            // point is copied only when the record has none.
                            if (loadPointOrg.VesPerformanceTrialCylinders != null && loadPointOrg.VesPerformanceTrialCylinders.Any())
                            {
                            }
                            else
                            {
                                // Each cylinder row of the load point becomes a new cylinder
                                // record carrying the same readings.
                                loadPointOrg.VesPerformanceTrialCylinders = loadPoint.CylinderList.Select(x => new VesPerformanceTrialCylinder
                                {
                                    CylinderNumber = x.CylinderNumber,
                                    CompPressure = x.CompPressure,
                                    CylinderHeadOutletFwtemp = x.CylinderHeadOutletFwtemp,
                                    ExhaustGasTemperature = x.ExhaustGasTemperature,
                                    FuelRack = x.FuelRack,
                                    MaxPressure = x.MaxPressure,
                                    MFIOffset = x.MFIOffset,
                                    PFIOffset = x.PFIOffset
                                }).ToList();
                            }
                        }
                    }
                    else
                    {
                        // A point without LoadPointId is new, so a fresh record with an empty
                        // parameter list is built for it.
                        loadPointOrg = new VesselPerformanceTrialLoadPointDetail();
                        loadPointOrg.VesselPerformanceTrialEngineParameterDetails = new List<VesselPerformanceTrialEngineParameterDetail>();
                        // Starting from an empty list means only parameters with positive values
                        // end up in the new record.
                        SetLoadPointParameters(loadPoint, loadPointOrg.VesselPerformanceTrialEngineParameterDetails);
                        // LoadNumber takes the point index 1 to 5, which SetEditDetails later
                        // matches to place the record back on the same point.
                        loadPointOrg.LoadNumber = loadPoint.LoadPointIndex;
                        loadPointOrg.LoadPercentage = loadPoint.LoadPointPercentage;
                        loadPointOrg.VesPerformanceTrialCylinders = new List<VesPerformanceTrialCylinder>();
                        loadPointOrg.VesPerformanceTrialCylinders = loadPoint.CylinderList.Select(x => new VesPerformanceTrialCylinder
                        {
                            CylinderNumber = x.CylinderNumber,
                            CompPressure = x.CompPressure,
                            CylinderHeadOutletFwtemp = x.CylinderHeadOutletFwtemp,
                            ExhaustGasTemperature = x.ExhaustGasTemperature,
                            FuelRack = x.FuelRack,
                            MaxPressure = x.MaxPressure,
                            MFIOffset = x.MFIOffset,
                            PFIOffset = x.PFIOffset
                        }).ToList();
                    }
                    // The record is added to the trial's load point list when that list exists.
                    if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselPerformanceTrialLoadPointDetails != null)
                    {
                        SharedObject.Entity.VesselPerformanceTrialLoadPointDetails.Add(loadPointOrg);
                    }
                }
                else
                {
                    // Disabled points that were stored before are marked deleted; a disabled point
                    // that was never stored produces no record.
                    VesselPerformanceTrialLoadPointDetail loadPointOrg = null;
                    List<VesselPerformanceTrialEngineParameterDetail> loadPointParams = null;
                    if (!string.IsNullOrWhiteSpace(loadPoint.LoadPointId))
                    {
                        loadPointOrg = SharedObject.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => x.LpdId == loadPoint.LoadPointId).FirstOrDefault();
                        // The record, each of its parameter details and each of its cylinders are
                        // flagged Deleted.
                        loadPointOrg.Deleted = true;
                        if (loadPointOrg.VesselPerformanceTrialEngineParameterDetails != null)
                        {
                            loadPointParams = loadPointOrg.VesselPerformanceTrialEngineParameterDetails.ToList();
                            loadPointParams.ForEach(x => x.Deleted = true);
                        }
                        if (loadPointOrg.VesPerformanceTrialCylinders != null && loadPointOrg.VesPerformanceTrialCylinders.Any())
                        {
                            loadPointOrg.VesPerformanceTrialCylinders.ForEach(x => x.Deleted = true);
                        }
                        if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselPerformanceTrialLoadPointDetails != null)
                        {
                            // The deleted record is added to the trial's load point list so the
                            // deletion is part of the saved entity.
                            SharedObject.Entity.VesselPerformanceTrialLoadPointDetails.Add(loadPointOrg);
                        }
                    }
                }
            }

            // Reached after every load point was processed; the only false result is the duplicate
            // percentage check above.
            return true;
        }

        /// <summary>
        /// Sets the load point parameters.
        /// </summary>
        /// <param name="loadPoint">The load point.</param>
        /// <param name="loadPointParams">The load point parameters.</param>
        private void SetLoadPointParameters(GeneratorLoadPointViewModel loadPoint, List<VesselPerformanceTrialEngineParameterDetail> loadPointParams)
        {
            // Each parameter of the load point is handled on its own, either updating its stored
            // detail or appending a new one, so the order of these calls does not change the
            // result.
            SetGeneratorLoadPointParameter(loadPoint.EngineKW, loadPointParams);           
            SetGeneratorLoadPointParameter(loadPoint.GeneratorSpeed, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.SFOC, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.GeneratorEfficiency, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.CoolingWaterPressureJacket, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.CoolingWaterPressureCooler, loadPointParams);           
            SetGeneratorLoadPointParameter(loadPoint.LOPressureEngine, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.LOPressureTurbocharger, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.ScavengeAirPressure, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.ScavengeTemp, loadPointParams);           
            SetGeneratorLoadPointParameter(loadPoint.FuelOilTemp, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.ERTemp, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.LOTempIn, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.LOTempOut, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.CoolingWaterTempIn, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.CoolingWaterTempOut, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.OilCoolerCoolingWaterIn, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.OilCoolerCoolingWaterOut, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.AirCoolerCoolingWaterIn, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.AirCoolerCoolingWaterOut, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.TCExhGasInlet, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.TCExhGasOutlet, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.TCRpm, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.GovernorLoadIndicator, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.FuelOilPressure, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.AirCoolerAirTempInlet, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.AirCoolerAirTempOutlet, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.GasPressureInlet, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.GVUGasPressure, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.GlobalMFIDemand, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.MainGasPositionControl, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.PilotMGOPressure, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.PilotMGOTemperature, loadPointParams);
            SetGeneratorLoadPointParameter(loadPoint.PilotMGOPumpOutPressure, loadPointParams);            
            SetGeneratorLoadPointParameter(loadPoint.PilotMGOPressureControl, loadPointParams);

        }

        /// <summary>
        /// Sets the generator load point parameter.
        /// </summary>
        /// <param name="generatorLoadPointParameter">The generator load point parameter.</param>
        /// <param name="loadPointParams">The load point parameters.</param>
        private void SetGeneratorLoadPointParameter(GeneratorTrialParameterViewModel<decimal> generatorLoadPointParameter, List<VesselPerformanceTrialEngineParameterDetail> loadPointParams)
        {
            // A detail id comes from SetLoadPointEditParameters, so this parameter already exists
            // in the stored record.
            if (!string.IsNullOrWhiteSpace(generatorLoadPointParameter.TrialEngineParameterDetailId))
            {
                // The stored detail is found by EpdId; with no match nothing is written for this
                // parameter.
                var vesselPerformanceTrialEngineParameterDetail = loadPointParams.Where(x => x.EpdId == generatorLoadPointParameter.TrialEngineParameterDetailId).FirstOrDefault();
                if (vesselPerformanceTrialEngineParameterDetail != null)
                {
                    // The stored value is overwritten as is, so a cleared field writes null and a
                    // zero writes zero.
                    vesselPerformanceTrialEngineParameterDetail.ParameterValue = generatorLoadPointParameter.ParameterValue;
                }
            }
            else
            {
                // A new parameter is stored only when it has a positive value. Example: 12.5 is
                // appended, while null, 0 or -3 add nothing.
                if (generatorLoadPointParameter.ParameterValue != null && generatorLoadPointParameter.ParameterValue > 0)
                {
                    // The new detail has no EpdId yet; it carries the parameter id and the
                    // selected generator's VesselParticularId.
                    loadPointParams.Add(new VesselPerformanceTrialEngineParameterDetail
                    {
                        TalIdEngineParameter = generatorLoadPointParameter.ParameterId,
                        ParameterValue = generatorLoadPointParameter.ParameterValue,
                        PtrId = SelectedMainGenerator.VesselParticularId
                    });
                }
            }
        }

        /// <summary>
        /// Sets the edit details.
        /// </summary>
        private async Task SetEditDetails()
        {
            // Runs only for an existing trial (VptId set) with a loaded entity; otherwise nothing
            // changes.
            if (SharedObject != null && SharedObject.VptId != null && SharedObject.Entity != null)
            {
                var generatorDetails = new List<VesselEngineDetailResponse>();
                // The request is filtered to the generator stored on the trial through PtrId.
                ComponentParameterValueRequest comPara = new ComponentParameterValueRequest { VesselId = SharedObject.VesId, ComponentId = SharedObject.PtrId, IsGenerator = true };

                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // A cancelled request leaves generatorDetails as the empty list created above,
                    // so the list below is not replaced.
                    generatorDetails = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesComponentBySysAreaId(
                        comPara, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (generatorDetails != null && generatorDetails.Any())
                {
                    // Unlike Refresh, the list keeps the order the service returns.
                    var dropdownlist = generatorDetails.Select(x => new VesselEngineDetailResponseViewModel(x, NavigationContext)).ToList();
                    MainGeneratorList = new SpecialisedObservableCollection<VesselEngineDetailResponseViewModel>(NavigationContext, dropdownlist);
                }
                // Edit mode is set even when the generator list came back empty.
                IsInEditMode = true;
                // Load points are rebuilt only when the trial has a stored generator and a load
                // point list.
                if (SharedObject.PtrId != null && SharedObject.Entity != null && SharedObject.Entity.VesselPerformanceTrialLoadPointDetails != null)
                {
                    // Load points are rebuilt before the selection is set, so the limits pushed by
                    // OnSelectedGeneratorChanged reach these new points.
                    SetLoadPointDetails();
                    // The selection is a new view model holding only the stored id. With the
                    // first-time flag still set, the setter loads details directly; since VptId is
                    // set, that load skips the reset and the validity check.
                    SelectedMainGenerator = new VesselEngineDetailResponseViewModel(new VesselEngineDetailResponse { VesselParticularId = SharedObject.PtrId }, NavigationContext);
                    foreach (var item in SharedObject.Entity.VesselPerformanceTrialLoadPointDetails)
                    {
                        // Stored records are matched to points by LoadNumber equal to
                        // LoadPointIndex. Example: a record with LoadNumber 3 fills the third
                        // point, and a number outside 1 to 5 matches none.
                        var loadPoints = TotalLoadPoints.Where(x => x.LoadPointIndex == item.LoadNumber);
                        if (loadPoints != null && loadPoints.Any())
                        {
                            loadPoints.ToList().ForEach(x =>
                            {
                                // Storing LpdId makes SetDataForSave update this record instead of
                                // creating a new one.
                                x.LoadPointId = item.LpdId;
                                x.LoadPointPercentage = item.LoadPercentage;
                                SetGeneratorLoadPoint(x, item);
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the generator load point.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="item">The item.</param>
        private void SetGeneratorLoadPoint(GeneratorLoadPointViewModel x, VesselPerformanceTrialLoadPointDetail item)
        {
            // Each parameter is looked up in the record's details by TalIdEngineParameter equal to
            // the enum key; the first match wins, and a parameter with no stored detail keeps its
            // current value.
            if (item != null && x != null)
            {
                SetLoadPointEditParameters(x.EngineKW, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.EngineKW)));
                SetLoadPointEditParameters(x.GeneratorSpeed, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GeneratorSpeed)));
                SetLoadPointEditParameters(x.SFOC, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.SFOC)));
                SetLoadPointEditParameters(x.GeneratorEfficiency, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GeneratorEfficiency)));
                SetLoadPointEditParameters(x.CoolingWaterPressureJacket, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterPressureJacket)));
                SetLoadPointEditParameters(x.CoolingWaterPressureCooler, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterPressureCooler)));
                SetLoadPointEditParameters(x.LOPressureEngine, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.LOPressureEngine)));
                SetLoadPointEditParameters(x.LOPressureTurbocharger, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.LOPressureTurbocharger)));
                SetLoadPointEditParameters(x.ScavengeAirPressure, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.ScavengeAirPressure)));
                SetLoadPointEditParameters(x.ScavengeTemp, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.ScavengeTemp)));
                SetLoadPointEditParameters(x.FuelOilTemp, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.FuelOilTemp)));
                SetLoadPointEditParameters(x.ERTemp, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.ERTemp)));
                SetLoadPointEditParameters(x.LOTempIn, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.LOTempIn)));
                SetLoadPointEditParameters(x.LOTempOut, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.LOTempOut)));
                SetLoadPointEditParameters(x.CoolingWaterTempIn, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterTempIn)));
                SetLoadPointEditParameters(x.CoolingWaterTempOut, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.CoolingWaterTempOut)));
                SetLoadPointEditParameters(x.OilCoolerCoolingWaterIn, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.OilCoolerCoolingWaterIn)));
                SetLoadPointEditParameters(x.OilCoolerCoolingWaterOut, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.OilCoolerCoolingWaterOut)));
                SetLoadPointEditParameters(x.AirCoolerCoolingWaterIn, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerCoolingWaterIn)));
                SetLoadPointEditParameters(x.AirCoolerCoolingWaterOut, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerCoolingWaterOut)));
                SetLoadPointEditParameters(x.TCExhGasInlet, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.TCExhGasInlet)));
                SetLoadPointEditParameters(x.TCExhGasOutlet, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.TCExhGasOutlet)));
                SetLoadPointEditParameters(x.TCRpm, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.TCRpm)));
                SetLoadPointEditParameters(x.GovernorLoadIndicator, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GovernorLoadIndicator)));
                SetLoadPointEditParameters(x.FuelOilPressure, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.FuelOilPressure)));
                SetLoadPointEditParameters(x.AirCoolerAirTempInlet, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerAirTempInlet)));
                SetLoadPointEditParameters(x.AirCoolerAirTempOutlet, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.AirCoolerAirTempOutlet)));
                SetLoadPointEditParameters(x.GasPressureInlet, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GasPressureInlet)));
                SetLoadPointEditParameters(x.GVUGasPressure, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GVUGasPressure)));
                SetLoadPointEditParameters(x.GlobalMFIDemand, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.GlobalMFIDemand)));
                SetLoadPointEditParameters(x.MainGasPositionControl, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.MainGasPositionControl)));              
                SetLoadPointEditParameters(x.PilotMGOPressure, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPressure)));
                SetLoadPointEditParameters(x.PilotMGOTemperature, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOTemperature)));
                SetLoadPointEditParameters(x.PilotMGOPumpOutPressure, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPumpOutPressure)));
                SetLoadPointEditParameters(x.PilotMGOPressureControl, item.VesselPerformanceTrialEngineParameterDetails.FirstOrDefault(y => y.TalIdEngineParameter == EnumsHelper.GetKeyValue(GeneratorParameter.PilotMGOPressureControl)));
            }
        }

        /// <summary>
        /// Sets the load point edit parameters.
        /// </summary>
        /// <param name="generatorLoadPointParameter">The engine load point parameter.</param>
        /// <param name="vesselPerformanceTrialEngineParameterDetail">The vessel performance trial engine parameter detail.</param>
        private void SetLoadPointEditParameters(GeneratorTrialParameterViewModel<decimal> generatorLoadPointParameter, VesselPerformanceTrialEngineParameterDetail vesselPerformanceTrialEngineParameterDetail)
        {
            // A missing detail leaves the view model parameter unchanged.
            if (vesselPerformanceTrialEngineParameterDetail != null)
            {
                generatorLoadPointParameter.ParameterValue = vesselPerformanceTrialEngineParameterDetail.ParameterValue;
                // Keeping EpdId sends the later save through the update path of
                // SetGeneratorLoadPointParameter instead of appending a duplicate.
                generatorLoadPointParameter.TrialEngineParameterDetailId = vesselPerformanceTrialEngineParameterDetail.EpdId;
            }
        }

        /// <summary>
        /// Afters the invalid main generator message.
        /// </summary>
        /// <param name="generatorChanged">The vessel changed.</param>
        private void AfterInvalidMainGeneratorMessage(string generatorChanged)
        {
            // Goes through the property setter, so its rules apply: nothing happens for the same
            // instance, null only clears, and a different generator either loads directly or asks
            // for confirmation once details exist.
            SelectedMainGenerator = _previousSelectedMainGenerator;
        }

        /// <summary>
        /// Called when [selected vessel changed].
        /// </summary>
        private async Task OnSelectedGeneratorChanged()
        {
            // For a new trial, enabled load points are cleared and the cylinder group boxes are
            // told to reset, since their values belonged to the old generator.
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.VptId))
            {
                ResetLoadPoints();
                Messenger.Default.Send(string.Empty, "ResetCylinderGroupBoxLoadPoint");
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            EngineParameterValidityCheck invalidParamtersResult = null;
            // The request always names the vessel; the component id is added only when the
            // selection has a non-blank VesselParticularId.
            var req = new ComponentParameterValueRequest { VesselId = SharedObject?.VesId, IsGenerator = true };
            if (SelectedMainGenerator != null && !string.IsNullOrWhiteSpace(SelectedMainGenerator.VesselParticularId))
            {
                req.ComponentId = SelectedMainGenerator.VesselParticularId;
            }
            try
            {
                // The parameter validity check runs only for new trials, so for an existing trial
                // the result stays null and the details load below runs.
                if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.VptId))
                {
                    invalidParamtersResult = await VMService.DataService.SSMarineVesselPerformanceAPI.CheckSysAreaParamValForTrial(req, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Any of the system area parameter values are invalid
            if (invalidParamtersResult != null && !invalidParamtersResult.IsValid.GetValueOrDefault() && SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.VptId))
            {
                if (invalidParamtersResult.EngineDetails != null && invalidParamtersResult.EngineDetails.Any())
                {
                    AddIsBusy();
                    try
                    {
                        // Opens the page listing the invalid engine details; when IsValid is false
                        // but no details are listed, nothing is shown and nothing is loaded.
                        VMService.ModuleNavigationService.Vessel.VesselNavigateInvalidEngineDetails(NavigationContext, invalidParamtersResult.EngineDetails);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
            else
            {
                // Starts as an empty list so a cancelled request leaves no result and skips the
                // update below.
                _result = new List<VesselEngineDetailResponse>();
                CancellationToken cancelToken = GetCurrentCancellationToken();
                if (SelectedMainGenerator != null)
                {
                    req.ComponentId = SelectedMainGenerator.VesselParticularId;
                }
                CancellationToken canceltoken = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // Fetches the selected generator's system area parameter details under the
                    // current cancellation token.
                    _result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesselSystemAreaParamDetl(req, canceltoken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (_result != null && _result.Any())
                {
                    // Only the first returned entry is used as the generator's parameter details.
                    GeneratorParameterDetails = _result.Select(x => new VesselEngineDetailResponseViewModel(x, NavigationContext)).ToList().FirstOrDefault();
                    // The cylinder tab receives the same details object through this token.
                    Messenger.Default.Send(GeneratorParameterDetails, "SetCylinderTabGeneratorDetails");
                    // Remembered only after a successful load, so ConfirmChange and the
                    // invalid-generator message restore the last generator whose details loaded.
                    _previousSelectedMainGenerator = SelectedMainGenerator;
                    if (GeneratorParameterDetails != null)
                    {
                        if (TotalLoadPoints != null && TotalLoadPoints.Any())
                        {
                            TotalLoadPoints.ToList().ForEach(x =>
                            {
                                // Each load point gets the rated power, speed and cylinder count
                                // as whole numbers. Example: a rated power of "1250.7" becomes
                                // 1250, and a missing value becomes 0.
                                x.GeneratorOutputLimit = ConvertStringToInt(GeneratorParameterDetails.GeneratorRatedPowerOfAlternator);
                                x.GeneratorSpeedLimit = ConvertStringToInt(GeneratorParameterDetails.GeneratorRPM);
                                x.CylinderCount = ConvertStringToInt(GeneratorParameterDetails.NumberOfCylinders);
                            });
                        }
                    }
                }
            }
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.VptId))
            {
                // For a new trial the entity's load point list starts empty here, even when the
                // validity check failed, so a save holds only records built from the current load
                // points.
                SharedObject.Entity.VesselPerformanceTrialLoadPointDetails = new List<VesselPerformanceTrialLoadPointDetail>();
            }
        }

        /// <summary>
        /// Converts the type of the string to data.
        /// </summary>
        /// <param name="numericString">The numeric string.</param>
        /// <returns></returns>
        private int ConvertStringToInt(string numericString)
        {
            // A string that does not parse, null included, leaves outputDecimal at 0, and parsing
            // follows the current culture.
            decimal.TryParse(numericString, out decimal outputDecimal);
            // The cast drops the fraction toward zero, so "99.9" gives 99; a value outside the int
            // range makes the cast throw OverflowException.
            return (int)outputDecimal;
        }

        /// <summary>
        /// Resets the load points.
        /// </summary>
        private void ResetLoadPoints()
        {
            // Only enabled points are cleared; disabled points keep their values. Unlike
            // ResetParameters, the load percentage is also cleared.
            if (TotalLoadPoints != null)
            {
                TotalLoadPoints.Where(x => x.IsLoadPointEnable).ToList().ForEach(x =>
                {
                    x.GeneratorSpeed.ParameterValue = null;
                    x.EngineKW.ParameterValue = null;
                    x.SFOC.ParameterValue = null;
                    x.GeneratorEfficiency.ParameterValue = null;
                    x.CoolingWaterPressureJacket.ParameterValue = null;
                    x.CoolingWaterPressureCooler.ParameterValue = null;
                    x.LOPressureEngine.ParameterValue = null;
                    x.LOPressureTurbocharger.ParameterValue = null;
                    x.ScavengeAirPressure.ParameterValue = null;
                    x.ScavengeTemp.ParameterValue = null;
                    x.FuelOilTemp.ParameterValue = null;
                    x.ERTemp.ParameterValue = null;
                    x.LOTempIn.ParameterValue = null;
                    x.LOTempOut.ParameterValue = null;
                    x.CoolingWaterTempIn.ParameterValue = null;
                    x.CoolingWaterTempOut.ParameterValue = null;
                    x.OilCoolerCoolingWaterIn.ParameterValue = null;
                    x.OilCoolerCoolingWaterOut.ParameterValue = null;
                    x.AirCoolerCoolingWaterIn.ParameterValue = null;
                    x.AirCoolerCoolingWaterOut.ParameterValue = null;
                    x.TCExhGasInlet.ParameterValue = null;
                    x.TCExhGasOutlet.ParameterValue = null;
                    x.TCRpm.ParameterValue = null;
                    x.GovernorLoadIndicator.ParameterValue = null;
                    x.FuelOilPressure.ParameterValue = null;
                    x.AirCoolerAirTempInlet.ParameterValue = null;
                    x.AirCoolerAirTempOutlet.ParameterValue = null;
                    x.GasPressureInlet.ParameterValue = null;
                    x.GVUGasPressure.ParameterValue = null;
                    x.GlobalMFIDemand.ParameterValue = null;
                    x.MainGasPositionControl.ParameterValue = null;                   
                    x.PilotMGOPressure.ParameterValue = null;
                    x.PilotMGOTemperature.ParameterValue = null;
                    x.PilotMGOPumpOutPressure.ParameterValue = null;
                    x.PilotMGOPressureControl.ParameterValue = null;
                    x.LoadPointPercentage = null;
                });
            }
        }

        /// <summary>
        /// Sets the load point details.
        /// </summary>
        private void SetLoadPointDetails()
        {
            // Always exactly five points, indices 1 to 5, all disabled at first; their view mode
            // follows the shared trial.
            TotalLoadPoints = new SpecialisedObservableCollection<GeneratorLoadPointViewModel>();
            for (int i = 1; i <= 5; i++)
            {
                // Each point starts with its own empty parameter list.
                var loadPoint = new GeneratorLoadPointViewModel(NavigationContext, new List<VesselPerformanceTrialEngineParameterDetail>(), SharedObject.IsViewMode)
                {
                    IsLoadPointEnable = false,
                    LoadPointIndex = i
                };
                TotalLoadPoints.Add(loadPoint);
            }
            // Every point's RaiseCommandChanged is routed to RaiseCommandChanges, so edits inside
            // a point recompute the tab validity.
            TotalLoadPoints.ToList().ForEach(x => x.RaiseCommandChanged += RaiseCommandChanges);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Same rule as SharedObject_PropertyChanged, with a null check on SharedObject because
            // this can fire from a load point at any time.
            IsTabValid = SharedObject != null && SharedObject.IsValidPropertyGroup() && IsValidPropertyGroup() && (!SharedObject.IsValidated || (TotalLoadPoints != null && TotalLoadPoints.Any(x => x.IsLoadPointEnable) && TotalLoadPoints.Where(x => x.IsLoadPointEnable).All(y => y.IsValidated)));
            if (RaiseCommandChanged != null)
            {
                // Then forwards the change to whoever subscribed to this view model's
                // RaiseCommandChanged.
                RaiseCommandChanged();
            }
        }

        #endregion private Methods

        #region Public Method

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValid
        {
            get
            {
                // At least one enabled point is required. Reading this property with none enabled
                // shows a warning each time it is read.
                var TotalLoadPointValidated = TotalLoadPoints != null && TotalLoadPoints.Any(x => x.IsLoadPointEnable);
                if (!TotalLoadPointValidated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "At least single load point required");
                }

                // base.IsValid is evaluated only when an enabled point exists, because of the
                // short-circuit.
                return TotalLoadPointValidated && base.IsValid;
            }
        }
        #endregion Public Method

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Starts from whether any point is enabled; with no enabled point the result is false
            // whatever the points' validation says.
            var TotalLoadPointValidated = TotalLoadPoints != null && TotalLoadPoints.Any(x => x.IsLoadPointEnable);
            if (TotalLoadPoints != null && TotalLoadPoints.Any())
            {
                // Every point is validated, disabled ones too, so each IsValidated is current
                // before it is read.
                TotalLoadPoints.ToList().ForEach(x => x.Validate());
                if (TotalLoadPoints != null && TotalLoadPoints.Any(x => x.IsLoadPointEnable))
                {
                    // Example: points 1 and 2 enabled with point 2 failing give false; with both
                    // passing the result depends on base.Validate.
                    TotalLoadPointValidated = TotalLoadPointValidated && TotalLoadPoints.Where(x => x.IsLoadPointEnable).All(y => y.IsValidated);
                }
            }

            // base.Validate runs first and always runs, so property rule messages are refreshed
            // even when the load points already failed.
            IsTabValid = base.Validate() && TotalLoadPointValidated;
            return IsTabValid;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same recipients and tokens as the registrations in the constructor.
            Messenger.Default.Unregister<string>(string.Empty, "PreviousValidMainGeneratorToken");
            Messenger.Default.Unregister<string>(string.Empty, "SetGeneratorEditDetailsToken");
            Messenger.Default.Unregister<GeneratorLoadPointViewModel>(this, "ResetLoadPointParameters");

            if (SelectedMainGenerator != null)
            {
                SelectedMainGenerator.Cleanup();
                // Setting null through the setter changes the value but starts no load, since the
                // setter only loads for a non-null generator.
                SelectedMainGenerator = null;
            }
            if (SharedObject != null)
            {
                // The handler is detached before the shared trial is cleaned up, so property
                // changes raised during its cleanup no longer recompute IsTabValid here.
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (MainGeneratorList != null)
            {
                MainGeneratorList.Cleanup();
                MainGeneratorList = null;
            }
            if (GeneratorParameterDetails != null)
            {
                GeneratorParameterDetails.Cleanup();
                GeneratorParameterDetails = null;
            }
            if (_validPreviousMainGenerator != null)
            {
                _validPreviousMainGenerator.Cleanup();
                _validPreviousMainGenerator = null;
            }
            if (_previousSelectedMainGenerator != null)
            {
                _previousSelectedMainGenerator.Cleanup();
                _previousSelectedMainGenerator = null;
            }
            if (_result != null)
            {
                _result.Clear();
                _result = null;
            }

            if (RaiseCommandChanged != null)
            {
                // Drops every subscriber so this view model no longer calls back into them.
                RaiseCommandChanged = null;
            }
            if (TotalLoadPoints != null)
            {
                // Cleans up the load point collection before base cleanup runs last.
                TotalLoadPoints.Cleanup();
                TotalLoadPoints = null;
            }           
            base.Cleanup();
        }
    }
}
