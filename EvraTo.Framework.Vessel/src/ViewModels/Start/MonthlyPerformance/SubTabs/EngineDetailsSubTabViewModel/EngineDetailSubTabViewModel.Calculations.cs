/*
 * Recomputes the per-cylinder and engine-wide performance figures of the engine detail sub-tab
 * from the cylinder list and shared engine inputs. OnCylinderValuesChanged drives the chain: it
 * averages cylinder readings and, when a spring constant is set, derives indicative pressure, then
 * per-cylinder mean effective and indicative power, before the totals, load indicator and specific
 * oil consumptions read those results. Other helpers take values from parameter dictionaries to
 * refresh propeller pitch, distance and measuring period. Spring constant validation is registered
 * and removed by its property-name key in ValidationRules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        /// <summary>
        /// Zeroes the diagram inputs and every derived pressure and power on each cylinder;
        /// averages and totals keep their old values until OnCylinderValuesChanged runs again.
        /// </summary>
        private void ResetAreaAndLengthOfDiagram()
        {
            CylinderList.ForEach(x =>
            {
                x.AreaOfDiagram = 0;
                x.LengthOfDiagram = 0;
                x.MeanEffectivePower = 0;
                x.MeanEffectivePressure = 0;
                x.IndicativePower = 0;
            });
        }

        public void OnCylinderValuesChanged()
        {
            // Average() throws on an empty sequence, so a null or empty list leaves every figure
            // untouched.
            if (CylinderList != null && CylinderList.Any())
            {
                // Missing readings count as zero, so racks of 50, null and 70 average to 40.00
                // rather than 60.
                AverageFuelRack = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.FuelRack.GetValueOrDefault()).Average()), 2);
                AverageVITIndex = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.CylinderVITIndex.GetValueOrDefault()).Average()), 2);
                AverageMFIOffset = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.MFIOffset.GetValueOrDefault()).Average()), 2);
                AveragePFIOffset = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.PFIOffset.GetValueOrDefault()).Average()), 2);

                // Without a spring constant, per-cylinder pressures and powers keep their current
                // values, yet the averages and totals below still run over them.
                if (SpringConstant.HasValue)
                {
                    // Indicative pressure must be set before indicative power, which reads it;
                    // mean effective power must be set before the load indicator and consumptions,
                    // which sum it.
                    CalculateIndicativePressure();
                    CalculateMeanEffectivePower();
                    CalculateIndicativePower();
                }

                CalculateAverageIndicativePressure();
                CalculateAverageExhaustGasTemp();
                CalculateAverageMaxPressure();
                CalculateAverageCompPressure();
                CalculateTotalIndicativePower();

                // A zero or negative _mCR skips the load indicator, leaving its previous value.
                if (_mCR > 0)
                {
                    LoadIndicator = Math.Round(StaticMethods.Calculate_LoadIndicatorPercentage(CylinderList.Sum(x => x.MeanEffectivePower.GetValueOrDefault()), _mCR), 2);
                }

                CalculateSpecificOilConsumption();

                CalculateSpecificCylinderOilConsumption();

                // During a first-time edit the results are computed but RaiseValuesChanged is not
                // called.
                if (!_isFirstTimeEdit)
                {
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Missing scavenge air or sea water temperatures enter the correction as 0.
        /// </summary>
        private void CalculateCorrectedTcexhaustCorrected()
        {
            CylinderList.ForEach(x => x.TcexhaustCorrected = StaticMethods.Calculate_TCExhaustCorrected(x.Entity.ExhaustGasTemperature.GetValueOrDefault(), ScavAirTemp.GetValueOrDefault(), SWTemp.GetValueOrDefault()));
        }
        private void CalculateCorrectedCompressPressure()
        {
            CylinderList.ForEach(x => x.CompPressureCorrected = StaticMethods.Calculate_PCompCorrected(x.CompPressure.GetValueOrDefault(), ScavAirTemp.GetValueOrDefault(), SWTemp.GetValueOrDefault()));
        }

        private void CalculateCorrectedMaxPressure()
        {
            CylinderList.ForEach(x => x.MaxPressureCorrected = StaticMethods.Calculate_PMaxCorrected(x.MaxPressure.GetValueOrDefault(), ScavAirTemp.GetValueOrDefault(), SWTemp.GetValueOrDefault()));
        }

        private void CalculateMeanEffectivePower()
        {
            // Each cylinder's power comes from its own mean effective pressure plus shared bore,
            // stroke and RPM, rounded to 2 decimals.
            CylinderList.ForEach(x => x.MeanEffectivePower = Math.Round(StaticMethods.Calculate_MeanEffectivePower(_boreValue, _strokeLength, EngineRPM.GetValueOrDefault(), x.MeanEffectivePressure.GetValueOrDefault()), 2));
        }

        private void CalculateIndicativePower()
        {
            CylinderList.ForEach(x => x.IndicativePower = Math.Round(StaticMethods.Calculate_IndicativePower(_boreValue, _strokeLength, EngineRPM.GetValueOrDefault(), x.IndicativePressure.GetValueOrDefault()), 2));
        }

        private void CalculateAverageMaxPressure()
        {
            AverageMaxPressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.MaxPressure.GetValueOrDefault()).Average()), 2);
        }

        private void CalculateAverageCompPressure()
        {
            AverageCompressedPressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.CompPressure.GetValueOrDefault()).Average()), 2);
        }

        private void CalculateAverageExhaustGasTemp()
        {
            AverageExhaustGasTemp = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.ExhaustGasTemperature.GetValueOrDefault()).Average()), 2);
        }

        private void CalculateTotalIndicativePower()
        {
            // Sum over nullable values skips nulls, so cylinders without indicative power add
            // nothing; the total effective power and average effective pressure are refreshed with
            // it.
            TotalIndicativePower = Math.Round(Convert.ToDecimal(CylinderList.Sum(x => x.IndicativePower)), 2);
            CalculateTotalEffectivePower();
            CalculateAverageEffectivePressure();
        }

        private void CalculateAverageEffectivePressure()
        {
            AverageEffectivePressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.MeanEffectivePressure.GetValueOrDefault()).Average()), 2);
        }

        private void CalculateTotalEffectivePower()
        {
            TotalEffectivePower = Math.Round(Convert.ToDecimal(CylinderList.Sum(x => x.MeanEffectivePower)), 2);
        }

        private void CalculateAverageIndicativePressure()
        {
            AverageIndicativePressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.IndicativePressure.GetValueOrDefault()).Average()), 2);
        }

        private void CalculateIndicativePressure()
        {
            // Only when the flag is true do cylinders with a length of exactly 0 get pressure 0; a
            // null length is not equal to 0 here, so those cylinders, like ones with negative
            // length, keep their old pressure.
            if (CylinderList.Any(y => y.LengthOfDiagram == 0) && (IsCalculateIndicativePressure.HasValue ? IsCalculateIndicativePressure.Value : false))
            {
                CylinderList.Where(y => y.LengthOfDiagram == 0).ForEach(x => x.IndicativePressure = 0);
            }

            // Only positive lengths reach the calculation, which takes area, length and spring
            // constant per cylinder.
            if (CylinderList.Any(y => y.LengthOfDiagram.GetValueOrDefault() > 0))
            {
                CylinderList.Where(y => y.LengthOfDiagram.GetValueOrDefault() > 0).ForEach(x => x.IndicativePressure = Math.Round(StaticMethods.Calculate_IndicativePressure(x.AreaOfDiagram.GetValueOrDefault(), x.LengthOfDiagram.GetValueOrDefault(), SpringConstant.GetValueOrDefault()), 2));
            }
        }

        private void CalculateRevolutionOfEngine()
        {
            RevolutionOfEngine = Math.Round(StaticMethods.Calculate_RevolutionsPerMinutOfEngine(EngineRPM.GetValueOrDefault(), MeasuringPeriod.GetValueOrDefault()), 2);
        }

        private void CalculateSpecificOilConsumption()
        {
            var TotalMeanEffectivePower = CylinderList.Sum(x => x.MeanEffectivePower.GetValueOrDefault());

            if (MeasuringPeriod.GetValueOrDefault() > 0 && TotalMeanEffectivePower > 0)
            {
                // Scales the consumption by 10^6, then divides by period and total power: 2 MT
                // over 24 h at 5000 total gives 2,000,000 / 24 / 5000 ≈ 16.67.
                SpecificFuelOilConsumption = ((FuelOilConsumptionMT.GetValueOrDefault() * decimal.Parse(Math.Pow(10, 6).ToString())) / MeasuringPeriod.GetValueOrDefault()) / TotalMeanEffectivePower;
            }
            else
            {
                // Null, not 0, marks that no value can be derived from a zero period or zero total
                // power.
                SpecificFuelOilConsumption = null;
            }
        }

        private void CalculateSpecificCylinderOilConsumption()
        {
            var TotalMeanEffectivePower = CylinderList.Sum(x => x.MeanEffectivePower.GetValueOrDefault());

            if (MeasuringPeriod.GetValueOrDefault() > 0 && TotalMeanEffectivePower > 0)
            {
                // Same formula as the fuel oil figure, applied to cylinder oil consumption.
                SpecficCylOilConsumption = ((CylinderOilConsump.GetValueOrDefault() * decimal.Parse(Math.Pow(10, 6).ToString())) / MeasuringPeriod.GetValueOrDefault()) / TotalMeanEffectivePower;
            }
            else
            {
                SpecficCylOilConsumption = null;
            }
        }

        private void SetEngineDistanceParameter(Dictionary<string, object> parameters)
        {
            // A missing key throws, and the value must be a boxed decimal or null for the cast to
            // succeed.
            PropellerPitch = (decimal?)parameters["PropellerPitch"];
            CalculateEngineDistance();
        }

        private void CalculateEngineDistance()
        {
            // Without a pitch, EngineDistance keeps its previous value; it reads
            // RevolutionOfEngine, so that must already be current.
            if (PropellerPitch.HasValue)
            {
                EngineDistance = Math.Round(StaticMethods.Calculate_DistanceByEngine(PropellerPitch.Value, RevolutionOfEngine.GetValueOrDefault()), 2);
            }
        }

        private void RefreshMeasuringPeriod(Dictionary<string, object> parameters)
        {
            // The value must be a boxed double or null; null becomes 0, and 23.456 hours rounds to
            // 23.46. No recalculation follows here.
            double? measuringPeriodHours = (double?)parameters["MeasuringPeriod"];
            MeasuringPeriod = Math.Round((decimal)measuringPeriodHours.GetValueOrDefault(), 2);
        }

        private void CreateSpringConstantValidation()
        {
            // Removing any existing rule first keeps a single rule under the SpringConstant key.
            RemoveSpringConstantValidation();

            // The rule applies only while the flag is true: blank gives one message, a value of
            // zero or less another, and anything else passes.
            AddPropertyValidation(() => SpringConstant, () => IsCalculateIndicativePressure.HasValue && IsCalculateIndicativePressure.Value ? (SpringConstant.HasValue ? (SpringConstant.GetValueOrDefault() <= 0 ? "Spring constant cannot be less than or equal to zero." : string.Empty) : "Spring constant cannot be blank.") : string.Empty);
        }

        public void RemoveSpringConstantValidation()
        {
            var keyName = PropertyName<EngineDetailSubTabViewModel>(x => x.SpringConstant);
            // Change notification is raised only when a rule was actually removed, so listeners
            // re-read SpringConstant's validation state.
            if (ValidationRules.ContainsKey(keyName))
            {
                ValidationRules.Remove(keyName);
                RaisePropertyChanged(() => SpringConstant);
            }
        }
    }
}
