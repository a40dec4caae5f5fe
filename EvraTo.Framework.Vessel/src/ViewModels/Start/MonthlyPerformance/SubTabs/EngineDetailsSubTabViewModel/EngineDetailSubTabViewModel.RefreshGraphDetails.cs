/*
 * Builds a snapshot of this engine's monthly readings and broadcasts it through the MVVM Light
 * messenger so that a graph listening for this engine can redraw. It also looks up a single engine
 * parameter reading from the monthly performance entity.
 */
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        public void RefreshGraphDetails()
        {
            var data = new MonthlyEngineDetailsViewModel()
            {
                EngineId = this.EngineDetail.Entity.VesselParticularId,
                EngineRPM = this.EngineRPM,
                MaxPressure = this.AverageMaxPressure,
                CompressionPressure = this.AverageCompressedPressure,
                Mip = this.AverageIndicativePressure,
                ScavAirPressure = this.ScavAirPressure,
                SpecificFuelOilConsumption = this.SpecificFuelOilConsumption,
                FuelPumpIndex = this.AverageFuelRack,
                LoadPercentage = this.LoadIndicator
            };
            // Turbocharger fields stay unset when the list is null or empty.
            if(this.TurboChargerList != null && this.TurboChargerList.Any())
            {
                // Entries without a value are filtered out first. For example, inlets of 10, 20
                // and null average to 15, and if no entry has a value the nullable Average returns
                // null instead of throwing.
                data.TurboChargerInlet = this.TurboChargerList.Where(y=> y.Entity != null && y.Entity.InletValue.HasValue).Average(x => x.Entity.InletValue);
                data.TurboChargerOutlet = this.TurboChargerList.Where(y => y.Entity != null && y.Entity.OutletValue.HasValue).Average(x => x.Entity.OutletValue);
                // RPMs are kept per turbocharger rather than averaged.
                var avgTurbo = this.TurboChargerList.Where(y => y.Entity != null && y.Entity.RevolutionPerMinute.HasValue).Select(x => x.Entity.RevolutionPerMinute);
                data.TurboCharger = new List<decimal?>();
                data.TurboCharger.AddRange(avgTurbo.ToList());
            }
            // The engine id is appended to the token, so only receivers registered with that
            // engine's token get the message; engine 5 uses
            // "RefreshMonthlyPerformanceGraphToken5".
            Messenger.Default.Send<MonthlyEngineDetailsViewModel>(data, "RefreshMonthlyPerformanceGraphToken" + data.EngineId);
        }

        /// <summary>
        /// Returns the reading for the given parameter id on this engine, or null when there is
        /// none; with duplicates, the first match wins.
        /// </summary>
        private decimal? SetEngineDetailsParameters(string parameterEnum)
        {
            decimal? returnValue = null;
            if (this.MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(
                x => x.EngineParameterId == parameterEnum && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                // The Any check above guarantees a match here, so reading ReadingValue cannot hit
                // a null.
                returnValue = this.MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(
                    x => x.EngineParameterId == parameterEnum && x.PtrId == EngineDetail.Entity.VesselParticularId).ReadingValue;
            }
            return returnValue;
        }

    }
}
