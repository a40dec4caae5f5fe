/*
 * Loads one engine's saved monthly performance readings into this sub-tab's bindable state.
 * SetEngineDetails reads the flat engine readings into scalar backing fields through
 * SetEngineDetailsParameters, raising a change notification after each one. It then decides EEXI
 * status, tier standard and fuel consumption mode from specific readings, and finally builds child
 * view models for cylinders, turbochargers and air coolers. Every lookup is narrowed to rows whose
 * PtrId equals EngineDetail.Entity.VesselParticularId, so only readings of the engine shown in
 * this tab are used.
 */
#region References

using CefSharp.Wpf;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Win32;
using Patagames.Pdf.Net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;

using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;

using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Contracts;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
	public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
	{
		/// <summary>
		/// Fills this engine's values from MonthlyPerformance.Entity. The scalar block must run
		/// before the cylinder block, because cylinders copy _isCalculateIndicativePressure, which
		/// is set near the end of the scalar block. Each child block replaces its list only when
		/// the entity holds at least one row of that kind; otherwise the list keeps whatever it
		/// held before.
		/// </summary>
		private void SetEngineDetails()
		{
			// With no engine readings, none of the scalar fields, flags or the selected tier
			// standard are touched here, so they keep their previous values.
			if (MonthlyPerformance.Entity.VesPerformanceEngineReadings != null && MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any())
			{
				// Each value is written to the backing field and then announced with
				// RaisePropertyChanged, so the property setters are not run while loading. A
				// parameter that SetEngineDetailsParameters returns as null is shown as 0.
				_totalRunningHours = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.TotalRunningHours)) ?? 0;
				RaisePropertyChanged(() => TotalRunningHours);

				_measuringPeriod = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.MeasuringPeriod)) ?? 0;
				RaisePropertyChanged(() => MeasuringPeriod);

				_engineRPM = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.RPMEngine)) ?? 0;
				RaisePropertyChanged(() => EngineRPM);

				_revolutionOfEngine = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.RevolutionsOfEngine)) ?? 0;
				RaisePropertyChanged(() => RevolutionOfEngine);

				_engineDistance = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.DistanceByEngine)) ?? 0;
				RaisePropertyChanged(() => EngineDistance);

				_loadIndicator = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.LoadIndicator)) ?? 0;
				RaisePropertyChanged(() => LoadIndicator);

				_shaftAltLoad = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ShaftAltLoad)) ?? 0;
				RaisePropertyChanged(() => ShaftAltLoad);

				_exhManifold = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ExhManifold)) ?? 0;
				RaisePropertyChanged(() => ExhManifold);

				_economiserPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.EconomiserPressureDrop)) ?? 0;
				RaisePropertyChanged(() => EconomiserPressure);

				_vitPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.VITPressure)) ?? 0;
				RaisePropertyChanged(() => VitPressure);

				_sWTemp = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.SWTemp)) ?? 0;
				RaisePropertyChanged(() => SWTemp);

				_eRTemp = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ERTemp)) ?? 0;
				RaisePropertyChanged(() => ERTemp);

				_cylinderOilConsump = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.CylOilConsump)) ?? 0;
				RaisePropertyChanged(() => CylinderOilConsump);

				_specficCylOilConsumption = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.SpecficCylOilConsumption)) ?? 0;
				RaisePropertyChanged(() => SpecficCylOilConsumption);

				_lOPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.LOPressure)) ?? 0;
				RaisePropertyChanged(() => LOPressure);

				_fWPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.JCFWPressure)) ?? 0;
				RaisePropertyChanged(() => FWPressure);

				_scavAirPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ScavAirPressure)) ?? 0;
				RaisePropertyChanged(() => ScavAirPressure);

				_lOTempOutlet = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.LOTempOutlet)) ?? 0;
				RaisePropertyChanged(() => LOTempOutlet);

				_lOTempInlet = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.LOTempInlet)) ?? 0;
				RaisePropertyChanged(() => LOTempInlet);

				_fWTempOutlet = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.JCWTempOutlet)) ?? 0;
				RaisePropertyChanged(() => FWTempOutlet);

				_fWTempInlet = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.JCWTempInlet)) ?? 0;
				RaisePropertyChanged(() => FWTempInlet);

				_scavAirTemp = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ScavAirTemp)) ?? 0;
				RaisePropertyChanged(() => ScavAirTemp);

				_torsionMeterPower = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.TorsionMeterPower)) ?? 0;
				RaisePropertyChanged(() => TorsionMeterPower);

				_totalIndicativePower = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.IndicativePower)) ?? 0;
				RaisePropertyChanged(() => TotalIndicativePower);

				_fuelPumpIndex = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.FuelPumpIndex)) ?? 0;
				RaisePropertyChanged(() => FuelPumpIndex);
				#region FuelConsumptionParameters
				// Same pattern for the fuel consumption inputs; which of these the user must fill
				// depends on the fuel consumption mode chosen below.
				_startMassFlowMeterReading = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.StartMassFlow)) ?? 0;
				RaisePropertyChanged(() => StartMassFlowMeterReading);

				_endMassFlowMeterReading = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.EndMassFlow)) ?? 0;
				RaisePropertyChanged(() => EndMassFlowMeterReading);

				_startRevolutionCounterReading = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.StartRevolution)) ?? 0;
				RaisePropertyChanged(() => StartRevolutionCounterReading);

				_endRevolutionCounterReading = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.EndRevolution)) ?? 0;
				RaisePropertyChanged(() => EndRevolutionCounterReading);

				_specificFuelOilConsumption = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.SFOC)) ?? 0;
				RaisePropertyChanged(() => SpecificFuelOilConsumption);

				_fuelOilConsumption = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FuelCons)) ?? 0;
				RaisePropertyChanged(() => FuelOilConsumption);

				_fuelOilConsumptionMT = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FuelConsMT)) ?? 0;
				RaisePropertyChanged(() => FuelOilConsumptionMT);

				_fuelOilDensity = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.DensityOfFuelOil)) ?? 0;
				RaisePropertyChanged(() => FuelOilDensity);

				_fuelOilTemprature = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FOTemp)) ?? 0;
				RaisePropertyChanged(() => FuelOilTemprature);

				_sulphurContentOfFuel = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.SulphurContentOfFuel)) ?? 0;
				RaisePropertyChanged(() => SulphurContentOfFuel);

				_lowerCalorificValue = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.LCV)) ?? 0;
				RaisePropertyChanged(() => LowerCalorificValue);

				_viscosity = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.Viscosity)) ?? 0;
				RaisePropertyChanged(() => Viscosity);

				_fuelOilPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FuelOilPressure)) ?? 0;
				RaisePropertyChanged(() => FuelOilPressure);

				_gasSupplySetPoint = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.GasSupplySetPoint)) ?? 0;
				RaisePropertyChanged(() => GasSupplySetPoint);

				_gasSupplySVTLFSS = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.GasSupplySVTLFSS)) ?? 0;
				RaisePropertyChanged(() => GasSupplySVTLFSS);

				_gasReturnRVT = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.GasReturnRVT)) ?? 0;
				RaisePropertyChanged(() => GasReturnRVT);

				_gasSupplySVTEngine = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.GasSupplySVTEngine)) ?? 0;
				RaisePropertyChanged(() => GasSupplySVTEngine);

				_gasSupplyDifferentialSCVT = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.GasSupplyDifferentialSCVT)) ?? 0;
				RaisePropertyChanged(() => GasSupplyDifferentialSCVT);

				_fuelIndexDiesel = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FuelIndexDiesel)) ?? 0;
				RaisePropertyChanged(() => FuelIndexDiesel);

				_fuelIndexGas = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.FuelIndexGas)) ?? 0;
				RaisePropertyChanged(() => FuelIndexGas);
				#endregion
				#region Cylinder Component parameters

				// Cylinder-wide constants; missing ones become 0 like the other readings.
				_cylinderOilDensity = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineCylinderParameterDetail.CylinderOilDensity)) ?? 0;
				RaisePropertyChanged(() => CylinderOilDensity);

				_cylinderConstant = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineCylinderParameterDetail.CylinderConstant)) ?? 0;
				RaisePropertyChanged(() => CylinderConstant);


				// Unlike every other reading, a missing spring constant stays null instead of
				// becoming 0. The null is what tells the check further down that indicative
				// pressure cannot be calculated.
				_springConstant = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EngineCylinderParameterDetail.ValueOfK)) ?? default(decimal?);
				RaisePropertyChanged(() => SpringConstant);

				#endregion
				#region engine performance parameters
				// Restricted MCR power and speed default to 0 when no reading exists.
				_restrictedMCRPower = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EnginePerformanceDetailsParameter.RestrictedMCRPower)) ?? 0;
				RaisePropertyChanged(() => RestrictedMCRPower);

				_restrictedMCRSpeed = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(EnginePerformanceDetailsParameter.RestrictedMCRSpeed)) ?? 0;
				RaisePropertyChanged(() => RestrictedMCRSpeed);
				#endregion
				#region Hydraulic system parameters
				// Hydraulic pressure and the five swash plate positions are each read separately,
				// each defaulting to 0.
				_hydraulicSystemPressure = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HydraulicSystemPressure)) ?? 0;
				RaisePropertyChanged(() => HydraulicSystemPressure);

				_hPSSwashPlatePosition1 = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HPSSwashPlatePosition1)) ?? 0;
				RaisePropertyChanged(() => HPSSwashPlatePosition1);

				_hPSSwashPlatePosition2 = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HPSSwashPlatePosition2)) ?? 0;
				RaisePropertyChanged(() => HPSSwashPlatePosition2);

				_hPSSwashPlatePosition3 = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HPSSwashPlatePosition3)) ?? 0;
				RaisePropertyChanged(() => HPSSwashPlatePosition3);

				_hPSSwashPlatePosition4 = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HPSSwashPlatePosition4)) ?? 0;
				RaisePropertyChanged(() => HPSSwashPlatePosition4);

				_hPSSwashPlatePosition5 = SetEngineDetailsParameters(EnumsHelper.GetKeyValue(HydraulicSystem.HPSSwashPlatePosition5)) ?? 0;
				RaisePropertyChanged(() => HPSSwashPlatePosition5);

				#endregion


				// The EEXI flag is applied only when a reading for it exists for this engine;
				// otherwise the three EEXI properties are left unchanged.
				if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnumsHelper.GetKeyValue(EnginePerformanceDetailsParameter.EEXIInstalled) && x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					// The same predicate as the Any check above, so FirstOrDefault here always
					// finds a row. MPEValueBit can be null.
					var eexiInstalled = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EnumsHelper.GetKeyValue(EnginePerformanceDetailsParameter.EEXIInstalled) && x.PtrId == EngineDetail.Entity.VesselParticularId).MPEValueBit;
					// Assigned through the property, so its setter runs, unlike the Yes and No
					// fields below.
					IsEEXISHaPoLiInstalled = eexiInstalled;

					// The Yes and No radio flags are kept opposite to each other. A null stored
					// value counts as false: Yes becomes false and No becomes true.
					_isEEXISHaPoLiInstalledYes = eexiInstalled.GetValueOrDefault();
					RaisePropertyChanged(() => IsEEXISHaPoLiInstalledYes);

					_isEEXISHaPoLiInstalledNo = !eexiInstalled.GetValueOrDefault();
					RaisePropertyChanged(() => IsEEXISHaPoLiInstalledNo);
				}

				// The tier standard is applied only when a reading exists for this engine and the
				// TierStandards list has been loaded.
				if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.TierStandard) && x.PtrId == EngineDetail.Entity.VesselParticularId) && TierStandards != null)
				{
					// MPSSourceId holds the chosen attribute's id rather than a numeric value.
					var tierStandardId = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EnumsHelper.GetKeyValue(EngineFuelConsumptionParameter.TierStandard) && x.PtrId == EngineDetail.Entity.VesselParticularId).MPSSourceId;
					// If no entry in TierStandards has a matching AttributeId, the selection
					// becomes null.
					_selectedTierStandard = TierStandards.FirstOrDefault(x => x.AttributeId == tierStandardId);
					RaisePropertyChanged(() => SelectedTierStandard);
				}

				// Uses the spring constant kept nullable above. Any stored value, even 0, turns
				// indicative pressure calculation on; only a missing reading turns it off.
				_isCalculateIndicativePressure = _springConstant != null ? true : false;
				RaisePropertyChanged(() => IsCalculateIndicativePressure);

				// The fuel consumption mode is picked in a fixed order: mass flow meter, then
				// revolution counter, then direct fuel consumption. The first match wins, so if
				// readings for several modes exist, only one flag is set and only its validation
				// is created. If none matches, no flag is set and no validation is created here.
				if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.FuelConsumptionParameter) && x.EngineParameterValueId == EnumsHelper.GetKeyValue(FuelConsumption.MassFlowMeter) && x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					_isMassFlowMeter = true;
					CreateMassFlowValidation();
					RaisePropertyChanged(() => IsMassFlowMeter);
				}
				else if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.FuelConsumptionParameter) && x.EngineParameterValueId == EnumsHelper.GetKeyValue(FuelConsumption.RevolutionCounter) && x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					// The revolution counter mode is checked only when no mass flow meter reading
					// exists for this engine.
					_isRevolutionCounter = true; 
					CreateRevolutionCounterValidation();
					RaisePropertyChanged(() => IsRevolutionCounter);
				}
				else if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.FuelConsumptionParameter) && x.EngineParameterValueId == EnumsHelper.GetKeyValue(FuelConsumption.FuelConsumption) && x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					// Direct fuel consumption is the last fallback; it is used only when neither
					// of the other two modes has a reading for this engine.
					_isFuelConsumption = true;
					CreateFuelConsumptionValidation();
					RaisePropertyChanged(() => IsFuelConsumption);
				}
			}

			// The list is rebuilt whenever the entity has cylinder rows, even if none of them
			// belong to this engine; in that case it ends up empty.
			if (MonthlyPerformance.Entity.VesPerformanceCylinders != null && MonthlyPerformance.Entity.VesPerformanceCylinders.Any())
			{
				CylinderList = new SpecialisedObservableCollection< VesPerformanceCylinderViewModel>();
				// Index counts only this engine's rows. For example, if rows 2, 4 and 5 of the
				// entity belong to this engine, they get Index 1, 2 and 3.
				var index = 1;
				foreach (var engineCylinderReading in MonthlyPerformance.Entity.VesPerformanceCylinders.Where(x => x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					// A missing CylinderNumber is written back onto the entity row itself, using
					// the same running index as the row's Index.
					if (!engineCylinderReading.CylinderNumber.HasValue)
					{
						engineCylinderReading.CylinderNumber = index;
					}
					// The third constructor argument is passed as false. The indicative pressure
					// flag is copied once at creation time, with null treated as false, so later
					// changes to the tab's flag do not reach these existing items.
					CylinderList.Add(new  VesPerformanceCylinderViewModel(engineCylinderReading, NavigationContext, false) { Index = index, IsCalculateIndicativePressure = _isCalculateIndicativePressure.GetValueOrDefault() });
					index++;
				}

				// Handlers are attached only after every cylinder has been added to the list, so
				// each later change recalculates over the complete set.
				CylinderList.ForEach(x => x.ValueChanged += OnCylinderValuesChanged);
				// Called once by hand so that derived cylinder values are computed right away,
				// without waiting for a cylinder to raise ValueChanged.
				OnCylinderValuesChanged();
				// Runs last, after the handlers are attached and the initial recalculation has
				// finished, so anything changed by that recalculation comes before this mark.
				CylinderList.ForEach(x => x.SetStartMarkDirty());
			}

			// Turbochargers follow the cylinder pattern: the list is rebuilt only when the entity
			// has turbocharger rows, and numbering starts at 1 and counts only this engine's rows.
			if (MonthlyPerformance.Entity.VesPerformanceTurboChargers != null && MonthlyPerformance.Entity.VesPerformanceTurboChargers.Any())
			{
				int index = 1;
				TurboChargerList = new SpecialisedObservableCollection< VesPerformanceTurboChargerViewModel>();
				// Each item is one turbocharger reading for this engine, even though the loop
				// variable's name mentions cylinders.
				foreach (var engineCylinderReading in MonthlyPerformance.Entity.VesPerformanceTurboChargers.Where(x => x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					TurboChargerList.Add(new VesPerformanceTurboChargerViewModel(engineCylinderReading, NavigationContext)
					{
						Index = index
					});
					index++;
				}
				// The handler is attached and then run once, so turbocharger-derived values are
				// ready as soon as loading ends.
				TurboChargerList.ForEach(x => x.ValueChanged += OnTurboChargerValuesChanged);
				OnTurboChargerValuesChanged();
			}

			// Air coolers are filtered and numbered from 1 in the same way as the turbochargers.
			if (MonthlyPerformance.Entity.VesPerformanceAirCoolers != null && MonthlyPerformance.Entity.VesPerformanceAirCoolers.Any())
			{
				var index = 1;
				AirCoolerList = new SpecialisedObservableCollection< VesPerformanceAirCoolerViewModel>();
				foreach (var airCooler in MonthlyPerformance.Entity.VesPerformanceAirCoolers.Where(x => x.PtrId == EngineDetail.Entity.VesselParticularId))
				{
					AirCoolerList.Add(new VesPerformanceAirCoolerViewModel(airCooler, NavigationContext) { Index = index });
					index++;
				}
				// Unlike the cylinder and turbocharger blocks, OnAirCoolerValuesChanged is not run
				// here. It first runs when an air cooler raises ValueChanged.
				AirCoolerList.ForEach(x => x.ValueChanged += OnAirCoolerValuesChanged);
			}
		}
	}
}
