/*
 * Copies the engine detail sub-tab's inputs into MonthlyPerformance.Entity in two stages: first
 * the engine readings, then the cylinder, turbocharger and air cooler rows. Most numeric inputs go
 * to SetParameterSave, each with a key taken from one of several enumerations. The measuring
 * method, the fuel and oil selections, the emission-limit choice and the tier standard are written
 * to the readings list directly in this method. The measuring method is stored in
 * EngineParameterValueId, the selections in MPSSourceId and the emission-limit choice in
 * MPEValueBit. Each component list is split by whether a row's entity already carries an id, and
 * rows without one are copied into new entities that carry this engine's PtrId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using Enumerations = EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
	{
        /// <summary>
        /// Copies this engine's monthly performance inputs into MonthlyPerformance.Entity. Every
        /// reading is keyed by the pair of EngineParameterId and PtrId, where PtrId is
        /// EngineDetail.Entity.VesselParticularId. Existing rows are updated in place and missing
        /// rows are appended, so saving twice does not add duplicate readings.
        /// </summary>
        public void SetSave()
        {
            #region EngineDetail

            // The readings list must exist before the first Any call below, because Enumerable.Any
            // throws ArgumentNullException on a null source. It also has to exist before the later
            // Add calls.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings == null)
            {
                // The new list is assigned to the entity itself rather than kept in a local, so
                // every reading added later in this method ends up on MonthlyPerformance.Entity.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings = new List<VesPerformanceEngineReading>();
            }

            // Only the first reading that matches the fuel consumption parameter and this engine
            // is updated. If the list already holds more than one match, the extra rows are left
            // unchanged.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == MonthlyPerformanceEngineParameters.FuelConsumptionParameter.GetKeyValue<MonthlyPerformanceEngineParameters>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                // Only one measuring method is stored, checked in this order: mass flow meter,
                // revolution counter, fuel consumption. If none is selected, the value is null, so
                // an existing reading is cleared rather than removed.
                string fuelConsumption = null;
                // Because the checks are chained with else-if, the first true flag wins even if
                // the UI leaves more than one set. For example, with IsMassFlowMeter false and
                // both IsRevolutionCounter and IsFuelConsumption true, the RevolutionCounter key
                // is stored.
                if (IsMassFlowMeter)
                {
                    fuelConsumption = Enumerations.FuelConsumption.MassFlowMeter.GetKeyValue<Enumerations.FuelConsumption>();
                }
                else if (IsRevolutionCounter)
                {
                    fuelConsumption = Enumerations.FuelConsumption.RevolutionCounter.GetKeyValue<Enumerations.FuelConsumption>();
                }
                else if (IsFuelConsumption)
                {
                    fuelConsumption = Enumerations.FuelConsumption.FuelConsumption.GetKeyValue<Enumerations.FuelConsumption>();
                }
                // The enclosing Any has already matched this same predicate, so this lookup
                // returns the first matching row. The two predicates must stay identical, or the
                // update branch could be entered with no row to update.
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == MonthlyPerformanceEngineParameters.FuelConsumptionParameter.GetKeyValue<MonthlyPerformanceEngineParameters>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                // Given the Any check, item is not null here. The test guards the assignment only
                // if the two predicates are ever made to differ.
                if (item != null)
                {
                    // Only EngineParameterValueId is overwritten. Deleted, PtrId and every other
                    // field of the existing row keep whatever values they already had, so a row
                    // already flagged as deleted stays flagged.
                    item.EngineParameterValueId = fuelConsumption;
                }
            }
            else
            {
                // Unlike the fuel and oil selections below, this row is added even when no method
                // is selected. In that case EngineParameterValueId is null.
                string fuelConsumption = null;
                // This selection is the same chain as in the update branch. Both copies must be
                // changed together, or a new row and an updated row would store different keys for
                // the same flags.
                if (IsMassFlowMeter)
                {
                    fuelConsumption = Enumerations.FuelConsumption.MassFlowMeter.GetKeyValue<Enumerations.FuelConsumption>();
                }
                else if (IsRevolutionCounter)
                {
                    fuelConsumption = Enumerations.FuelConsumption.RevolutionCounter.GetKeyValue<Enumerations.FuelConsumption>();
                }
                else if (IsFuelConsumption)
                {
                    fuelConsumption = Enumerations.FuelConsumption.FuelConsumption.GetKeyValue<Enumerations.FuelConsumption>();
                }
                // The new row carries Deleted false and the same key pair that the enclosing Any
                // searches for. The next call to SetSave therefore takes the update branch for
                // this engine instead of adding a second fuel consumption row.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = MonthlyPerformanceEngineParameters.FuelConsumptionParameter.GetKeyValue<MonthlyPerformanceEngineParameters>(),
                    EngineParameterValueId = fuelConsumption
                });
            }

            // The list was created above if it was null, so this block always runs at this point.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings != null)
            {
                // The corrected SFOC is rounded to 4 decimal places, for example 187.123456
                // becomes 187.1235. Decimal.Round rounds exact midpoints to even, so 0.12345
                // becomes 0.1234. A null SFOC or LCV is passed to the calculation as 0.
                decimal? pecificFuelOilConsumptionValue = Decimal.Round(StaticMethods.Calculate_SpecificFuelOilConsumption_Corrected(SpecificFuelOilConsumption ?? default(decimal), LowerCalorificValue ?? default(decimal)), 4);

                // The corrected SFOC is stored under the SpecificFuelOilConsumptionConsumption
                // key. The raw SpecificFuelOilConsumption is saved separately under the SFOC key
                // further down, so both values are kept.
                SetParameterSave(pecificFuelOilConsumptionValue, MonthlyPerformanceEngineParameters.SpecificFuelOilConsumptionConsumption.GetKeyValue<MonthlyPerformanceEngineParameters>());

                // From here on, each input property is paired with the key it is saved under,
                // purely by its position in the call. Swapping two keys would store each value
                // under the other's parameter, with no compile error when the value types match.
                SetParameterSave(TotalEffectivePower, MonthlyPerformanceEngineParameters.EffectivePower.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(TotalRunningHours, MonthlyPerformanceEngineParameters.TotalRunningHours.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(MeasuringPeriod, MonthlyPerformanceEngineParameters.MeasuringPeriod.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // Several property names differ from their key names: EngineRPM goes under
                // RPMEngine, RevolutionOfEngine under RevolutionsOfEngine and EngineDistance under
                // DistanceByEngine. The key, not the property name, decides which
                // EngineParameterId the value is tied to.
                SetParameterSave(EngineRPM, MonthlyPerformanceEngineParameters.RPMEngine.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(RevolutionOfEngine, MonthlyPerformanceEngineParameters.RevolutionsOfEngine.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(EngineDistance, MonthlyPerformanceEngineParameters.DistanceByEngine.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(LoadIndicator, MonthlyPerformanceEngineParameters.LoadIndicator.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(ShaftAltLoad, MonthlyPerformanceEngineParameters.ShaftAltLoad.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(ExhManifold, MonthlyPerformanceEngineParameters.ExhManifold.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // EconomiserPressure is saved under the EconomiserPressureDrop key, and
                // AverageFuelRack is saved two lines below under FuelRackAverage.
                SetParameterSave(EconomiserPressure, MonthlyPerformanceEngineParameters.EconomiserPressureDrop.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(VitPressure, MonthlyPerformanceEngineParameters.VITPressure.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(AverageFuelRack, MonthlyPerformanceEngineParameters.FuelRackAverage.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(SWTemp, MonthlyPerformanceEngineParameters.SWTemp.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(ERTemp, MonthlyPerformanceEngineParameters.ERTemp.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // Cylinder oil consumption and its specific form come from two separate properties
                // with their own keys. Neither value is computed from the other in this method.
                SetParameterSave(CylinderOilConsump, MonthlyPerformanceEngineParameters.CylOilConsump.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(SpecficCylOilConsumption, MonthlyPerformanceEngineParameters.SpecficCylOilConsumption.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(LOPressure, MonthlyPerformanceEngineParameters.LOPressure.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // FWPressure is stored under JCFWPressure. FWTempOutlet and FWTempInlet further
                // down go under JCWTempOutlet and JCWTempInlet, so the fresh-water names map to
                // the jacket-cooling keys.
                SetParameterSave(FWPressure, MonthlyPerformanceEngineParameters.JCFWPressure.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(ScavAirPressure, MonthlyPerformanceEngineParameters.ScavAirPressure.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(LOTempOutlet, MonthlyPerformanceEngineParameters.LOTempOutlet.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(LOTempInlet, MonthlyPerformanceEngineParameters.LOTempInlet.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(FWTempOutlet, MonthlyPerformanceEngineParameters.JCWTempOutlet.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(FWTempInlet, MonthlyPerformanceEngineParameters.JCWTempInlet.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(ScavAirTemp, MonthlyPerformanceEngineParameters.ScavAirTemp.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(TorsionMeterPower, MonthlyPerformanceEngineParameters.TorsionMeterPower.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // TotalIndicativePower is saved under IndicativePower, just as TotalEffectivePower
                // was saved under EffectivePower at the top of this list.
                SetParameterSave(TotalIndicativePower, MonthlyPerformanceEngineParameters.IndicativePower.GetKeyValue<MonthlyPerformanceEngineParameters>());
                SetParameterSave(FuelPumpIndex, MonthlyPerformanceEngineParameters.FuelPumpIndex.GetKeyValue<MonthlyPerformanceEngineParameters>());
                // Keys from several enumerations (EngineFuelConsumptionParameter,
                // EngineCylinderParameterDetail, EnginePerformanceDetailsParameter,
                // HydraulicSystem) go into the same EngineParameterId column. Their key values
                // must not overlap with each other or with MonthlyPerformanceEngineParameters.
                SetParameterSave(StartMassFlowMeterReading, EngineFuelConsumptionParameter.StartMassFlow.GetKeyValue<EngineFuelConsumptionParameter>());
                // The start and end readings for both the mass flow meter and the revolution
                // counter are saved on every call, whichever measuring method was selected above,
                // as four separate readings.
                SetParameterSave(EndMassFlowMeterReading, EngineFuelConsumptionParameter.EndMassFlow.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(StartRevolutionCounterReading, EngineFuelConsumptionParameter.StartRevolution.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(EndRevolutionCounterReading, EngineFuelConsumptionParameter.EndRevolution.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(SpecificFuelOilConsumption, EngineFuelConsumptionParameter.SFOC.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelOilConsumption, EngineFuelConsumptionParameter.FuelCons.GetKeyValue<EngineFuelConsumptionParameter>());
                // Fuel oil consumption is saved twice, under FuelCons and FuelConsMT, from two
                // separate properties. This method derives neither one from the other.
                SetParameterSave(FuelOilConsumptionMT, EngineFuelConsumptionParameter.FuelConsMT.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelOilDensity, EngineFuelConsumptionParameter.DensityOfFuelOil.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelOilTemprature, EngineFuelConsumptionParameter.FOTemp.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(SulphurContentOfFuel, EngineFuelConsumptionParameter.SulphurContentOfFuel.GetKeyValue<EngineFuelConsumptionParameter>());
                // LowerCalorificValue is saved here under LCV and is also the second input to the
                // corrected SFOC computed above. A change to it, or to SpecificFuelOilConsumption,
                // therefore changes two stored readings.
                SetParameterSave(LowerCalorificValue, EngineFuelConsumptionParameter.LCV.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(Viscosity, EngineFuelConsumptionParameter.Viscosity.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelOilPressure, EngineFuelConsumptionParameter.FuelOilPressure.GetKeyValue<EngineFuelConsumptionParameter>());
                // The gas supply and return values, and the diesel and gas fuel indexes that
                // follow, are saved on every call with their own keys, regardless of which fuel
                // type is selected.
                SetParameterSave(GasSupplySetPoint, EngineFuelConsumptionParameter.GasSupplySetPoint.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(GasSupplySVTLFSS, EngineFuelConsumptionParameter.GasSupplySVTLFSS.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(GasReturnRVT, EngineFuelConsumptionParameter.GasReturnRVT.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(GasSupplySVTEngine, EngineFuelConsumptionParameter.GasSupplySVTEngine.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(GasSupplyDifferentialSCVT, EngineFuelConsumptionParameter.GasSupplyDifferentialSCVT.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelIndexDiesel, EngineFuelConsumptionParameter.FuelIndexDiesel.GetKeyValue<EngineFuelConsumptionParameter>());
                SetParameterSave(FuelIndexGas, EngineFuelConsumptionParameter.FuelIndexGas.GetKeyValue<EngineFuelConsumptionParameter>());
                // The cylinder oil density, cylinder constant and spring constant use
                // EngineCylinderParameterDetail keys. SpringConstant is stored under the ValueOfK
                // key.
                SetParameterSave(CylinderOilDensity, EngineCylinderParameterDetail.CylinderOilDensity.GetKeyValue<EngineCylinderParameterDetail>());
                SetParameterSave(CylinderConstant, EngineCylinderParameterDetail.CylinderConstant.GetKeyValue<EngineCylinderParameterDetail>());
                SetParameterSave(SpringConstant, EngineCylinderParameterDetail.ValueOfK.GetKeyValue<EngineCylinderParameterDetail>());
                // Restricted MCR power and speed are keyed by EnginePerformanceDetailsParameter,
                // the same enumeration that supplies the EEXIInstalled key used further down.
                SetParameterSave(RestrictedMCRPower, EnginePerformanceDetailsParameter.RestrictedMCRPower.GetKeyValue<EnginePerformanceDetailsParameter>());
                SetParameterSave(RestrictedMCRSpeed, EnginePerformanceDetailsParameter.RestrictedMCRSpeed.GetKeyValue<EnginePerformanceDetailsParameter>());
                // The hydraulic pressure and the five swash plate positions are keyed by
                // HydraulicSystem. Each position has its own key, so each one becomes a separate
                // reading.
                SetParameterSave(HydraulicSystemPressure, HydraulicSystem.HydraulicSystemPressure.GetKeyValue<HydraulicSystem>());
                SetParameterSave(HPSSwashPlatePosition1, HydraulicSystem.HPSSwashPlatePosition1.GetKeyValue<HydraulicSystem>());
                SetParameterSave(HPSSwashPlatePosition2, HydraulicSystem.HPSSwashPlatePosition2.GetKeyValue<HydraulicSystem>());
                SetParameterSave(HPSSwashPlatePosition3, HydraulicSystem.HPSSwashPlatePosition3.GetKeyValue<HydraulicSystem>());
                SetParameterSave(HPSSwashPlatePosition4, HydraulicSystem.HPSSwashPlatePosition4.GetKeyValue<HydraulicSystem>());
                SetParameterSave(HPSSwashPlatePosition5, HydraulicSystem.HPSSwashPlatePosition5.GetKeyValue<HydraulicSystem>());
            }

            // The fuel and oil selections store their chosen id in MPSSourceId instead of a
            // numeric value. If a selection is cleared, an existing row is set to null, but no new
            // row is created for an empty selection.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineFuelConsumptionParameter.FuelType.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                // Each selection block below has the same shape. Any chooses between updating and
                // adding, FirstOrDefault picks the first row with the matching key and engine, and
                // the add branch runs only when there is a real selection.
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineFuelConsumptionParameter.FuelType.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // A null selection or an empty PlkId stores null.
                    item.MPSSourceId = SelectedFuelType != null && !string.IsNullOrEmpty(SelectedFuelType.PlkId) ? SelectedFuelType.PlkId : null;
                }
            }
            else if (SelectedFuelType != null && !string.IsNullOrEmpty(SelectedFuelType.PlkId))
            {

                // Besides the key pair and Deleted, the added row sets only MPSSourceId. Its other
                // fields stay as the VesPerformanceEngineReading constructor leaves them.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EngineFuelConsumptionParameter.FuelType.GetKeyValue<EngineFuelConsumptionParameter>(),
                    MPSSourceId = SelectedFuelType.PlkId
                });
            }

            // The grade is saved independently of the fuel type, from a different property.
            // Clearing one selection leaves the other selection's row as it was.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineFuelConsumptionParameter.GradeType.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineFuelConsumptionParameter.GradeType.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // The grade is identified by Identifier, not PlkId. An empty Identifier counts
                    // as no selection.
                    item.MPSSourceId = SelectedGradeType != null && !string.IsNullOrEmpty(SelectedGradeType.Identifier) ? SelectedGradeType.Identifier : null;
                }
            }
            else if (SelectedGradeType != null && !string.IsNullOrEmpty(SelectedGradeType.Identifier))
            {

                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EngineFuelConsumptionParameter.GradeType.GetKeyValue<EngineFuelConsumptionParameter>(),
                    MPSSourceId = SelectedGradeType.Identifier
                });
            }

            // Unlike the string-id selections, the brand block tests BrandId > 0 in both branches.
            // The two conditions must stay the same so that adding and updating agree on what
            // counts as a chosen brand.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilBrand.GetKeyValue<EngineCylinderParameterDetail>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilBrand.GetKeyValue<EngineCylinderParameterDetail>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // The brand id is an integer stored as a string, for example 12 becomes "12".
                    // A BrandId of zero or below counts as no brand and stores null.
                    item.MPSSourceId = SelectedCylinderOilBrandType != null && SelectedCylinderOilBrandType.BrandId > 0 ? SelectedCylinderOilBrandType.BrandId.ToString() : null;
                }
            }
            else if (SelectedCylinderOilBrandType != null && SelectedCylinderOilBrandType.BrandId > 0)
            {
                // The added row uses the same BrandId.ToString() conversion as the update branch,
                // so an updated row and a newly added row hold the same text for the same brand.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EngineCylinderParameterDetail.CylinderOilBrand.GetKeyValue<EngineCylinderParameterDetail>(),
                    MPSSourceId = SelectedCylinderOilBrandType.BrandId.ToString()
                });
            }

            // The cylinder oil grade shares the EngineCylinderParameterDetail enumeration with the
            // brand, but its id is the string Identifier rather than a number.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilGrade.GetKeyValue<EngineCylinderParameterDetail>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilGrade.GetKeyValue<EngineCylinderParameterDetail>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // An empty Identifier counts as no grade and stores null.
                    item.MPSSourceId = SelectedCylinderOilGradeType != null && !string.IsNullOrEmpty(SelectedCylinderOilGradeType.Identifier) ? SelectedCylinderOilGradeType.Identifier : null;
                }
            }
            else if (SelectedCylinderOilGradeType != null && !string.IsNullOrEmpty(SelectedCylinderOilGradeType.Identifier))
            {

                // A grade is added only when its Identifier is non-empty, matching the test the
                // update branch uses to decide between the Identifier and null.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EngineCylinderParameterDetail.CylinderOilGrade.GetKeyValue<EngineCylinderParameterDetail>(),
                    MPSSourceId = SelectedCylinderOilGradeType.Identifier
                });
            }

            // The emission-limit choice is stored as a bit in MPEValueBit rather than in
            // MPSSourceId.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnginePerformanceDetailsParameter.EEXIInstalled.GetKeyValue<EnginePerformanceDetailsParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EnginePerformanceDetailsParameter.EEXIInstalled.GetKeyValue<EnginePerformanceDetailsParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // Only the Yes option is stored. Choosing No, or choosing neither, writes
                    // false to an existing row.
                    item.MPEValueBit = IsEEXISHaPoLiInstalledYes;
                }
            }
            else if (IsEEXISHaPoLiInstalledYes || IsEEXISHaPoLiInstalledNo)
            {

                // A new row is added as soon as either option has been chosen, so choosing No
                // creates a row with MPEValueBit false. For example, Yes gives true, No gives
                // false, and choosing neither adds nothing.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EnginePerformanceDetailsParameter.EEXIInstalled.GetKeyValue<EnginePerformanceDetailsParameter>(),
                    MPEValueBit = IsEEXISHaPoLiInstalledYes
                });
            }

            // Tier standard shares the EngineFuelConsumptionParameter enumeration with the fuel
            // type and grade keys. Its TierStandard key must differ from theirs, or these lookups
            // would find each other's rows.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineFuelConsumptionParameter.TierStandard.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                VesPerformanceEngineReading item = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineFuelConsumptionParameter.TierStandard.GetKeyValue<EngineFuelConsumptionParameter>() && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (item != null)
                {
                    // The tier standard is identified by AttributeId. An empty AttributeId counts
                    // as no selection and stores null.
                    item.MPSSourceId = SelectedTierStandard != null && !string.IsNullOrEmpty(SelectedTierStandard.AttributeId) ? SelectedTierStandard.AttributeId : null;
                }
            }
            else if (SelectedTierStandard != null && !string.IsNullOrEmpty(SelectedTierStandard.AttributeId))
            {

                // This is the last engine reading. The component sections below work on separate
                // lists of the entity and do not read or change VesPerformanceEngineReadings.
                MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                {
                    Deleted = false,
                    PtrId = EngineDetail.Entity.VesselParticularId,
                    EngineParameterId = EngineFuelConsumptionParameter.TierStandard.GetKeyValue<EngineFuelConsumptionParameter>(),
                    MPSSourceId = SelectedTierStandard.AttributeId
                });
            }


            #endregion

            #region Cylinder

            // Cylinder rows with a CylinderId already exist on the entity. Rows without one are
            // new and are copied into fresh entities below.
            if (CylinderList != null && CylinderList.Any())
            {
                // Rows whose Entity is null are filtered out of both the existing-row pass and the
                // new-row copy below, so they are never written. When every row lacks a
                // CylinderId, this pass is skipped and only the new-row copy runs.
                if (CylinderList.Any(x => x.Entity != null && x.Entity.CylinderId != null))
                {
                    // The list is materialised before the loop so that the source collection is
                    // not enumerated again for each row.
                    List<VesPerformanceCylinderViewModel> items = CylinderList.Where(x => x.Entity != null && x.Entity.CylinderId != null).ToList();
                    foreach (VesPerformanceCylinderViewModel VesPerformanceCylinderViewModel in items)
                    {
                        if (VesPerformanceCylinderViewModel.Entity != null)
                        {
                            // Existing cylinders are matched by CylinderId alone, without PtrId,
                            // unlike the engine readings, which match on the parameter key and the
                            // engine together.
                            VesPerformanceCylinder item = MonthlyPerformance.Entity.VesPerformanceCylinders.FirstOrDefault(x => x.CylinderId == VesPerformanceCylinderViewModel.Entity.CylinderId);
                            if (item != null)
                            {
                                item = VesPerformanceCylinderViewModel.Entity;
                            }
                        }
                    }
                }
                // New cylinders get PtrId from this engine and Deleted set to false.
                // LengthOfDiagram and MeanEffectivePressure are read from the row view model,
                // while every other field is read from its Entity.
                List<VesPerformanceCylinder> VesPerformanceCylindersCollection = new List<VesPerformanceCylinder>(CylinderList.Where(x => x.Entity != null && x.Entity.CylinderId == null)
                                        .Select(x => new VesPerformanceCylinder
                                        {
                                            Deleted = false,
                                            PtrId = EngineDetail.Entity.VesselParticularId,
                                            MaxPressure = x.Entity.MaxPressure,
                                            CompPressure = x.Entity.CompPressure,
                                            AreaOfDiagram = x.Entity.AreaOfDiagram,
                                            LengthOfDiagram = x.LengthOfDiagram,
                                            IndicativePressure = x.Entity.IndicativePressure,
                                            IndicativePower = x.Entity.IndicativePower,
                                            ExhaustGasTemperature = x.Entity.ExhaustGasTemperature,
                                            FuelRack = x.Entity.FuelRack,
                                            MeanEffectivePower = x.Entity.MeanEffectivePower,
                                            MeanEffectivePressure = x.MeanEffectivePressure,
                                            CylinderVITIndex = x.Entity.CylinderVITIndex,
                                            CylinderNumber = x.Entity.CylinderNumber,
                                            MFIOffset = x.Entity.MFIOffset,
                                            PFIOffset = x.Entity.PFIOffset
                                        }));
                // Nothing is written to the entity when there are no new cylinder rows.
                if (VesPerformanceCylindersCollection.Any())
                {
                    // New rows are appended to a non-empty list. A null or empty list is replaced
                    // outright by the new collection.
                    if (MonthlyPerformance.Entity.VesPerformanceCylinders != null && MonthlyPerformance.Entity.VesPerformanceCylinders.Any())
                    {
                        // The List constructor above has already run the Select once, so the new
                        // entities exist before they are appended. For example, 4 existing
                        // cylinder rows plus 2 new ones give 6 rows, with the new two last.
                        MonthlyPerformance.Entity.VesPerformanceCylinders.AddRange(VesPerformanceCylindersCollection);
                    }
                    else
                    {
                        // The entity now refers to this same List instance rather than to a copy
                        // of it.
                        MonthlyPerformance.Entity.VesPerformanceCylinders = VesPerformanceCylindersCollection;
                    }
                }

            }
            #endregion
            #region TurboCharger

            // Turbocharger rows follow the same rule as cylinders: a row with a TurboChargerId
            // already exists, and a row without one is new.
            if (TurboChargerList != null && TurboChargerList.Any())
            {
                // As with cylinders, only rows whose Entity is not null take part, and a non-null
                // TurboChargerId sends a row to this existing-row pass.
                if (TurboChargerList.Any(x => x.Entity != null && x.Entity.TurboChargerId != null))
                {
                    List<VesPerformanceTurboChargerViewModel> items = TurboChargerList.Where(x => x.Entity != null && x.Entity.TurboChargerId != null).ToList();
                    foreach (VesPerformanceTurboChargerViewModel VesPerformanceTurboChargerViewModel in items)
                    {
                        if (VesPerformanceTurboChargerViewModel.Entity != null)
                        {
                            // Existing turbochargers are matched by TurboChargerId only. PtrId is
                            // not compared.
                            VesPerformanceTurboCharger item = MonthlyPerformance.Entity.VesPerformanceTurboChargers.FirstOrDefault(x => x.TurboChargerId == VesPerformanceTurboChargerViewModel.Entity.TurboChargerId);
                            if (item != null)
                            {
                                item = VesPerformanceTurboChargerViewModel.Entity;
                            }
                        }
                    }
                }
                // BlowerInletTemp comes from the row view model. InletValue, OutletValue and
                // RevolutionPerMinute come from its Entity.
                List<VesPerformanceTurboCharger> TurboChargerCollection = new List<VesPerformanceTurboCharger>(TurboChargerList.Where(x => x.Entity != null && x.Entity.TurboChargerId == null)
                                        .Select(x => new VesPerformanceTurboCharger
                                        {
                                            Deleted = false,
                                            PtrId = EngineDetail.Entity.VesselParticularId,
                                            InletValue = x.Entity.InletValue,
                                            OutletValue = x.Entity.OutletValue,
                                            RevolutionPerMinute = x.Entity.RevolutionPerMinute,
                                            BlowerInletTemp = x.BlowerInletTemp
                                        }));
                if (TurboChargerCollection.Any())
                {
                    // A non-empty list is extended. A null or empty list is replaced by the new
                    // collection.
                    if (MonthlyPerformance.Entity.VesPerformanceTurboChargers != null && MonthlyPerformance.Entity.VesPerformanceTurboChargers.Any())
                    {
                        // For example, 2 existing turbocharger rows plus 1 new row give a list of
                        // 3, with the new row last.
                        MonthlyPerformance.Entity.VesPerformanceTurboChargers.AddRange(TurboChargerCollection);
                    }
                    else
                    {
                        // The entity now refers to the list built above, which holds only the new
                        // rows.
                        MonthlyPerformance.Entity.VesPerformanceTurboChargers = TurboChargerCollection;
                    }
                }

            }
            #endregion

            #region AirCooler

            // Air cooler rows are split into existing and new rows by AirCoolerId.
            if (AirCoolerList != null && AirCoolerList.Any())
            {
                // This existing-row test reads Entity.AirCoolerId, while the new-row filter below
                // reads the view model's AirCoolerId. If those two values differ, a row can fall
                // into both passes or into neither.
                if (AirCoolerList.Any(x => x.Entity != null && x.Entity.AirCoolerId != null))
                {
                    List<VesPerformanceAirCoolerViewModel> items = AirCoolerList.Where(x => x.Entity != null && x.Entity.AirCoolerId != null).ToList();
                    foreach (VesPerformanceAirCoolerViewModel VesPerformanceAirCoolerViewModel in items)
                    {
                        if (VesPerformanceAirCoolerViewModel.Entity != null)
                        {
                            // Existing air coolers are matched by AirCoolerId only, with no PtrId
                            // check.
                            VesPerformanceAirCooler item = MonthlyPerformance.Entity.VesPerformanceAirCoolers.FirstOrDefault(x => x.AirCoolerId == VesPerformanceAirCoolerViewModel.Entity.AirCoolerId);
                            if (item != null)
                            {
                                item = VesPerformanceAirCoolerViewModel.Entity;
                            }
                        }
                    }
                }
                // A row counts as new here when the view model's own AirCoolerId is null, and
                // every copied field is read from the row view model rather than its Entity.
                List<VesPerformanceAirCooler> VesPerformanceAirCoolerCollection = new List<VesPerformanceAirCooler>(AirCoolerList.Where(x => x.Entity != null && x.AirCoolerId == null)
                                        .Select(x => new VesPerformanceAirCooler
                                        {
                                            Deleted = false,
                                            PtrId = EngineDetail.Entity.VesselParticularId,
                                            WaterLevel = x.WaterLevel,
                                            PressureDrop = x.PressureDrop,
                                            EACAirInletTemp = x.EACAirInletTemp,
                                            EACAirOutletTemp = x.EACAirOutletTemp,
                                            EACInletTemp = x.EACInletTemp,
                                            EACOutletTemp = x.EACOutletTemp
                                        }));
                if (VesPerformanceAirCoolerCollection.Any())
                {
                    // A non-empty list is extended. A null or empty list is replaced by the new
                    // collection.
                    if (MonthlyPerformance.Entity.VesPerformanceAirCoolers != null && MonthlyPerformance.Entity.VesPerformanceAirCoolers.Any())
                    {
                        // New air coolers are placed after the rows already on the entity, so rows
                        // added by earlier saves stay in front.
                        MonthlyPerformance.Entity.VesPerformanceAirCoolers.AddRange(VesPerformanceAirCoolerCollection);
                    }
                    else
                    {
                        // The new collection becomes the entity's air cooler list by reference,
                        // replacing a null or empty list.
                        MonthlyPerformance.Entity.VesPerformanceAirCoolers = VesPerformanceAirCoolerCollection;
                    }
                }

            }
            #endregion
        }
    }
}
