/*
 * Brings the log book setup entries held in _entityCollection into line with the propulsion
 * currently selected for the vessel, one entry per EngineLogBookSetup key. Nothing runs until
 * _isInitialised is set, and nothing is written unless _selectedPropulsionViewModel is present.
 * The main engine entry is written first from PropulsionType. Next, for motor, dual fuel,
 * diesel-electric and steam types, the selected view model's FlowMeterCount is aligned with the
 * matching engine, motor or boiler count. The gear box, flow meter and time slot entries are then
 * upserted from that view model. Every upsert finds the first entry with the key, creates one
 * stamped with _vesselId if none exists, and re-adds it only when its answer changed.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using Common.Module.ViewModelBase;
    using Common.ViewModel;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Vessel;
    using System.Linq;

    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Updates the main engine setup entries from the selected propulsion.
        /// </summary>
        public void SetMainEngineCommonDetails()
        {
            // Calls made before initialisation are ignored, so the collection is not rebuilt from
            // partly loaded state.
            if (!_isInitialised)
                return;

            if (_selectedPropulsionViewModel != null)
            {
                // The enum's key string is the identifier each setup entry is matched on
                // throughout this method.
                var propulsionTypeId = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainEngine);
                // FirstOrDefault runs the query at once, so only the first entry with this key is
                // used when several exist.
                var propulsionConfiguration = _entityCollection.Where(x => x.EngineLogBookSetupId == propulsionTypeId).FirstOrDefault();
                if (propulsionConfiguration == null)
                {
                    // A new entry is not in the collection yet; it only joins it through the Add
                    // below, and only when its answer differs from the propulsion key.
                    propulsionConfiguration = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    propulsionConfiguration.EngineLogBookSetupId = propulsionTypeId;
                    propulsionConfiguration.VesselId = _vesselId;
                }

                // Only a changed answer triggers the write, so an existing entry whose answer
                // already matches keeps its current IsDeleted value.
                if (propulsionConfiguration.SetupAnswer != PropulsionType.GetKeyValue())
                {
                    propulsionConfiguration.SetupAnswer = PropulsionType.GetKeyValue();
                    propulsionConfiguration.IsDeleted   = false;
                    // When the entry came from the collection this finds that same object, so the
                    // Remove and Add pair moves it to the end rather than duplicating it.
                    var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == propulsionTypeId).FirstOrDefault();
                    if (removeItem != null)                    
                        _entityCollection.Remove(removeItem);
                    

                    _entityCollection.Add(propulsionConfiguration);
                }

                // FlowMeterCount is overwritten only when no common flow meter is set; for example
                // MainEngineCount 2 and FlowMeterCount 1 with no common meter gives FlowMeterCount
                // 2, while a common meter leaves it at 1.
                if(_propulsionType == EngineType.Motor || _propulsionType == EngineType.DualFuel)
                {
                    // The cast yields null for any other view model type, and the null check then
                    // skips the alignment instead of throwing.
                    var motorEngine = _selectedPropulsionViewModel as MotorEngineViewModel;
                    if(motorEngine != null)
                    {
                        if (SelectedPropulsionViewModel.FlowMeterCount != motorEngine.MainEngineCount)
                        {
                            if (!SelectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                            {
                                SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount;
                            }
                        } 
                    }
                }

                // Same alignment as above, but the target count is DieselPropulsionMotorCount.
                if (_propulsionType == EngineType.DieselElectric)
                {
                    var motorEngine = _selectedPropulsionViewModel as DieselElectricEngineViewModel;

                    if (motorEngine != null)
                    {
                        if (SelectedPropulsionViewModel.FlowMeterCount != (_selectedPropulsionViewModel as DieselElectricEngineViewModel).DieselPropulsionMotorCount)
                        {
                            if (!SelectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                            {
                                SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as DieselElectricEngineViewModel).DieselPropulsionMotorCount;
                            }
                        }
                    }
                }

                // Steam and steam turbine propulsion take their flow meter count from
                // MainBoilersCount.
                if(_propulsionType == EngineType.Steam || _propulsionType == EngineType.SteamTurbine)
                {
                    var steamEngine = _selectedPropulsionViewModel as SteamEngineViewModel;
                    if (steamEngine != null)
                    {
                        if (SelectedPropulsionViewModel.FlowMeterCount != (_selectedPropulsionViewModel as SteamEngineViewModel).MainBoilersCount)
                        {
                            if (!_selectedPropulsionViewModel.IsCommonFlowMeterAvailable)
                            {
                                SelectedPropulsionViewModel.FlowMeterCount = (_selectedPropulsionViewModel as SteamEngineViewModel).MainBoilersCount;
                            }
                        }
                    }
                }
            }

            // Unlike the main engine block above, this part also checks that _entityCollection is
            // not null before using it.
            if (_entityCollection != null && _selectedPropulsionViewModel != null)
            {
                // setupValue is reused for each key; every lookup completes through FirstOrDefault
                // before it is reassigned, so earlier lambdas are not affected by the later
                // values.
                var setupValue = string.Empty;

                //SET default values
                if (_selectedPropulsionViewModel != null)
                {
                    #region Gear Box Items

                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.GearBox);

                    var vesselDataVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    if (vesselDataVwModel == null)
                    {
                        // The constructor is told not to start marking dirty, and
                        // SetStartMarkDirty is called only after the setup id and vessel id are
                        // assigned, so those assignments happen before that call.
                        vesselDataVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext, isStartMarkingDirty: false);
                        vesselDataVwModel.EngineLogBookSetupId = setupValue;
                        vesselDataVwModel.VesselId = _vesselId;
                        vesselDataVwModel.SetStartMarkDirty();
                    }

                    // The gear box entry always exists once this runs, holding "Y" or "N" from
                    // IsGearBoxAvailable.
                    string gearBoxAnswer = _selectedPropulsionViewModel.IsGearBoxAvailable ? "Y" : "N";
                    if (vesselDataVwModel.SetupAnswer != gearBoxAnswer)
                    {
                        vesselDataVwModel.SetupAnswer = gearBoxAnswer;
                        vesselDataVwModel.IsDeleted = false;
                        var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (removeItem != null)
                            _entityCollection.Remove(removeItem);



                        _entityCollection.Add(vesselDataVwModel);
                    }


                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.GearBoxCount);

                    var gearBoxCountVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    #region Gear Box Count

                    // With no gear box the count entry is only flagged IsDeleted and stays in the
                    // collection, so it can be restored later without being recreated.
                    if (!_selectedPropulsionViewModel.IsGearBoxAvailable)
                    {
                        if (gearBoxCountVwModel != null)
                        {
                            gearBoxCountVwModel.IsDeleted = true;
                        }
                    }
                    else
                    {
                        if (gearBoxCountVwModel == null)
                        {
                            gearBoxCountVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            gearBoxCountVwModel.EngineLogBookSetupId = setupValue;
                            gearBoxCountVwModel.VesselId = _vesselId;
                        }

                        // The IsDeleted check brings back an entry flagged earlier even when its
                        // stored count is unchanged; for example a stored "2", a current
                        // GearBoxCount of 2 and IsDeleted true still rewrites the entry and clears
                        // the flag.
                        if (gearBoxCountVwModel.SetupAnswer != _selectedPropulsionViewModel.GearBoxCount.ToString() || gearBoxCountVwModel.IsDeleted)
                        {
                            // The count is stored as its ToString text, so 3 becomes "3".
                            gearBoxCountVwModel.SetupAnswer = _selectedPropulsionViewModel.GearBoxCount.ToString();
                            gearBoxCountVwModel.IsDeleted = false;
                            var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (removeItem != null)
                                _entityCollection.Remove(removeItem);

                            _entityCollection.Add(gearBoxCountVwModel);
                        }
                    }

                    #endregion

                    #endregion

                    #region Single Flow Meter

                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FlowMeterAvailable);

                    var flowMeterVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    // The flow meter entries under this key and the next two keys all follow
                    // IsFlowMeterAvailable: they are soft-deleted when it is false and upserted
                    // when it is true.
                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        if (flowMeterVwModel != null)
                        {
                            flowMeterVwModel.IsDeleted = true;
                        }
                    }
                    else
                    {
                        if (flowMeterVwModel == null)
                        {
                            flowMeterVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            flowMeterVwModel.EngineLogBookSetupId = setupValue;
                            flowMeterVwModel.VesselId = _vesselId;
                        }

                        // This branch runs only when IsFlowMeterAvailable is true, so the answer
                        // here is always "Y".
                        string flowMeterCount = _selectedPropulsionViewModel.IsFlowMeterAvailable ? "Y" : "N";
                        if (flowMeterVwModel.SetupAnswer != flowMeterCount || flowMeterVwModel.IsDeleted)
                        {
                            flowMeterVwModel.SetupAnswer = flowMeterCount;
                            flowMeterVwModel.IsDeleted = false;
                            var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (removeItem != null)
                                _entityCollection.Remove(removeItem);

                            _entityCollection.Add(flowMeterVwModel);
                        }
                    }

                    // The entry under the FlowMeterCount key stores the common flow meter flag as
                    // "Y" or "N", not a number.
                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FlowMeterCount);
                    flowMeterVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    #region Flow Meter Count  
                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        if (flowMeterVwModel != null)
                        {
                            flowMeterVwModel.IsDeleted = true;
                        }
                    }
                    else
                    {
                        if (flowMeterVwModel == null)
                        {
                            flowMeterVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext, isStartMarkingDirty: false);
                            flowMeterVwModel.EngineLogBookSetupId = setupValue;
                            flowMeterVwModel.VesselId = _vesselId;
                            flowMeterVwModel.SetStartMarkDirty();
                        }

                        // The answer is "Y" when IsCommonFlowMeterAvailable is true and "N"
                        // otherwise.
                        string flowMeterCommonCount = _selectedPropulsionViewModel.IsCommonFlowMeterAvailable ? "Y" : "N";
                        if (flowMeterVwModel.SetupAnswer != flowMeterCommonCount || flowMeterVwModel.IsDeleted)
                        {
                            flowMeterVwModel.SetupAnswer = flowMeterCommonCount;
                            flowMeterVwModel.IsDeleted = false;
                            var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (removeItem != null)
                                _entityCollection.Remove(removeItem);

                            _entityCollection.Add(flowMeterVwModel);
                        }
                    }
                    #endregion
                    #endregion

                    #region Flow Meter Count With individual

                    // The entry under the FlowMeterCommonCount key stores the numeric
                    // FlowMeterCount, which the alignment step above may already have changed.
                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FlowMeterCommonCount);

                    flowMeterVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        if (flowMeterVwModel != null)
                        {
                            flowMeterVwModel.IsDeleted = true;
                        }
                    }
                    else
                    {
                        if (flowMeterVwModel == null)
                        {
                            flowMeterVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext, isStartMarkingDirty: false);
                            flowMeterVwModel.EngineLogBookSetupId = setupValue;
                            flowMeterVwModel.VesselId = _vesselId;
                            flowMeterVwModel.SetStartMarkDirty();
                        }

                        // As with the gear box count, a soft-deleted entry is revived even when
                        // its stored count already matches.
                        if (flowMeterVwModel.SetupAnswer != _selectedPropulsionViewModel.FlowMeterCount.ToString() || flowMeterVwModel.IsDeleted)
                        {
                            flowMeterVwModel.SetupAnswer = _selectedPropulsionViewModel.FlowMeterCount.ToString();
                            flowMeterVwModel.IsDeleted = false;
                            var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (removeItem != null)
                                _entityCollection.Remove(removeItem);

                            _entityCollection.Add(flowMeterVwModel);
                        }
                    }

                    #endregion

                    #region Time Slot
                    // The time slot entry is never soft-deleted here; it is created when missing,
                    // but it is only written when a time slot type is selected.
                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.TimeSlot);

                    var timeSlotVwModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    if (timeSlotVwModel == null)
                    {
                        timeSlotVwModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        timeSlotVwModel.EngineLogBookSetupId = setupValue;
                        timeSlotVwModel.VesselId = _vesselId;
                    }

                    // With no selected time slot type, a newly created entry is never added to the
                    // collection, and an existing entry keeps its old answer.
                    if (_selectedPropulsionViewModel.SelectedTimeSlotType.HasValue)
                    {
                        string timeSlotCommonTimeSlot = _selectedPropulsionViewModel.SelectedTimeSlotType.Value.GetKeyValue();
                        if (timeSlotVwModel.SetupAnswer != timeSlotCommonTimeSlot)
                        {
                            timeSlotVwModel.SetupAnswer = timeSlotCommonTimeSlot;
                            timeSlotVwModel.IsDeleted = false;
                            var removeItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (removeItem != null)
                                _entityCollection.Remove(removeItem);

                            _entityCollection.Add(timeSlotVwModel);
                        }
                    }

                    // timeSlotVwModel is always non-null here because the lookup above creates it
                    // when it is missing, so dirty marking is started on it whether or not it was
                    // written.
                    if (timeSlotVwModel != null)
                        timeSlotVwModel.SetStartMarkDirty();
                    #endregion
                }
            }


        }
    }
}
