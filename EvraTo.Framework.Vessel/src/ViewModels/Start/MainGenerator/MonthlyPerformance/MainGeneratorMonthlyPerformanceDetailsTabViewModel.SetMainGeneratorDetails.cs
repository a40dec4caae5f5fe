/*
 * Fills the monthly performance details tab from the record in SharedObject, keeping only the
 * readings, cylinders, turbochargers and air coolers whose PtrId equals SharedObject.PtrId. When
 * PtrId is set, it selects the matching generator, enters edit mode, awaits SetGeneratorDetails
 * and copies the start and end times. It then passes each engine reading to
 * SetMainGeneratorParameter for its parameter property and resolves the fuel type lookup before
 * the grade type lookup. It also rebuilds the three component collections and attaches change
 * handlers to them. Selections and times go to backing fields with explicit notifications, and
 * _isFirstTimeEdit is set only in the PtrId branch and cleared at the end.
 */
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using Enums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// Main Generator Monthly Performance Details Tab ViewModel.
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Work continues after several awaits (generator details, grade types), so a caller that
        /// needs every property and list filled must await this task, not just start it.
        /// </summary>
        private async Task SetMainGeneratorDetails()
        {
            // With no SharedObject nothing is loaded or cleared; only the _isFirstTimeEdit reset
            // at the end runs.
            if (SharedObject != null)
            {
                // A blank or whitespace PtrId skips generator selection, edit mode and the time
                // copy. The reading, cylinder, turbocharger and air cooler blocks below still run,
                // but their PtrId filters then compare against that blank value.
                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    // Writes the backing field and raises the notification by hand, so the
                    // SelectedGenerator setter logic does not run during load. If no generator
                    // matches PtrId, or the list is null or empty, this is null and the generator
                    // details are not loaded.
                    _selectedGenerator = GeneratorList != null && GeneratorList.Any() ? GeneratorList.Where(x => x.VesselParticularId.Equals(SharedObject.PtrId)).FirstOrDefault() : null;
                    // Needed because the backing field was written directly; without it, bindings
                    // would keep showing the previous generator.
                    RaisePropertyChanged(() => SelectedGenerator);
                    // Set through the property, unlike the selection and times, so whatever its
                    // setter does runs here.
                    IsInEditMode = true;
                    // Stays true through the awaits and list rebuilds below, so any code that
                    // reads it while this load is in progress sees true; it is cleared only at the
                    // method's end.
                    _isFirstTimeEdit = true;
                    // Generator details are loaded only when a generator was found; a null
                    // selection leaves them as they were.
                    if (_selectedGenerator != null)
                        await SetGeneratorDetails(_selectedGenerator.VesselParticularId);
                    // The times are copied after SetGeneratorDetails has completed, so the values
                    // from SharedObject are the ones left in these fields. Like the generator,
                    // they bypass the property setters.
                    _startTime = SharedObject.StartTime;
                    _endTime = SharedObject.EndTime;
                    // Raised for both times only after both fields are written, so a listener sees
                    // a consistent start and end pair.
                    RaisePropertyChanged(() => StartTime);
                    RaisePropertyChanged(() => EndTime);
                }
                // Each reading is matched by two conditions: the key that EnumsHelper.GetKeyValue
                // returns for the parameter's enum member, and the current PtrId.
                if (SharedObject.Entity.VesPerformanceEngineReadings != null && SharedObject.Entity.VesPerformanceEngineReadings.Any())
                {
                    // FirstOrDefault picks the first matching reading when duplicates exist. When
                    // none matches, SetMainGeneratorParameter receives null, so every property
                    // below is assigned on each load whether or not its reading is present.
                    this.RPMEngine =SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.RPMEngine) && x.PtrId == SharedObject.PtrId));
                    this.ScavAirPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.ScavAirPressure) && x.PtrId == SharedObject.PtrId));
                    this.LoInletTemperature = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.LoInletTemperature) && x.PtrId == SharedObject.PtrId));
                    this.LoOutletTemperature = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.LoOutletTemperature) && x.PtrId == SharedObject.PtrId));
                    this.FWPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FWPressure) && x.PtrId == SharedObject.PtrId));
                    this.FWInletTemperature = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FWInletTemperature) && x.PtrId == SharedObject.PtrId));
                    this.GovernorOutput = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GovernorOutput) && x.PtrId == SharedObject.PtrId));
                    this.EngineGeneratorRoomTemp = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.EngineGeneratorRoomTemp) && x.PtrId == SharedObject.PtrId));
                    this.SeaWaterTemp = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.SeaWaterTemp) && x.PtrId == SharedObject.PtrId));
                    this.LoPressureBar = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.LoPressureBar) && x.PtrId == SharedObject.PtrId));
                    // The property is FuelConsumption, but the enum member used for the lookup is
                    // FuelCons.
                    this.FuelConsumption = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelCons) && x.PtrId == SharedObject.PtrId));
                    this.FuelTemp = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelTemp) && x.PtrId == SharedObject.PtrId));
                    this.FuelViscosity = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelViscosity) && x.PtrId == SharedObject.PtrId));
                    this.SulphurContentofFuel = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.SulphurContentofFuel) && x.PtrId == SharedObject.PtrId));
                    this.LOCons = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.LOCons) && x.PtrId == SharedObject.PtrId));
                    // The SFOC and LCVofFuel values are taken from their stored readings like the
                    // rest and are not calculated in this method.
                    this.SFOC = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.SFOC) && x.PtrId == SharedObject.PtrId));
                    this.LCVofFuel = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.LCVofFuel) && x.PtrId == SharedObject.PtrId));
                    this.ReactiveLoad = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.ReactiveLoad) && x.PtrId == SharedObject.PtrId));
                    this.Current = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.Current) && x.PtrId == SharedObject.PtrId));
                    this.MaxDesignLoadofGeneratorSet = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.MaxDesignLoadofGeneratorSet) && x.PtrId == SharedObject.PtrId));
                    this.CurrentMaxOperatingLoad = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.CurrentMaxOperatingLoad) && x.PtrId == SharedObject.PtrId));
                    this.Frequency = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.Frequency) && x.PtrId == SharedObject.PtrId));
                    this.FuelOilPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelOilPressure) && x.PtrId == SharedObject.PtrId));
                    this.TotalRunningHours = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.TotalRunningHours) && x.PtrId == SharedObject.PtrId));
                    this.GasPressureInlet = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GasPressureInlet) && x.PtrId == SharedObject.PtrId));
                    this.GVUGasPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GVUGasPressure) && x.PtrId == SharedObject.PtrId));
                    this.GlobalMFIDemand = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GlobalMFIDemand) && x.PtrId == SharedObject.PtrId));
                    this.MainGasPositionControl = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.MainGasPositionControl) && x.PtrId == SharedObject.PtrId));
                    this.PilotMGOPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.PilotMGOPressure) && x.PtrId == SharedObject.PtrId));
                    this.PilotMGOTemperature = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.PilotMGOTemperature) && x.PtrId == SharedObject.PtrId));
                    this.PilotMGOPumpOutPressure = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.PilotMGOPumpOutPressure) && x.PtrId == SharedObject.PtrId));
                    this.PilotMGOPressureControl = SetMainGeneratorParameter(SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.PilotMGOPressureControl) && x.PtrId == SharedObject.PtrId));
                    // Fuel type and grade type readings are not passed to
                    // SetMainGeneratorParameter; their LookupValue holds the id of a selection in
                    // a lookup list instead.
                    if (SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelType) && x.PtrId == SharedObject.PtrId).Any())
                    {
                        // With several FuelType readings for this PtrId, the LookupValue of the
                        // first one is used.
                        var typeId = SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.FuelType) && x.PtrId == SharedObject.PtrId).Select(y => y.LookupValue).FirstOrDefault();
                        // Awaited before the grade type block because that block searches
                        // GradeTypes. The grade types are requested for this fuel type id, with
                        // SetGradeTypes passed as the callback.
                        await GetOilGradeTypesAsync(typeId, SetGradeTypes);
                        // The match is on PlkId against the reading's LookupValue. The result is
                        // null if FuelTypes is null or empty or has no entry with that id, and it
                        // is written to the backing field so the SelectedFuelType setter does not
                        // run.
                        _selectedFuelType = FuelTypes != null && FuelTypes.Any() ? FuelTypes.Where(x => x.PlkId.Equals(typeId)).FirstOrDefault() : null;
                        RaisePropertyChanged(() => SelectedFuelType);
                    }
                    // If no FuelType reading existed, no grade types were requested above, so the
                    // search below uses whatever GradeTypes already holds.
                    if (SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GradeType) && x.PtrId == SharedObject.PtrId).Any())
                    {
                        var typeId = SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GradeType) && x.PtrId == SharedObject.PtrId).Select(y => y.LookupValue).FirstOrDefault();
                        // The first GradeType reading for this PtrId is matched against each
                        // grade's Identifier; with no match the selection becomes null.
                        _selectedGradeType = GradeTypes.FirstOrDefault(x => x.Identifier == SharedObject.Entity.VesPerformanceEngineReadings.Where(y => y.EngineParameterId == Enums.EnumsHelper.GetKeyValue<MainGeneratorMonthlyPerformance>(MainGeneratorMonthlyPerformance.GradeType) && y.PtrId == SharedObject.PtrId).Select(y => y.LookupValue).FirstOrDefault());
                        // The grade type is also written to the backing field, so this
                        // notification is what updates the binding.
                        RaisePropertyChanged(() => SelectedGradeType);
                    }
                }
                // The collection is replaced only when the entity has cylinders. If it has none,
                // CylinderList keeps whatever it held before.
                if (SharedObject.Entity.VesPerformanceCylinders != null && SharedObject.Entity.VesPerformanceCylinders.Any())
                {
                    // Rebuilt as a new collection, so handlers attached to the old items are not
                    // carried over. If cylinders exist but none match PtrId, the list ends up
                    // empty.
                    CylinderList = new SpecialisedObservableCollection<VesPerformanceCylinderViewModel>();
                    // Indexes are 1-based and count only the cylinders that pass the PtrId filter.
                    // Example: cylinders with PtrId A, B, A while loading A get Index 1 and 2, and
                    // the B cylinder takes no number.
                    int cylinderCount = 1;
                    // ToList takes a snapshot of the entity's cylinders before filtering, so later
                    // changes to that collection do not affect this loop.
                    foreach (VesPerformanceCylinder cylinderDetail in SharedObject.Entity.VesPerformanceCylinders.ToList().Where(x => x.PtrId == SharedObject.PtrId))
                    {
                        CylinderList.Add(new VesPerformanceCylinderViewModel(cylinderDetail, NavigationContext) { Index = cylinderCount });
                        cylinderCount++;
                    }
                    // Handlers are attached only after every item is built and indexed, so
                    // construction and the Index assignment do not call OnCylinderValuesChanged.
                    CylinderList.ToList().ForEach(x => x.ValueChanged += OnCylinderValuesChanged);
                    // Called once by hand so that whatever OnCylinderValuesChanged updates
                    // reflects the cylinders just loaded, without waiting for a user edit.
                    OnCylinderValuesChanged();
                }
                // Follows the cylinder pattern: the list is replaced only when the entity has
                // turbochargers, and items are numbered 1, 2, 3 in filtered order.
                if (SharedObject.Entity.VesPerformanceTurboChargers != null && SharedObject.Entity.VesPerformanceTurboChargers.Any())
                {
                    int turboChargerCount = 1;
                    // Unlike the cylinder block, the counter starts before the collection is
                    // created; the order has no effect, since the two do not depend on each other.
                    TurboChargerList = new SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel>();
                    foreach (VesPerformanceTurboCharger turbochargerDetail in SharedObject.Entity.VesPerformanceTurboChargers.ToList().Where(x => x.PtrId == SharedObject.PtrId))
                    {
                        TurboChargerList.Add(new VesPerformanceTurboChargerViewModel(turbochargerDetail, NavigationContext) { Index = turboChargerCount });
                        turboChargerCount++;
                    }
                    // Turbocharger edits go to RaiseValuesChanged rather than the cylinder
                    // handler. Nothing calls it right after loading, unlike the cylinder block.
                    TurboChargerList.ToList().ForEach(x => x.ValueChanged += RaiseValuesChanged);
                }
                // Same steps as the turbocharger block: replaced only when air coolers exist,
                // filtered by PtrId, and indexed from 1.
                if (SharedObject.Entity.VesPerformanceAirCoolers != null && SharedObject.Entity.VesPerformanceAirCoolers.Any())
                {
                    int airCoolerCount = 1;
                    AirCoolerList = new SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel>();
                    foreach (VesPerformanceAirCooler airCoolerDetail in SharedObject.Entity.VesPerformanceAirCoolers.ToList().Where(x => x.PtrId == SharedObject.PtrId))
                    {
                        AirCoolerList.Add(new VesPerformanceAirCoolerViewModel(airCoolerDetail, NavigationContext) { Index = airCoolerCount });
                        airCoolerCount++;
                    }
                    // Air cooler edits share RaiseValuesChanged with the turbochargers, so either
                    // kind of change takes the same path.
                    AirCoolerList.ToList().ForEach(x => x.ValueChanged += RaiseValuesChanged);
                }
            }
            // Runs on every path that reaches it, including a null SharedObject or blank PtrId, so
            // the flag always ends false after a completed load.
            _isFirstTimeEdit = false;
        }
    }
}
