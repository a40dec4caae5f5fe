/*
 * Copies what was entered on the main generator monthly performance details tab into the shared
 * performance entity. SetSave first makes sure the engine readings list exists and settles the
 * generator id between the view model and SharedObject. It then passes each numeric parameter,
 * with its key, to SetGeneratorParameterForSave, and adds or updates the fuel-type and grade-type
 * lookup readings by parameter key and generator id. Next it walks the turbocharger, air cooler
 * and cylinder rows: rows that already carry an id overwrite the matching child record, and rows
 * without one become new child records stamped with the generator id. All writes go into
 * SharedObject.Entity.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel: TabItemViewModel
    {
        /// <summary>
        /// Works only on the in-memory entity and on _generatorId. The order of the steps matters
        /// because _generatorId is settled first and then stamped on every reading and child row
        /// created afterwards.
        /// </summary>
        public void SetSave()
        {
            if (this.SharedObject.Entity.VesPerformanceEngineReadings == null)
            {
                // The fuel-type and grade-type branches below call Add on this list without
                // creating it, so it must exist first; an empty list is enough.
                this.SharedObject.Entity.VesPerformanceEngineReadings = new List<VesPerformanceEngineReading>();
            }

            // For a new record the tab's own generator id is pushed onto the shared object. In
            // edit mode the direction flips and the loaded record's PtrId wins: a record loaded
            // with PtrId 7 makes _generatorId 7, whatever the tab held before. This must come
            // before every step that uses _generatorId.
            if (!IsInEditMode)
            {
                this.SharedObject.PtrId = this._generatorId;
            }
            else
                this._generatorId = this.SharedObject.PtrId;
          
            //RPM OF ENGINE
            this.SetGeneratorParameterForSave(RPMEngine,EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.RPMEngine));

            //SCAV AIR PRESSURE
            this.SetGeneratorParameterForSave(ScavAirPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.ScavAirPressure));

            //L.O. INLET TEMP
            this.SetGeneratorParameterForSave(LoInletTemperature, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.LoInletTemperature));

            //L.O. OUTLET TEMP
            this.SetGeneratorParameterForSave(LoOutletTemperature, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.LoOutletTemperature));

            //F.W. PRESSURE
            this.SetGeneratorParameterForSave(FWPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FWPressure));

            //F.W. INLET TEMP
            this.SetGeneratorParameterForSave(FWInletTemperature,EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FWInletTemperature));

            //GOVERNOR OUTPUT
            this.SetGeneratorParameterForSave(GovernorOutput, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GovernorOutput));

            //ENGINE / GENERATOR ROOM TEMP
            this.SetGeneratorParameterForSave(EngineGeneratorRoomTemp, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.EngineGeneratorRoomTemp));

            //SEA WATER TEMP
            this.SetGeneratorParameterForSave(SeaWaterTemp, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.SeaWaterTemp));

            //L.O. PRESSURE
            this.SetGeneratorParameterForSave(LoPressureBar, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.LoPressureBar));

            //FUEL CONSUMPTION
            this.SetGeneratorParameterForSave(FuelConsumption, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelCons));

            //FUEL TEMP
            this.SetGeneratorParameterForSave(FuelTemp, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelTemp));

            //FUEL VISCOSITY
            this.SetGeneratorParameterForSave(FuelViscosity, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelViscosity));

            //SULPHUR CONTENT OF FUEL
            this.SetGeneratorParameterForSave(SulphurContentofFuel, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.SulphurContentofFuel));

            //LOCONS
            this.SetGeneratorParameterForSave(LOCons, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.LOCons));

            //SFOC
            this.SetGeneratorParameterForSave(SFOC, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.SFOC));

            //LCV OF FUEL
            this.SetGeneratorParameterForSave(LCVofFuel, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.LCVofFuel));

            //REACTIVE LOAD
            this.SetGeneratorParameterForSave(ReactiveLoad, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.ReactiveLoad));

            //CURRENT
            this.SetGeneratorParameterForSave(Current, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.Current));

            //MAX DESIGN LOAD FOR GENERATOR SET
            this.SetGeneratorParameterForSave(MaxDesignLoadofGeneratorSet, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.MaxDesignLoadofGeneratorSet));

            //CURRENT MAX OPERATING LOAD
            this.SetGeneratorParameterForSave(CurrentMaxOperatingLoad, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.CurrentMaxOperatingLoad));

            //FREQUENCY
            this.SetGeneratorParameterForSave(Frequency, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.Frequency));

            //FUEL OIL PRESSURE
            this.SetGeneratorParameterForSave(FuelOilPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelOilPressure));

            //TOTAL RUNNING HOURS
            this.SetGeneratorParameterForSave(TotalRunningHours, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.TotalRunningHours));

            //GAS PRESSURE INLET
            this.SetGeneratorParameterForSave(GasPressureInlet, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GasPressureInlet));

            //GVU GAS PRESSURE
            this.SetGeneratorParameterForSave(GVUGasPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GVUGasPressure));

            //GLOBAL MFI DEMAND
            this.SetGeneratorParameterForSave(GlobalMFIDemand, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GlobalMFIDemand));

            //MAIN GAS POSITION CONTROL
            this.SetGeneratorParameterForSave(MainGasPositionControl, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.MainGasPositionControl));

            //PILOT MGO PRESSURE
            this.SetGeneratorParameterForSave(PilotMGOPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.PilotMGOPressure));

            //PILOT MGO TEMPERATURE
            this.SetGeneratorParameterForSave(PilotMGOTemperature, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.PilotMGOTemperature));

            //PILOT MGO PUMP OUT PRESSURE
            this.SetGeneratorParameterForSave(PilotMGOPumpOutPressure, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.PilotMGOPumpOutPressure));

            //PILOT MGO LINE PRESSURE CONTROL
            this.SetGeneratorParameterForSave(PilotMGOPressureControl, EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.PilotMGOPressureControl));

            //FUEL TYPE
            var fuelType = this.SharedObject.Entity.VesPerformanceEngineReadings != null && this.SharedObject.Entity.VesPerformanceEngineReadings.Any() && this.SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelType) && x.PtrId == _generatorId).Any() ? this.SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelType) && x.PtrId == _generatorId).FirstOrDefault() : null;

            // fuelType is the first reading whose EngineParameterId is the FuelType key and whose
            // PtrId equals _generatorId, or null when none matches. A matched reading is
            // overwritten with the selected PlkId, or with null when nothing is selected. Clearing
            // the selection therefore blanks the stored value but keeps the reading.
            if (fuelType != null)
                fuelType.LookupValue = this.SelectedFuelType != null ? this.SelectedFuelType.PlkId : null;
            else if (this.SelectedFuelType != null)
            {
                // Reached only when no fuel-type reading matched and a fuel type is selected. An
                // unselected fuel type on a record that has no such reading adds nothing, and the
                // inner test on SelectedFuelType always yields its PlkId here.
                this.SharedObject.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading
                {
                    Deleted = false,
                    PtrId = this._generatorId,
                    EngineParameterId = EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.FuelType),
                    LookupValue = this.SelectedFuelType != null ? this.SelectedFuelType.PlkId : null,
                });
            }

            //GRADE TYPE
            var gradeType = this.SharedObject.Entity.VesPerformanceEngineReadings != null && this.SharedObject.Entity.VesPerformanceEngineReadings.Any() && this.SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GradeType) && x.PtrId == _generatorId).Any() ? this.SharedObject.Entity.VesPerformanceEngineReadings.Where(x => x.EngineParameterId == EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GradeType) && x.PtrId == _generatorId).FirstOrDefault() : null;

            // Same add-or-update as for fuel type, matched on the GradeType key and _generatorId,
            // but the stored lookup value is the grade's Identifier rather than a PlkId.
            if (gradeType != null)
                gradeType.LookupValue = this.SelectedGradeType != null ? this.SelectedGradeType.Identifier : null;
            else if (this.SelectedGradeType != null)
            {
                // Added only when no grade-type reading matched and a grade is selected.
                this.SharedObject.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading
                {
                    Deleted = false,
                    PtrId = this._generatorId,
                    EngineParameterId = EnumsHelper.GetKeyValue(MainGeneratorMonthlyPerformance.GradeType),
                    LookupValue = this.SelectedGradeType != null ? this.SelectedGradeType.Identifier : null,
                });
            }
            
            //Save TurboCharger Details
            if (this.TurboChargerList != null && this.TurboChargerList.Any())
            {
                // Rows carrying a TurboChargerId are updated in place on the entity. Rows without
                // one are turned into new records after this block. Rows whose Entity is null are
                // ignored by both passes.
                if (this.TurboChargerList.Where(x => x.Entity != null && x.Entity.TurboChargerId != null).ToList().Any())
                {
                    var lst = this.TurboChargerList.Where(x => x.Entity != null && x.Entity.TurboChargerId != null).ToList();

                    foreach (var item in lst)
                    {
                        if (item.Entity != null)
                        {
                            // The row is matched by TurboChargerId within the entity's
                            // VesPerformanceTurboChargers, and each row id is expected to be
                            // present there. If the same id appears more than once, only the first
                            // match is updated.
                            var turboCharger = this.SharedObject.Entity.VesPerformanceTurboChargers.Where(x => x.TurboChargerId == item.Entity.TurboChargerId).FirstOrDefault();
                            // Five measured values are copied from the row's Entity onto the
                            // matched record; its id, PtrId and Deleted flag keep their loaded
                            // values.
                            turboCharger.InletValue = item.Entity.InletValue;
                            turboCharger.OutletValue = item.Entity.OutletValue;
                            turboCharger.RevolutionPerMinute = item.Entity.RevolutionPerMinute;
                            turboCharger.ETCExhGasInlet = item.Entity.ETCExhGasInlet;
                            turboCharger.ETCExhGasOutlet = item.Entity.ETCExhGasOutlet;
                        }
                    }
                }

                // New turbocharger rows are taken without any value threshold, unlike air coolers
                // and cylinders below, so a new row with a non-null Entity is saved whatever its
                // values are. Each new record gets Deleted false and PtrId set to _generatorId.
                var saveObj = new List<VesPerformanceTurboCharger>();
                saveObj.AddRange(this.TurboChargerList.Where(x => x.Entity != null && x.Entity.TurboChargerId == null).ToList().Select(y => new VesPerformanceTurboCharger
                {
                    Deleted = false,
                    PtrId = _generatorId,
                    InletValue = y.Entity.InletValue,
                    OutletValue = y.Entity.OutletValue,
                    RevolutionPerMinute = y.Entity.RevolutionPerMinute,
                    ETCExhGasInlet = y.Entity.ETCExhGasInlet,
                    ETCExhGasOutlet = y.Entity.ETCExhGasOutlet
                }).ToList());

                // New records are appended when the entity already has a non-empty collection.
                // When the collection is null or empty, it is replaced by saveObj itself, so the
                // entity then holds this new list.
                if (saveObj.Any())
                {
                    if (this.SharedObject.Entity.VesPerformanceTurboChargers != null && this.SharedObject.Entity.VesPerformanceTurboChargers.Any())
                    {
                        this.SharedObject.Entity.VesPerformanceTurboChargers.AddRange(saveObj);
                    }
                    else
                        this.SharedObject.Entity.VesPerformanceTurboChargers = saveObj;
                }
            }

            //Save AirCooler Details
            if (this.AirCoolerList != null && this.AirCoolerList.Any())
            {
                // Same update-then-insert pattern as for turbochargers, keyed on AirCoolerId; rows
                // with a null Entity are skipped.
                if (this.AirCoolerList.Where(x => x.Entity != null && x.Entity.AirCoolerId != null).ToList().Any())
                {
                    var lst = this.AirCoolerList.Where(x => x.Entity != null && x.Entity.AirCoolerId != null).ToList();

                    foreach (var item in lst)
                    {
                        if (item.Entity != null)
                        {
                            // Each row's AirCoolerId is expected to exist in
                            // VesPerformanceAirCoolers, and the first match is the one updated.
                            var airCooler = this.SharedObject.Entity.VesPerformanceAirCoolers.Where(x => x.AirCoolerId == item.Entity.AirCoolerId).FirstOrDefault();
                            // Unlike the turbocharger update, these four values are read from the
                            // row view model's own properties, not from item.Entity.
                            airCooler.PressureDrop = item.PressureDrop;
                            airCooler.ScavAirTempOutlet = item.ScavAirTempOutlet;
                            airCooler.EACInletTemp = item.EACInletTemp;
                            airCooler.EACOutletTemp = item.EACOutletTemp;
                        }
                    }
                }

                var saveObj = new List<VesPerformanceAirCooler>();
                // A new air cooler row is kept only when ScavAirTempOutlet is above zero. A row
                // with 0 or less is dropped, while a row with 38.5 becomes a record with Deleted
                // false and PtrId _generatorId.
                saveObj.AddRange(this.AirCoolerList.Where(x => x.Entity != null && x.Entity.AirCoolerId == null && x.ScavAirTempOutlet > 0).ToList().Select(y => new VesPerformanceAirCooler
                {
                    Deleted = false,
                    PtrId = _generatorId,
                    PressureDrop = y.PressureDrop,
                    ScavAirTempOutlet = y.ScavAirTempOutlet,
                    EACInletTemp = y.EACInletTemp,
                    EACOutletTemp = y.EACOutletTemp
                }).ToList());

                // Same append-or-replace rule as for turbochargers: a non-empty collection is
                // extended, otherwise saveObj becomes the collection.
                if (saveObj.Any())
                {
                    if (this.SharedObject.Entity.VesPerformanceAirCoolers != null && this.SharedObject.Entity.VesPerformanceAirCoolers.Any())
                    {
                        this.SharedObject.Entity.VesPerformanceAirCoolers.AddRange(saveObj);
                    }
                    else
                        this.SharedObject.Entity.VesPerformanceAirCoolers = saveObj;
                }
            }

            //Save CYLINDER Details
            if (this.CylinderList != null && this.CylinderList.Any())
            {
                // Existing cylinders, keyed on CylinderId, have all eight fields overwritten from
                // the row's Entity, CylinderNumber and both offsets included.
                if (this.CylinderList.Where(x => x.Entity != null && x.Entity.CylinderId != null).ToList().Any())
                {
                    var lst = this.CylinderList.Where(x => x.Entity != null && x.Entity.CylinderId != null).ToList();

                    foreach (var item in lst)
                    {
                        if (item.Entity != null)
                        {
                            // Each row's CylinderId is expected to exist in
                            // VesPerformanceCylinders, and the first match is the one updated.
                            var cylinder = this.SharedObject.Entity.VesPerformanceCylinders.Where(x => x.CylinderId == item.Entity.CylinderId).FirstOrDefault();
                            cylinder.CylinderNumber = item.Entity.CylinderNumber;
                            cylinder.MaxPressure = item.Entity.MaxPressure;
                            cylinder.CompPressure = item.Entity.CompPressure;
                            cylinder.JacketCoolingWaterOutlet = item.Entity.JacketCoolingWaterOutlet;
                            cylinder.ExhaustGasTemperature = item.Entity.ExhaustGasTemperature;
                            cylinder.FuelRack = item.Entity.FuelRack;
                            cylinder.MFIOffset = item.Entity.MFIOffset;
                            cylinder.PFIOffset = item.Entity.PFIOffset;
                        }
                    }
                }
            }

            // New cylinders are gathered in a separate block. The list is always created, so the
            // merge below does nothing when CylinderList is null or empty.
            var saveCylindiers = new List<VesPerformanceCylinder>();
            if (this.CylinderList != null && this.CylinderList.Any())
            {
                // Only new rows whose Entity.MaxPressure is above zero are kept: a row with
                // MaxPressure 0 is skipped, one with 120 is saved. CylinderNumber, MFIOffset and
                // PFIOffset come from the row view model, while the pressures, temperatures and
                // fuel rack come from its Entity.
                saveCylindiers.AddRange(this.CylinderList.Where(x => x.Entity != null && x.Entity.CylinderId == null && x.Entity.MaxPressure > 0).ToList().Select(x => new VesPerformanceCylinder
                {
                    Deleted = false,
                    MaxPressure = x.Entity.MaxPressure,
                    PtrId = _generatorId,
                    CompPressure = x.Entity.CompPressure,
                    JacketCoolingWaterOutlet = x.Entity.JacketCoolingWaterOutlet,
                    ExhaustGasTemperature = x.Entity.ExhaustGasTemperature,
                    FuelRack = x.Entity.FuelRack,
                    CylinderNumber = x.CylinderNumber,
                    MFIOffset = x.MFIOffset,
                    PFIOffset = x.PFIOffset
                }).ToList());
            }

            // Appended to a non-empty collection; otherwise saveCylindiers is assigned as the
            // entity's cylinder collection, as with the other child lists.
            if (saveCylindiers.Any())
            {
                if (this.SharedObject.Entity.VesPerformanceCylinders != null && this.SharedObject.Entity.VesPerformanceCylinders.Any())
                {
                    this.SharedObject.Entity.VesPerformanceCylinders.AddRange(saveCylindiers);
                }
                else
                    this.SharedObject.Entity.VesPerformanceCylinders = saveCylindiers;
            }
        }

    }
}
