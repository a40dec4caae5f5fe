/*
 * Registers validation rules for the fields of a main generator monthly performance entry, and
 * handles the answer to a generator change. CreateValidations passes each property, named by a
 * lambda expression, to AddPropertyValidation together with a second lambda that returns an error
 * message, or an empty string when the value is acceptable. The rule lambdas close over this
 * instance, so they read the property values at the moment they are evaluated, not at
 * registration; the StartTime and EndTime rules can therefore compare the two live values.
 * CanChange takes a yes/no result about switching generator: an explicit true starts
 * CheckValidGenerator for the newly selected generator, and anything else puts the previous
 * generator back and notifies the view.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {
        #region Misc
        /// <summary>
        /// Registers one rule per property. Numeric rules follow three patterns: required, positive
        /// and capped; optional but positive and capped when present; or capped only. Inside each
        /// lambda the checks run in a fixed order (null, then sign, then the DECIMAL_MAX_LIMIT
        /// cap), and the first failing check supplies the only message returned.
        /// </summary>
        private void CreateValidations()
        {
            // StartTime is required and must not be later than EndTime.
            AddPropertyValidation(() => StartTime, () =>
            {
                if (StartTime == null)
                {
                    // A null StartTime stops here, so the range check below only runs once a start
                    // value exists.
                    return "Start time cannot be blank.";
                }
                else if (StartTime > EndTime)
                {
                    // The comparison above uses the lifted nullable operator, which yields false
                    // when EndTime is null, so a blank end time does not also raise an error on
                    // the start field. For example, start on the 10th and end on the 5th fails
                    // here and also in the EndTime rule, each with its own wording.
                    return "Start time cannot be greater than end time.";
                }
                return string.Empty;
            });

            // Mirrors the StartTime rule, so a reversed range is reported on both date fields at
            // once.
            AddPropertyValidation(() => EndTime, () =>
            {
                if (EndTime == null)
                {
                    return "End time cannot be blank.";
                }
                else if (StartTime > EndTime)
                {
                    // Reached only when both values are present, because a null EndTime returns
                    // earlier and the lifted comparison is false when StartTime is null.
                    return "End time cannot be lesser than start time.";
                }
                return string.Empty;
            });

            // A generator must be chosen. No other property is checked in this rule.
            AddPropertyValidation(() => SelectedGenerator, () => SelectedGenerator == null ? "Generator cannot be blank." : string.Empty);

            // Required, positive and capped pattern: null gives the blank message, 0 or -3 give
            // the zero message, and a value above DECIMAL_MAX_LIMIT gives the exceeds message. A
            // value exactly equal to the limit passes, because the cap test is a strict
            // greater-than.
            AddPropertyValidation(() => RPMEngine, () =>
            {
                if (RPMEngine == null)
                {
                    return "RPM engine cannot be blank.";
                }
                else if (RPMEngine <= decimal.Zero)
                {
                    return "RPM engine cannot be less than or equal to zero.";
                }
                else if (RPMEngine != null && RPMEngine > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    // The message interpolates the limit constant itself, so it always matches the
                    // value being compared against.
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only pattern: null, zero and negative values all pass, and only a value above
            // DECIMAL_MAX_LIMIT is rejected.
            AddPropertyValidation(() => ScavAirPressure, () =>
            {
                if (ScavAirPressure != null && ScavAirPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Same cap-only rule as ScavAirPressure, so an empty or negative inlet temperature is
            // accepted.
            AddPropertyValidation(() => LoInletTemperature, () =>
            {
                if (LoInletTemperature != null && LoInletTemperature > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule. Nothing here compares the outlet temperature with LoInletTemperature.
            AddPropertyValidation(() => LoOutletTemperature, () =>
            {
                if (LoOutletTemperature != null && LoOutletTemperature > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule. A room temperature of zero or below is accepted.
            AddPropertyValidation(() => EngineGeneratorRoomTemp, () =>
            {
                if (EngineGeneratorRoomTemp != null && EngineGeneratorRoomTemp > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule for FWPressure.
            AddPropertyValidation(() => FWPressure, () =>
            {
                if (FWPressure != null && FWPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule for FWInletTemperature.
            AddPropertyValidation(() => FWInletTemperature, () =>
            {
                if (FWInletTemperature != null && FWInletTemperature > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive pattern: null passes, and the null test is part of each
            // condition. A present value of 0 or below, or one above DECIMAL_MAX_LIMIT, fails.
            AddPropertyValidation(() => GovernorOutput, () =>
            {
                if (GovernorOutput != null && GovernorOutput <= decimal.Zero)
                {
                    return "Governor Output cannot be less than or equal to zero.";
                }
                else if (GovernorOutput != null && GovernorOutput > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule, so sea water temperatures at or below zero pass.
            AddPropertyValidation(() => SeaWaterTemp, () =>
            {
                if (SeaWaterTemp != null && SeaWaterTemp > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule for LoPressureBar. Null passes.
            AddPropertyValidation(() => LoPressureBar, () =>
            {
                if (LoPressureBar != null && LoPressureBar > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern. For example, 0 returns the zero message and
            // 12.5 passes as long as it does not exceed DECIMAL_MAX_LIMIT.
            AddPropertyValidation(() => FuelConsumption, () =>
            {
                if (FuelConsumption == null)
                {
                    return "Fuel consumption cannot be blank.";
                }
                else if (FuelConsumption <= decimal.Zero)
                {
                    return "Fuel consumption cannot be less than or equal to zero.";
                }
                else if (FuelConsumption != null && FuelConsumption > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required and strictly positive, so a fuel temperature of 0 or below is rejected even
            // though other temperature fields on this tab accept such values.
            AddPropertyValidation(() => FuelTemp, () =>
            {
                if (FuelTemp == null)
                {
                    return "Fuel Temperature cannot be blank.";
                }
                else if (FuelTemp <= decimal.Zero)
                {
                    return "Fuel Temperature cannot be less than or equal to zero.";
                }
                else if (FuelTemp != null && FuelTemp > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Cap-only rule. FuelViscosity may be left blank.
            AddPropertyValidation(() => FuelViscosity, () =>
            {
                if (FuelViscosity != null && FuelViscosity > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped. The $ prefixes on the fixed messages do not change
            // them, because they contain no placeholders.
            AddPropertyValidation(() => SulphurContentofFuel, () =>
            {
                if (SulphurContentofFuel == null)
                {
                    return $"Sulphur content of fuel cannot be blank.";
                }
                else if (SulphurContentofFuel <= decimal.Zero)
                {
                    return $"Sulphur content of fuel cannot be less than or equal to zero.";
                }
                else if (SulphurContentofFuel != null && SulphurContentofFuel > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern for LOCons.
            AddPropertyValidation(() => LOCons, () =>
            {
                if (LOCons == null)
                {
                    return "LO Consumption cannot be blank.";
                }
                else if (LOCons <= decimal.Zero)
                {
                    return "LO Consumption cannot be less than or equal to zero.";
                }
                else if (LOCons != null && LOCons > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern for LCVofFuel.
            AddPropertyValidation(() => LCVofFuel, () =>
            {
                if (LCVofFuel == null)
                {
                    return "LCV of Fuel cannot be blank.";
                }
                else if (LCVofFuel <= decimal.Zero)
                {
                    return "LCV of Fuel cannot be less than or equal to zero.";
                }
                else if (LCVofFuel != null && LCVofFuel > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive: an empty reactive load passes, while 0 or a negative value is
            // rejected.
            AddPropertyValidation(() => ReactiveLoad, () =>
            {
                if (ReactiveLoad != null && ReactiveLoad <= decimal.Zero)
                {
                    return "Reactive load cannot be less than or equal to zero.";
                }
                else if (ReactiveLoad != null && ReactiveLoad > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern. The property is named Current and holds the
            // reading being checked.
            AddPropertyValidation(() => Current, () =>
            {
                if (Current == null)
                {
                    return $"Current cannot be blank.";
                }
                else if (Current <= decimal.Zero)
                {
                    return "Current cannot be less than or equal to zero.";
                }
                else if (Current != null && Current > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern. This rule does not compare the value with
            // CurrentMaxOperatingLoad.
            AddPropertyValidation(() => MaxDesignLoadofGeneratorSet, () =>
            {
                if (MaxDesignLoadofGeneratorSet == null)
                {
                    return "Max Design Load of Generator Set cannot be blank.";
                }
                else if (MaxDesignLoadofGeneratorSet <= decimal.Zero)
                {
                    return "Max Design Load of Generator Set cannot be less than or equal to zero.";
                }
                else if (MaxDesignLoadofGeneratorSet != null && MaxDesignLoadofGeneratorSet > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern, checked on its own like the rule above.
            AddPropertyValidation(() => CurrentMaxOperatingLoad, () =>
            {
                if (CurrentMaxOperatingLoad == null)
                {
                    return $"Current max operating load cannot be blank.";
                }
                else if (CurrentMaxOperatingLoad <= decimal.Zero)
                {
                    return "Current max operating load cannot be less than or equal to zero.";
                }
                else if (CurrentMaxOperatingLoad != null && CurrentMaxOperatingLoad > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern. Apart from the DECIMAL_MAX_LIMIT cap there is
            // no upper range specific to frequency.
            AddPropertyValidation(() => Frequency, () =>
            {
                if (Frequency == null)
                {
                    return $"Frequency cannot be blank.";
                }
                else if (Frequency <= decimal.Zero)
                {
                    return $"Frequency cannot be less than or equal to zero.";
                }
                else if (Frequency != null && Frequency > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Required, positive and capped pattern for FuelOilPressure.
            AddPropertyValidation(() => FuelOilPressure, () =>
            {
                if (FuelOilPressure == null)
                {
                    return "Fuel Oil Pressure cannot be blank.";
                }
                else if (FuelOilPressure <= decimal.Zero)
                {
                    return "Fuel Oil Pressure cannot be less than or equal to zero.";
                }
                else if (FuelOilPressure != null && FuelOilPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive: null passes, and 0 hours is rejected when a value is entered.
            AddPropertyValidation(() => TotalRunningHours, () =>
            {
                if (TotalRunningHours != null && TotalRunningHours <= decimal.Zero)
                {
                    return "Total Running Hours cannot be less than or equal to zero.";
                }
                else if (TotalRunningHours != null && TotalRunningHours > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // This rule and the ones that follow, down to PilotMGOPressureControl, all use the
            // optional-but-positive pattern: blank passes, and a present value must be above zero
            // and no greater than DECIMAL_MAX_LIMIT.
            AddPropertyValidation(() => GasPressureInlet, () =>
            {
                if (GasPressureInlet != null && GasPressureInlet <= decimal.Zero)
                {
                    return "Gas Pressure Inlet cannot be less than or equal to zero.";
                }
                else if (GasPressureInlet != null && GasPressureInlet > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => GVUGasPressure, () =>
            {
                if (GVUGasPressure != null && GVUGasPressure <= decimal.Zero)
                {
                    // Within this group, only this message wording differs from the property's
                    // name.
                    return "GVU Gas Pressure in cannot be less than or equal to zero.";
                }
                else if (GVUGasPressure != null && GVUGasPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive pattern for GlobalMFIDemand.
            AddPropertyValidation(() => GlobalMFIDemand, () =>
            {
                if (GlobalMFIDemand != null && GlobalMFIDemand <= decimal.Zero)
                {
                    return "Global MFI Demand cannot be less than or equal to zero.";
                }
                else if (GlobalMFIDemand != null && GlobalMFIDemand > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive pattern for MainGasPositionControl.
            AddPropertyValidation(() => MainGasPositionControl, () =>
            {
                if (MainGasPositionControl != null && MainGasPositionControl <= decimal.Zero)
                {
                    return "Main Gas Position Control cannot be less than or equal to zero.";
                }
                else if (MainGasPositionControl != null && MainGasPositionControl > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive pattern for PilotMGOPressure.
            AddPropertyValidation(() => PilotMGOPressure, () =>
            {
                if (PilotMGOPressure != null && PilotMGOPressure <= decimal.Zero)
                {
                    return "Pilot MGO Pressure cannot be less than or equal to zero.";
                }
                else if (PilotMGOPressure != null && PilotMGOPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive, so a pilot MGO temperature of zero or below is rejected only
            // when one is entered.
            AddPropertyValidation(() => PilotMGOTemperature, () =>
            {
                if (PilotMGOTemperature != null && PilotMGOTemperature <= decimal.Zero)
                {
                    return "Pilot MGO Temperature cannot be less than or equal to zero.";
                }
                else if (PilotMGOTemperature != null && PilotMGOTemperature > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Optional but positive pattern for PilotMGOPumpOutPressure.
            AddPropertyValidation(() => PilotMGOPumpOutPressure, () =>
            {
                if (PilotMGOPumpOutPressure != null && PilotMGOPumpOutPressure <= decimal.Zero)
                {
                    return "Pilot MGO Pump out Pressure cannot be less than or equal to zero.";
                }
                else if (PilotMGOPumpOutPressure != null && PilotMGOPumpOutPressure > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });


            // Optional but positive pattern for PilotMGOPressureControl.
            AddPropertyValidation(() => PilotMGOPressureControl, () =>
            {
                if (PilotMGOPressureControl != null && PilotMGOPressureControl <= decimal.Zero)
                {
                    return "Pilot MGO Pressure Control cannot be less than or equal to zero.";
                }
                else if (PilotMGOPressureControl != null && PilotMGOPressureControl > VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT)
                {
                    return $"Value exceeds {VesselComponentPerformanceConstants.DECIMAL_MAX_LIMIT}.";
                }
                return string.Empty;
            });

            // Fuel type and grade type are required selections, checked only for null.
            AddPropertyValidation(() => SelectedFuelType, () =>
                SelectedFuelType == null
                    ? "Fuel Type cannot be blank." : string.Empty);
            // Grade type is checked on its own and does not depend on the chosen fuel type in this
            // rule.
            AddPropertyValidation(() => SelectedGradeType, () =>
                SelectedGradeType == null
                    ? "Grade Type cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Takes a nullable result. Only an explicit true counts as agreement, so both false and
        /// null take the revert branch.
        /// </summary>
        private void CanChange(bool? result)
        {
            if (result == true)
            {
                // SelectedGenerator must be non-null here, because VesselParticularId is read from
                // it. The task returned by CheckValidGenerator is held in a local and not awaited,
                // so CanChange returns before that check finishes.
                var taskCheckGenerator = CheckValidGenerator(SelectedGenerator.VesselParticularId);
            }
            else
            {
                // Restores the previous generator by writing the backing field rather than the
                // SelectedGenerator property. RaisePropertyChanged is then called by hand so bound
                // views drop the rejected choice and show the restored one.
                _selectedGenerator = _previousSelectedGeneratorDetails;
                RaisePropertyChanged(() => SelectedGenerator);
            }
        }
        #endregion
    }
}
