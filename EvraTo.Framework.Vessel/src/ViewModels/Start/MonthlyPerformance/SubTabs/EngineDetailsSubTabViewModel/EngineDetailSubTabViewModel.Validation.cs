/*
 * Registers the per-property validation rules for the engine detail sub-tab and reacts to value
 * changes there. Each rule is a lambda that returns an error message, or an empty string when the
 * value passes. CreateValidation registers the fixed rules once. Three Create/Remove pairs switch
 * between consumption-input modes by adding or dropping entries in ValidationRules, keyed by
 * property name: fuel oil consumption in MT, revolution counter readings and mass flow meter
 * readings. The change handlers recompute IsTabValid, mark the tab dirty and raise ValuesChanged,
 * except while _isFirstTimeEdit is set.
 */
using System;
using System.Collections.Generic;
using Unity;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using System.Windows;
using System.Linq.Expressions;
using ICommand = GalaSoft.MvvmLight.Command.RelayCommand;

using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        #region Private Methods
        #region Validation
        /// <summary>
        /// Registers the rules that hold in every consumption mode. A rule is only a lambda here,
        /// so it reads the property's current value each time it is evaluated, not the value at
        /// registration. Required fields check blank, then zero or negative, then the 999999999.99
        /// upper bound. Optional fields check only the upper bound.
        /// </summary>
        private void CreateValidation()
        {
            // Engine Room Details
            AddPropertyValidation(() => EngineRPM,
            () =>
            {
                // The order of the checks decides which message is shown. For example, null gives
                // the blank message, 0 or -5 gives the "less than or equal to zero" message, and
                // 1000000000 gives "Value exceeds 999999999.99.". The HasValue test comes first,
                // so a blank field never reaches the numeric comparisons.
                if (!EngineRPM.HasValue)
                    return "Engine RPM cannot be blank.";
                else if (EngineRPM <= 0)
                    return "Engine RPM cannot be less than or equal to zero.";
                else if(EngineRPM> 999999999.99m)
                    return string.Format("Value exceeds {0}.", 999999999.99);
                else
                    return string.Empty;
            });
            
            AddPropertyValidation(() => FuelPumpIndex,
            () =>
            {
                // Optional field. A null index passes, and only a value above the bound is
                // reported.
                if (FuelPumpIndex.HasValue && FuelPumpIndex > 999999999.99m)
                       return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                       return string.Empty;
                
            });

            // Required selection. Only a null SelectedTierStandard fails, with the message "Tier
            // Standard cannot be blank.".
            AddPropertyValidation(() => SelectedTierStandard,
                () =>
                    (SelectedTierStandard == null)
                        ? string.Format("{0} cannot be blank.", "Tier Standard")
                          : string.Empty);

            // For a nullable value, the lifted comparison null > 999999999.99m evaluates to false,
            // so a blank ExhManifold passes. The same holds for every bound-only rule below.
            AddPropertyValidation(() => ExhManifold,
                () =>
                    (ExhManifold > 999999999.99m) ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);

            // Turbo Charger Details -->
            AddPropertyValidation(() => EconomiserPressure,
                () =>
                    (EconomiserPressure > 999999999.99m) ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            // Optional, bound-only check, like EconomiserPressure above.
            AddPropertyValidation(() => VitPressure,
                () =>
                    (VitPressure > 999999999.99m) ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);

            // Required: blank, zero or negative values fail, as do values above the bound.
            AddPropertyValidation(() => SWTemp,
                () =>
                {
                    if (!SWTemp.HasValue)
                        return "Sea water temprature cannot be blank.";
                    else if (SWTemp <= 0)
                        return "Sea water temprature cannot be less than or equal to zero.";
                    else if (SWTemp > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });

            // Required, with the same three-step order as SWTemp.
            AddPropertyValidation(() => ERTemp,
                () =>
                {
                    if (!ERTemp.HasValue)
                        return "Engine room temprature cannot be blank.";
                    else if (ERTemp <= 0)
                        return "Engine room temprature cannot be less than or equal to zero.";
                    else if (ERTemp > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });

            // Required, with the same three-step order. A consumption of exactly 0 is rejected,
            // not just a blank one.
            AddPropertyValidation(() => CylinderOilConsump,
                () =>
                {
                    if (!CylinderOilConsump.HasValue)
                        return "Cylinder oil consumption cannot be blank.";
                    else if (CylinderOilConsump <= 0)
                        return "Cylinder oil consumption cannot be less than or equal to zero.";
                    else if (CylinderOilConsump > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });

            // Engine Room Alarm Details --> 
            

            AddPropertyValidation(() => LOPressure,
                () => (LOPressure > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99)
                     : string.Empty));

            // Optional, bound-only. A blank FWPressure passes.
            AddPropertyValidation(() => FWPressure,
                () => (FWPressure > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99)
                       : string.Empty));

            // Required, with the same blank, non-positive, over-bound order as the engine room
            // fields.
            AddPropertyValidation(() => ScavAirPressure,
                () => {
                    if (!ScavAirPressure.HasValue)
                        return "Scav air pressure cannot be blank.";
                    else if (ScavAirPressure <= 0)
                        return "Scav air pressure cannot be less than or equal to zero.";
                    else if (ScavAirPressure > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                    }
                );

            // Optional, bound-only. LOTempOutlet and LOTempInlet are not compared with each other.
            AddPropertyValidation(() => LOTempOutlet,
                () =>
                        (LOTempOutlet > 999999999.99m) ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);

            // Optional, bound-only, like LOTempOutlet.
            AddPropertyValidation(() => LOTempInlet,
                () =>
                        (LOTempInlet > 999999999.99m) ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty);
            
            // Required: blank, zero or negative, then over the bound.
            AddPropertyValidation(() => ScavAirTemp,
                () => {
                    if (!ScavAirTemp.HasValue)
                        return "Scav air temperature cannot be blank.";
                    else if (ScavAirTemp <= 0)
                        return "Scav air temperature cannot be less than or equal to zero.";
                    else if (ScavAirTemp > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                }
            );

            // Optional, bound-only. FWTempInlet and FWTempOutlet are not compared with each other.
            AddPropertyValidation(() => FWTempInlet,
                () => (FWTempInlet > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // Optional, bound-only, like FWTempInlet.
            AddPropertyValidation(() => FWTempOutlet,
                () => (FWTempOutlet > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            

            // Fuel Details -->
            
            AddPropertyValidation(() => FuelOilDensity,
                () =>
                {
                    // Required fuel property: blank, zero or negative values fail, as do values
                    // above the bound.
                    if (!FuelOilDensity.HasValue)
                        return "Density of fuel oil cannot be blank.";
                    else if (FuelOilDensity <= 0)
                        return "Density of fuel oil cannot be less than or equal to zero.";
                    else if (FuelOilDensity > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });
            // Required, with the same order as FuelOilDensity.
            AddPropertyValidation(() => FuelOilTemprature,
                () =>
                {
                    if (!FuelOilTemprature.HasValue)
                        return "Fuel oil temprature shouldnot be blank.";
                    else if (FuelOilTemprature <= 0)
                        return "Fuel oil temprature cannot be less than or equal to zero.";
                    else if (FuelOilTemprature > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });
            // Optional, bound-only. A blank sulphur content passes, and so does 0.
            AddPropertyValidation(() => SulphurContentOfFuel,
                () => (SulphurContentOfFuel > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Required, with the same order as the other required fuel fields.
            AddPropertyValidation(() => LowerCalorificValue,
                () =>
                {
                    if (!LowerCalorificValue.HasValue)
                        return "Lower calorific value of fuel cannot be blank.";
                    else if (LowerCalorificValue <= 0)
                        return "Lower calorific value of fuel cannot be less than or equal to zero.";
                    else if (LowerCalorificValue > 999999999.99m)
                        return string.Format("Value exceeds {0}.", 999999999.99);
                    else
                        return string.Empty;
                });
            // Optional, bound-only.
            AddPropertyValidation(() => Viscosity,
                () => (Viscosity > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // Optional, bound-only.
            AddPropertyValidation(() => FuelOilPressure,
                () => (FuelOilPressure > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            
            // The gas supply and return values that follow are all optional and bound-only, so
            // blanks pass.
            AddPropertyValidation(() => GasSupplySetPoint,
                () => (GasSupplySetPoint > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only gas value.
            AddPropertyValidation(() => GasSupplySVTLFSS,
                () => (GasSupplySVTLFSS > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only gas value.
            AddPropertyValidation(() => GasReturnRVT,
                () => (GasReturnRVT > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only gas value.
            AddPropertyValidation(() => GasSupplySVTEngine,
                () => (GasSupplySVTEngine > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only gas value.
            AddPropertyValidation(() => GasSupplyDifferentialSCVT,
                () => (GasSupplyDifferentialSCVT > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
           // Optional, bound-only. Neither fuel index is compared with the other.
           AddPropertyValidation(() => FuelIndexDiesel,
               () => (FuelIndexDiesel > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
           // Optional, bound-only, like FuelIndexDiesel.
           AddPropertyValidation(() => FuelIndexGas,
               () => (FuelIndexGas > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Required selection. Only null fails, with the message "Fuel Type cannot be blank.".
            AddPropertyValidation(() => SelectedFuelType,
                () =>
                    (SelectedFuelType == null)
                        ? string.Format("{0} cannot be blank.", "Fuel Type")
                          : string.Empty);

            // Optional, bound-only.
            AddPropertyValidation(() => ShaftAltLoad,
                () => (ShaftAltLoad > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // GetValueOrDefault turns a null on either side into 0. For example, power 500 with no
            // MaxTorsionMeter set fails with "... Max Torsion Meter Power - 0". A blank power
            // passes whenever the maximum is 0 or greater. There is no blank check and no fixed
            // upper bound here.
            AddPropertyValidation(() => TorsionMeterPower,
                () => (TorsionMeterPower.GetValueOrDefault() > MaxTorsionMeter.GetValueOrDefault())
                    ? string.Format("Shaft Power cannot exceed Max Torsion Meter Power - {0}",MaxTorsionMeter.GetValueOrDefault())
                    : string.Empty);

            // Optional, bound-only.
            AddPropertyValidation(() => CylinderConstant,
                () => (CylinderConstant > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // Optional, bound-only.
            AddPropertyValidation(() => CylinderOilDensity,
                () => (CylinderOilDensity > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // Checked only while IsCalculateIndicativePressure == true; any other value makes the
            // rule return an empty string. When the flag is on, the usual blank, non-positive and
            // over-bound order applies. For example, a SpringConstant of 0 fails only when
            // indicative pressure is being calculated.
            AddPropertyValidation(() => SpringConstant,
                () =>
                    (IsCalculateIndicativePressure == true)
                        ? (!SpringConstant.HasValue)
                                ? "Spring constant cannot be blank."
                                : (SpringConstant <= 0)
                                        ? "Spring constant cannot be less than or equal to zero."
                                        : (SpringConstant > 999999999.99m) 
                                            ? string.Format("Value exceeds {0}.", 999999999.99) 
                                            : string.Empty
                            : string.Empty
                );
            // Checks blank and the upper bound but not zero or negative values, so 0 passes.
            AddPropertyValidation(() => RestrictedMCRPower,
                () =>
                   (!RestrictedMCRPower.HasValue)
                        ? string.Format("{0} cannot be blank.", "Restricted MCR Power")
                        : RestrictedMCRPower > 999999999.99m
                            ? string.Format("Value exceeds {0}.", 999999999.99)
                            : string.Empty
                );

            // Checks blank and the upper bound but not zero or negative values, so 0 passes.
            AddPropertyValidation(() => RestrictedMCRSpeed,
                () =>
                   (!RestrictedMCRSpeed.HasValue)
                        ? string.Format("{0} cannot be blank.", "Restricted MCR Speed")
                        : RestrictedMCRSpeed > 999999999.99m
                            ? string.Format("Value exceeds {0}.", 999999999.99)
                            : string.Empty
                );

            // Only null fails here. Both true and false are accepted answers.
            AddPropertyValidation(() => IsEEXISHaPoLiInstalled,
                () =>
                   (!IsEEXISHaPoLiInstalled.HasValue)
                        ? string.Format("{0} cannot be blank.", "EEXI SHaPoLi Installed")
                        : string.Empty
                );

            // Optional, bound-only.
            AddPropertyValidation(() => HydraulicSystemPressure,
                () => (HydraulicSystemPressure > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));

            // The five swash plate positions are each optional and bound-only. They are
            // independent of one another.
            AddPropertyValidation(() => HPSSwashPlatePosition1,
                () => (HPSSwashPlatePosition1 > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only, like position 1.
            AddPropertyValidation(() => HPSSwashPlatePosition2,
                () => (HPSSwashPlatePosition2 > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only, like position 1.
            AddPropertyValidation(() => HPSSwashPlatePosition3,
                () => (HPSSwashPlatePosition3 > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only, like position 1.
            AddPropertyValidation(() => HPSSwashPlatePosition4,
                () => (HPSSwashPlatePosition4 > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
            // Optional, bound-only, like position 1.
            AddPropertyValidation(() => HPSSwashPlatePosition5,
                () => (HPSSwashPlatePosition5 > 999999999.99m ? string.Format("Value exceeds {0}.", 999999999.99) : string.Empty));
        }

        /// <summary>
        /// Switches to the mode where consumption is entered directly in MT. It drops the mass flow
        /// and revolution counter rules, so those fields no longer block the tab, and makes sure
        /// the FuelOilConsumptionMT rule exists.
        /// </summary>
        public void CreateFuelConsumptionValidation()
        {
            // Removing both other modes first leaves FuelOilConsumptionMT as the only consumption
            // rule after this call.
            RemoveMassFlowValidation();
            RemoveRevolutionCounterValidation();
            // The literal key has to match the name that AddPropertyValidation stores for
            // FuelOilConsumptionMT. The guard keeps a repeated mode switch from registering the
            // rule a second time.
            if (!ValidationRules.ContainsKey("FuelOilConsumptionMT"))
            {
                // Same three-step required check as the fixed fields: blank, zero or negative,
                // then over the bound.
                AddPropertyValidation(() => FuelOilConsumptionMT,
                                  () =>
                                      (!FuelOilConsumptionMT.HasValue)
                                          ? "Fuel oil consumption cannot be blank."
                                          : FuelOilConsumptionMT <= 0
                                                ? "Fuel oil consumption cannot be less than or equal to zero."
                                                : FuelOilConsumptionMT > 999999999.99m
                                                      ? string.Format("Value exceeds {0}.", 999999999.99)
                                                      : string.Empty);
            }
        }

        /// <summary>
        /// Drops the FuelOilConsumptionMT rule, if it is present. When it is absent, nothing
        /// happens and no notification is raised.
        /// </summary>
        public void RemoveFuelConsumptionMTValidation()
        {
            // The key is derived from the property expression, so it follows the property name if
            // that changes.
            string key = PropertyName<EngineDetailSubTabViewModel>(x => x.FuelOilConsumptionMT);
            if (ValidationRules.ContainsKey(key))
            {
                ValidationRules.Remove(key);
                // Raises a change notification for FuelOilConsumptionMT so bindings re-evaluate it
                // now that its rule is gone.
                RaisePropertyChanged(() => FuelOilConsumptionMT);
            }
        }

        /// <summary>
        /// Switches to revolution counter mode. It removes the mass flow and MT consumption rules,
        /// then adds cross-checked rules for the start and end readings. Unlike the MT rule, these
        /// two are added without a ContainsKey guard.
        /// </summary>
        public void CreateRevolutionCounterValidation()
        {
            RemoveMassFlowValidation();
            RemoveFuelConsumptionMTValidation();
            // The start rule compares against EndRevolutionCounterReading.GetValueOrDefault(), so
            // a blank end counts as 0. For example, start 100 with end blank fails with "cannot be
            // greater than or equal to end". Here the cross-check comes before the upper-bound
            // check.
            AddPropertyValidation(() => StartRevolutionCounterReading,
                                  () =>
                                     (!StartRevolutionCounterReading.HasValue)
                                        ? "Start revolution counter reading cannot be blank."
                                        : StartRevolutionCounterReading <= 0
                                            ? "Start revolution counter reading cannot be less than or equal to zero."
                                            : StartRevolutionCounterReading.GetValueOrDefault() >= EndRevolutionCounterReading.GetValueOrDefault()
                                                  ? "Start revolution counter reading cannot be greater than or equal to end revolution counter reading."
                                                  : StartRevolutionCounterReading > 999999999.99m
                                                      ? string.Format("Value exceeds {0}.", 999999999.99)
                                                      : string.Empty);

            // Here the bound check comes before the cross-check. The final comparison is lifted,
            // so a blank start makes it false and the end reading passes. For example, start 1200
            // with end 1000 makes both rules fail, each with its own message.
            AddPropertyValidation(() => EndRevolutionCounterReading,
                () =>
                   (!EndRevolutionCounterReading.HasValue)
                      ? "End revolution counter reading cannot be blank."
                        : EndRevolutionCounterReading <= 0
                            ? "End revolution counter reading cannot be less than or equal to zero."
                                : EndRevolutionCounterReading > 999999999.99m
                                    ? string.Format("Value exceeds {0}.", 999999999.99)
                                    : StartRevolutionCounterReading >= EndRevolutionCounterReading
                                            ? "End revolution counter reading cannot be less than or equal to start revolution counter reading."
                                            :string.Empty);
        }

        /// <summary>
        /// Drops both revolution counter rules where present. Unlike
        /// RemoveFuelConsumptionMTValidation, it raises no property change notification.
        /// </summary>
        public void RemoveRevolutionCounterValidation()
        {
            // The field names are taken from the expressions so they match the keys stored when
            // the rules were added.
            string startRevolutionCounterReadingField = PropertyName<EngineDetailSubTabViewModel>(x => x.StartRevolutionCounterReading);
            string endRevolutionCounterReadingField = PropertyName<EngineDetailSubTabViewModel>(x => x.EndRevolutionCounterReading);

            if (ValidationRules.ContainsKey(startRevolutionCounterReadingField))
            {
                ValidationRules.Remove(startRevolutionCounterReadingField);
            }

            if (ValidationRules.ContainsKey(endRevolutionCounterReadingField))
            {
                ValidationRules.Remove(endRevolutionCounterReadingField);
            }
        }

        /// <summary>
        /// Switches to mass flow meter mode. It removes the revolution counter rules but keeps, and
        /// if needed adds, the FuelOilConsumptionMT rule. In this mode both meter readings and the
        /// MT consumption must pass.
        /// </summary>
        public void CreateMassFlowValidation()
        {
            RemoveRevolutionCounterValidation();
            // The final cross-check uses GetValueOrDefault on both readings. For example, start 50
            // with end blank gives end 0, and 0 <= 50 reports the start error.
            AddPropertyValidation(() => StartMassFlowMeterReading,
                                  () =>
                                    (!StartMassFlowMeterReading.HasValue)
                                     ? "Start mass flow meter reading cannot be blank."
                                     : StartMassFlowMeterReading <= 0
                                         ? "Start mass flow meter reading cannot be less than or equal to zero."
                                         : StartMassFlowMeterReading > 999999999.99m
                                             ? string.Format("Value exceeds {0}.", 999999999.99)
                                             : EndMassFlowMeterReading.GetValueOrDefault() <= StartMassFlowMeterReading.GetValueOrDefault()
                                                     ? "Start mass flow meter reading cannot be greater than or equal to end mass flow meter."
                                                     : string.Empty);

            // The last comparison is lifted. Start is already known to be non-null here only if
            // the start rule passed. If start is blank, null makes the comparison false and the
            // end rule passes on its own checks.
            AddPropertyValidation(() => EndMassFlowMeterReading,
                                 () =>
                                   (!EndMassFlowMeterReading.HasValue)
                                     ? "End mass flow meter reading cannot be blank."
                                     : EndMassFlowMeterReading <= 0
                                         ? "End mass flow meter reading cannot be less than or equal to zero."
                                         : EndMassFlowMeterReading > 999999999.99m
                                             ? string.Format("Value exceeds {0}.", 999999999.99)
                                             : EndMassFlowMeterReading <= StartMassFlowMeterReading
                                                     ? "End mass flow meter reading cannot be less than or equal to start mass flow meter."
                                                     : string.Empty);
            // Same literal-key guard as in CreateFuelConsumptionValidation, so switching between
            // the two modes keeps a single MT rule.
            if (!ValidationRules.ContainsKey("FuelOilConsumptionMT"))
            {
                AddPropertyValidation(() => FuelOilConsumptionMT,
                                   () =>
                                       (!FuelOilConsumptionMT.HasValue)
                                           ? "Fuel oil consumption cannot be blank."
                                           : FuelOilConsumptionMT <= 0
                                                 ? "Fuel oil consumption cannot be less than or equal to zero."
                                                 : FuelOilConsumptionMT > 999999999.99m
                                                       ? string.Format("Value exceeds {0}.", 999999999.99)
                                                       : string.Empty);
            }
        }

        /// <summary>
        /// Drops both mass flow reading rules where present. Like
        /// RemoveRevolutionCounterValidation, it raises no change notification.
        /// </summary>
        public void RemoveMassFlowValidation()
        {
            string startMassFlowMeterReadingField = PropertyName<EngineDetailSubTabViewModel>(x => x.StartMassFlowMeterReading);
            string endMassFlowMeterReadingField = PropertyName<EngineDetailSubTabViewModel>(x => x.EndMassFlowMeterReading);

            if (ValidationRules.ContainsKey(startMassFlowMeterReadingField))
            {
                ValidationRules.Remove(startMassFlowMeterReadingField);
            }

            if (ValidationRules.ContainsKey(endMassFlowMeterReadingField))
            {
                ValidationRules.Remove(endMassFlowMeterReadingField);
            }
        }

        /// <summary>
        /// Returns the member name from a lambda such as x =&gt; x.StartRevolutionCounterReading,
        /// giving "StartRevolutionCounterReading".
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            // For a reference-type member, the body is the MemberExpression itself.
            MemberExpression body = expression.Body as MemberExpression;
            if (body == null)
            {
                // A value-type member such as decimal? is boxed to object, which wraps the access
                // in a Convert UnaryExpression, so the member is its operand. An expression that
                // is neither form throws: an InvalidCastException on the cast, or a
                // NullReferenceException at body.Member.
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }

            return body.Member.Name;
        }

        #endregion
       
        /// <summary>
        /// Recomputes tab validity and marks the tab dirty after a change, then notifies any
        /// ValuesChanged subscribers. It does nothing while _isFirstTimeEdit is set.
        /// </summary>
        [Obsolete]
        private void RaiseValuesChanged()
        {
            if(_isFirstTimeEdit) return;
            // When IsValidated is false, the tab counts as valid without running any rule.
            // Otherwise both the property group and the grid values must pass. Because of
            // short-circuiting, ValidateGridValues is not called when the properties already fail.
            IsTabValid = !IsValidated || (IsValidPropertyGroup(PropertiesToValidate) && ValidateGridValues(false));
            // Marks the tab dirty after validity is updated, and before subscribers are notified.
            AddIsDirty();
            if(ValuesChanged != null)
                ValuesChanged();
        }

        /// <summary>
        /// Handler for air cooler changes. It forwards to RaiseValuesChanged outside first-time
        /// edit.
        /// </summary>
        private void OnAirCoolerValuesChanged()
        {
            if(_isFirstTimeEdit) return;
            RaiseValuesChanged();
        }

        /// <summary>
        /// Handler for turbocharger changes. The validity and dirty update is skipped during
        /// first-time edit, but the graph is still refreshed.
        /// </summary>
        private void OnTurboChargerValuesChanged()
        {
            if(!_isFirstTimeEdit)
                RaiseValuesChanged();
            // Runs on every turbocharger change, including during first-time edit.
            RefreshGraphDetails();
        }
        /// <summary>
        /// Sets the indicative pressure, mean effective power, mean effective pressure and
        /// indicative power of each cylinder in CylinderList to 0. No other cylinder values are
        /// changed.
        /// </summary>
        void ResetIndicativePressure()
        {
            CylinderList.ForEach(x =>
            {
                x.IndicativePressure = 0;
                x.MeanEffectivePower = 0;
                x.MeanEffectivePressure = 0;
                x.IndicativePower = 0;
            });
        }
        #endregion
    }
}
