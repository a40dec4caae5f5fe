/*
 * Builds the turbocharger, air cooler and cylinder grids for the selected generator from its count
 * fields. It keeps the cylinder averages up to date and writes generator readings into the shared
 * entity for saving. SetGrids empties the three lists, adds one row per counted item and hooks
 * each row's ValueChanged event. It then computes the averages and broadcasts the cylinder list on
 * the graph token. Cylinder edits recompute the averages, revalidate the tab after the first-edit
 * phase and broadcast again, while the other rows only mark the tab dirty.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
    using EvraTo.Framework.Common.Resources;
    using EvraTo.Framework.Common.ViewModel;

    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {

        /// <summary>
        /// Parsing as decimal turns "6" and "6.0" into 6 and cuts "2.7" down to 2. Null or
        /// unparsable text leaves value at 0, so the matching grid gets no rows.
        /// </summary>
        private int ConvertStringToInt(string numericString)
        {
            decimal.TryParse(numericString, out decimal value);
            return (int)value;
        }

        private void SetGrids()
        {
            // Clearing first keeps repeated calls from adding duplicate rows. The Add calls below
            // still need the lists to exist, since ClearGrids only skips null lists.
            ClearGrids();
            if (SelectedGeneratorDetails != null)
            {
                int turboChargers = this.ConvertStringToInt(SelectedGeneratorDetails.NumberOfTurbochargers);
                for (int i = 1; i <= turboChargers; i++)
                {
                    TurboChargerList.Add(new VesPerformanceTurboChargerViewModel(new VesPerformanceTurboCharger(), NavigationContext) { Index = i });
                }
                // Turbocharger edits only mark the tab dirty, the same as air cooler edits.
                // Cylinder edits go through OnCylinderValuesChanged instead, so they also update
                // the averages and the graph.
                TurboChargerList.ToList().ForEach(x => x.ValueChanged += this.RaiseValuesChanged);

                int airCoolers = this.ConvertStringToInt(SelectedGeneratorDetails.NumberOfAirCoolers);

                for (int i = 1; i <= airCoolers; i++)
                {
                    AirCoolerList.Add(new VesPerformanceAirCoolerViewModel(new VesPerformanceAirCooler(), NavigationContext) { Index = i });
                }
                AirCoolerList.ToList().ForEach(x => x.ValueChanged += this.RaiseValuesChanged);


                int cylinders = this.ConvertStringToInt(SelectedGeneratorDetails.NumberOfCylinders);

                for (int i = 1; i <= cylinders; i++)
                {
                    // CylinderNumber and Index are both 1-based, so with 4 cylinders they run 1 to
                    // 4.
                    CylinderList.Add(new VesPerformanceCylinderViewModel(new VesPerformanceCylinder() { CylinderNumber = i }, NavigationContext) { Index = i });
                }
                CylinderList.ToList().ForEach(x => x.ValueChanged += this.OnCylinderValuesChanged);
            }
            // This runs even when no generator is selected. An empty cylinder list leaves the
            // averages at their previous values.
            this.CalculateAverageValues();
            // Graph listeners registered on this token get the current cylinder rows.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(CylinderList, "MainGeneratorMonthlyPerformanceGraphToken");
        }

        private void ClearGrids()
        {
            if(this.TurboChargerList != null)
            {
                this.TurboChargerList.Clear();
            }

            if (this.AirCoolerList != null)
            {
                this.AirCoolerList.Clear();
            }

            if (this.CylinderList != null)
            {
                this.CylinderList.Clear();
            }
        }

        private void OnCylinderValuesChanged()
        {
            this.CalculateAverageValues();
            // While _isFirstTimeEdit is set, validation and dirty-marking are skipped, but the
            // averages and the graph still update.
            if (!_isFirstTimeEdit)
            {
                base.IsTabValid = this.IsValidPropertyGroup(null) && this.ValidateCollectionWithoutAlert();
                RaiseValuesChanged();
            }
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(CylinderList, "MainGeneratorMonthlyPerformanceGraphToken");
        }

        private void CalculateAverageValues()
        {
            if (CylinderList != null && CylinderList.Any())
            {
                // Missing values count as zero, so pressures 100, null and 110 average to 70.00,
                // not 105. Each average is rounded to 2 decimals.
                this.AverageMaxPressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.MaxPressure.GetValueOrDefault()).Average()), 2);
                this.AverageCompressedPressure = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.CompPressure.GetValueOrDefault()).Average()), 2);
                this.AverageExhaustGas = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.ExhaustGasTemperature.GetValueOrDefault()).Average()), 2);
                this.AverageFuelRack = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.FuelRack.GetValueOrDefault()).Average()), 2);
                this.AverageMFIOffset = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.MFIOffset.GetValueOrDefault()).Average()), 2);
                this.AveragePFIOffset = Math.Round(Convert.ToDecimal(CylinderList.Select(x => x.PFIOffset.GetValueOrDefault()).Average()), 2);
            }
        }

        private void RaiseValuesChanged()
        {
            // When isMarkDirty is false, both the dirty flag and the ValuesChanged notification
            // are suppressed.
            if (isMarkDirty)
            {
                this.AddIsDirty();
                if (ValuesChanged != null)
                    ValuesChanged();
            }

        }

        private void SetGeneratorParameterForSave(decimal? generatorParameter, string generatorEnum)
        {
            // A reading is matched on both its parameter id and _generatorId, so each generator
            // keeps its own reading per parameter.
            if (SharedObject.Entity.VesPerformanceEngineReadings.Any((VesPerformanceEngineReading x) => x.EngineParameterId == generatorEnum && x.PtrId == _generatorId))
            {
                // An existing reading is overwritten, even with null or zero.
                SharedObject.Entity.VesPerformanceEngineReadings.FirstOrDefault((VesPerformanceEngineReading x) => x.EngineParameterId == generatorEnum && x.PtrId == _generatorId).ReadingValue = generatorParameter;
            }
            else if (generatorParameter > 0M)
            {
                // A new reading is added only for positive values, because null, zero and negative
                // values all fail the comparison with 0M.
                SharedObject.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading
                {
                    Deleted = false,
                    PtrId = _generatorId,
                    EngineParameterId = generatorEnum,
                    ReadingValue = generatorParameter
                });
            }
        }
    }
}
