/*
 * Copies the main engine setup from the selected propulsion view model into the engine log book
 * setup data. When no common flow meter is used, the flow meter count is first set from the
 * engine, propulsion motor or boiler count that matches the propulsion type. For the two motor
 * tanker types it then writes several answers into _entityCollection, one entry per setup id:
 * propeller type, propeller count, revolution counter, camshaft tank, and crankpin and main
 * bearing monitoring. It then calls SetMainEngineEquipmentDetails. Nothing runs until
 * _isInitialised is set, and the collection part also needs _entityCollection and a selected
 * propulsion view model.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Meant to be called again whenever the main engine selections change, since each answer
        /// is rewritten only when it differs from the stored one.
        /// </summary>
        public void SetMainEngineOtherDetails()
        {
            // Until initialisation has finished, the method leaves both the flow meter count and
            // the collection untouched.
            if (_isInitialised)
            {
                if (_selectedPropulsionViewModel != null)
                {
                    // Each propulsion branch casts the selected view model to the subclass for
                    // that type and reads its count from there, so the selected model must be of
                    // the matching subclass.
                    if (_propulsionType == EngineType.MotorTankers || _propulsionType == EngineType.DualPropMotorTankers)
                    {
                        // With a common flow meter the current FlowMeterCount is kept; otherwise
                        // each main engine gets its own meter, so three main engines give a count
                        // of 3.
                        if(!SelectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                        {
                            SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount;
                        }
                    }                        
                    // For diesel electric propulsion there is one flow meter per diesel propulsion
                    // motor.
                    if (_propulsionType == EngineType.DieselElectric)
                    {
                        if (!SelectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                        {
                            SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as DieselElectricEngineViewModel).DieselPropulsionMotorCount;
                        }
                    }

                    // Steam turbine types count one flow meter per main boiler.
                    if (_propulsionType == EngineType.Turbines || _propulsionType == EngineType.DualFuelTurbines)
                    {
                        if (!_selectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                        {
                        SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as SteamEngineViewModel).MainBoilersCount;
                        }
                    }
                }
                // The setup rows below need somewhere to be stored, so this part is skipped when
                // there is no collection.
                if (_entityCollection != null && _selectedPropulsionViewModel != null)
                {
                    // setupValue is reused as the lookup key for each setup row in turn, and the
                    // lambdas below read its current value.
                    var setupValue = string.Empty;
                    // Only the motor tanker types write these rows; other propulsion types stop
                    // after the flow meter step.
                    if (PropulsionType == EngineType.DualPropMotorTankers || PropulsionType == EngineType.MotorTankers)
                    {
                        MotorEngineViewModel motorEngine;
                        motorEngine = (_selectedPropulsionViewModel as MotorEngineViewModel);
                        // The sump tank count follows the main engine count, so two main engines
                        // set MESumpTankCount to 2.
                        MESumpTankCount = motorEngine.MainEngineCount;
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerType);
                        // FirstOrDefault returns the first entity with this setup id, or null when
                        // none is stored yet.
                        var existingWireTypeEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        // A newly created entity is not put into the collection here; the
                        // changed-answer block below adds it.
                        if (existingWireTypeEntity == null)
                        {
                            existingWireTypeEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingWireTypeEntity.EngineLogBookSetupId = setupValue;
                            existingWireTypeEntity.VesselId = _vesselId;
                        }

                        // A fixed pitch propeller is stored as "F"; any other as "V".
                        var propellerType = motorEngine.SelectedPropellerType == PropellerType.FixedPitchPropeller ? "F" : "V";

                        // The entity is written only when the stored answer differs, so repeating
                        // the call with the same selections changes nothing.
                        if (existingWireTypeEntity.SetupAnswer != propellerType)
                        {
                            existingWireTypeEntity.SetupAnswer = propellerType;
                            // Clearing IsDeleted brings back an entry that had been marked
                            // deleted, because it has a current answer again.
                            existingWireTypeEntity.IsDeleted = false;
                            // Any entry with this setup id is removed before the add, which keeps
                            // one entry per id. If the entity was found in the collection, this
                            // removes that same instance and adds it back.
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingWireTypeEntity);
                        }
                        // The propeller count row is stored as the main engine count, which
                        // assumes one propeller per main engine.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfPropeller);
                        var existingPropellerCountEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (existingPropellerCountEntity == null)
                        {
                            existingPropellerCountEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingPropellerCountEntity.EngineLogBookSetupId = setupValue;
                            existingPropellerCountEntity.VesselId = _vesselId;
                        }
                        if (motorEngine != null)
                        {
                            // More than one main engine lets the user change the propeller count.
                            // A count of one or less leaves IsPropellerCountFixed as it was.
                            if (motorEngine.MainEngineCount > 1)
                            {
                                motorEngine.IsPropellerCountFixed = false;
                            }
                        }                        
                        // The count is compared and stored as text, so a MainEngineCount of 2 is
                        // stored as "2".
                        if (existingPropellerCountEntity.SetupAnswer != motorEngine.MainEngineCount.ToString())
                        {
                            existingPropellerCountEntity.SetupAnswer = Convert.ToString(motorEngine.MainEngineCount);
                            existingPropellerCountEntity.IsDeleted = false;
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingPropellerCountEntity);
                        }

                        // The revolution counter row follows the same find-or-create and
                        // write-on-change steps as the rows above.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RevolutionCounterAvailable);
                        var existingRevolutionCounterEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (existingRevolutionCounterEntity == null)
                        {
                            existingRevolutionCounterEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingRevolutionCounterEntity.EngineLogBookSetupId = setupValue;
                            existingRevolutionCounterEntity.VesselId = _vesselId;
                        }

                        // Yes/no selections are stored as "Y" or "N".
                        var isRevolutionCounterAvailableAnswer = motorEngine.IsRevolutionCounterAvailableYes ? "Y" : "N";

                        if (existingRevolutionCounterEntity.SetupAnswer != isRevolutionCounterAvailableAnswer)
                        {
                            existingRevolutionCounterEntity.SetupAnswer = isRevolutionCounterAvailableAnswer;
                            existingRevolutionCounterEntity.IsDeleted = false;
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingRevolutionCounterEntity);
                        }

                        // The camshaft monitoring tank answer is stored under its own setup id,
                        // the same way as the revolution counter.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.CamshaftMonitoringTankAvailable);

                        var existingCamshaftTankEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (existingCamshaftTankEntity == null)
                        {
                            existingCamshaftTankEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingCamshaftTankEntity.EngineLogBookSetupId = setupValue;
                            existingCamshaftTankEntity.VesselId = _vesselId;
                        }
                       
                        // When the camshaft tank selection is not yes, the answer is "N".
                        var isCamshaftTankAvailableAnswer = motorEngine.IsCamshaftTankAvailableYes ? "Y" : "N";

                        if (existingCamshaftTankEntity.SetupAnswer != isCamshaftTankAvailableAnswer)
                        {
                            existingCamshaftTankEntity.SetupAnswer = isCamshaftTankAvailableAnswer;
                            existingCamshaftTankEntity.IsDeleted = false;
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingCamshaftTankEntity);
                        }

                        // The crankpin bearing monitoring on board answer uses the same Y/N form.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.CrankpinBearingMonitoringOnBoard);

                        var existingCrankpinBearingMonitoringOnboardEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (existingCrankpinBearingMonitoringOnboardEntity == null)
                        {
                            existingCrankpinBearingMonitoringOnboardEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingCrankpinBearingMonitoringOnboardEntity.EngineLogBookSetupId = setupValue;
                            existingCrankpinBearingMonitoringOnboardEntity.VesselId = _vesselId;
                        }
                     
                        // The answer comes from the selected crankpin bearing monitoring flag on
                        // the motor engine view model.
                        var isCrankpinBearingMonitoringOnboardAnswer = motorEngine.IsSelectedCrankpinBearingMonitoringOnboardAvailableYes ? "Y" : "N";

                        if (existingCrankpinBearingMonitoringOnboardEntity.SetupAnswer != isCrankpinBearingMonitoringOnboardAnswer)
                        {
                            existingCrankpinBearingMonitoringOnboardEntity.SetupAnswer = isCrankpinBearingMonitoringOnboardAnswer;
                            existingCrankpinBearingMonitoringOnboardEntity.IsDeleted = false;
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingCrankpinBearingMonitoringOnboardEntity);
                        }

                        // The main bearing monitoring on board answer is the last of the Y/N rows.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainBearingMonitoringOnBoard);
                        var existingMainBearingMonitoringOnboardEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (existingMainBearingMonitoringOnboardEntity == null)
                        {
                            existingMainBearingMonitoringOnboardEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            existingMainBearingMonitoringOnboardEntity.EngineLogBookSetupId = setupValue;
                            existingMainBearingMonitoringOnboardEntity.VesselId = _vesselId;
                        }

                        // When the motor engine reports main bearing monitoring as not available,
                        // the answer is "N".
                        var ismainBearingMonitoringOnboardAnswer = motorEngine.IsMainBearingMonitoringOnboardAvailableYes ? "Y" : "N";

                        if (existingMainBearingMonitoringOnboardEntity.SetupAnswer != ismainBearingMonitoringOnboardAnswer)
                        {
                            existingMainBearingMonitoringOnboardEntity.SetupAnswer = ismainBearingMonitoringOnboardAnswer;
                            existingMainBearingMonitoringOnboardEntity.IsDeleted = false;
                            var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (existingEntity != null)
                            {
                                this._entityCollection.Remove(existingEntity);
                            }
                            this._entityCollection.Add(existingMainBearingMonitoringOnboardEntity);
                        }

                        // The equipment details are set only after all the rows above are in the
                        // collection, and only for the motor tanker types.
                        SetMainEngineEquipmentDetails();
                    }
                }
            }
        }
    }
}
