/*
 * Restores the engine sub-tab's dropdown selections from readings already saved for the month, and
 * builds one grid row per cylinder, turbocharger and air cooler. Saved readings are matched by
 * parameter id and by PtrId equal to the engine's VesselParticularId, and their MPSSourceId
 * carries the chosen item's key. Each dependent list is loaded before its grade selection is
 * looked up. The grid lists are sized from the engine's count strings, and every row's
 * ValueChanged event is wired to this view model's handlers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        /// <summary>
        /// Restores all four selections in a fixed order, because a grade selection can only be
        /// found once its list has been loaded by the block before it.
        /// </summary>
        private async Task AssignDropDownsOnEdit()
        {
            // When no saved reading matches, that selection is left as it was, and the dependent
            // list is not loaded.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineFuelConsumptionParameter.FuelType.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                var robTypeId = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineFuelConsumptionParameter.FuelType.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId).MPSSourceId;
                // The fuel type's MPSSourceId is the key used to fetch its grade list. The grade
                // block below is skipped if GradeTypes is still null afterwards.
                await GetOilGradeTypesAsync(robTypeId, SetGradeTypes);
                // Writes the backing field and raises the notification directly, so the view
                // updates without going through the SelectedFuelType setter.
                _selectedFuelType = FuelTypes.FirstOrDefault(x => x.PlkId == robTypeId);
                this.RaisePropertyChanged(() => SelectedFuelType);
            }
            // Grades are matched against GradeTypes by Identifier, so a saved grade missing from
            // the loaded list leaves SelectedGradeType null.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineFuelConsumptionParameter.GradeType.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId) && GradeTypes!=null)
            {
                var gradeId = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineFuelConsumptionParameter.GradeType.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId).MPSSourceId;
                _selectedGradeType = GradeTypes.FirstOrDefault(x => x.Identifier == gradeId);
                this.RaisePropertyChanged(() => SelectedGradeType);
            }
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilBrand.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                var mpsSourceId = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilBrand.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId).MPSSourceId;
                // An empty or whitespace brand source id skips both the cylinder oil list load and
                // the brand selection.
                if (!string.IsNullOrWhiteSpace(mpsSourceId))
                {
                    // The brand source id must be an integer string here. For example, "12" loads
                    // the cylinder oil types for brand 12.
                    var brandId = int.Parse(mpsSourceId);
                    await GetCylinderOilTypesAsync(brandId, SetCylinderOilTypes);
                    _selectedCylinderOilBrandType = CylinderOilBrandTypes.FirstOrDefault(x => x.BrandId == brandId);
                    this.RaisePropertyChanged(() => SelectedCylinderOilBrandType);
                }
            }
            // Same pattern as the fuel grade: this needs CylinderOilGradeTypes to have been loaded
            // by the brand block above.
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings.Any(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilGrade.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId) && CylinderOilGradeTypes != null)
            {
                var cylinderGradeId = MonthlyPerformance.Entity.VesPerformanceEngineReadings.FirstOrDefault(x => x.EngineParameterId == EngineCylinderParameterDetail.CylinderOilGrade.GetKeyValue() && x.PtrId == EngineDetail.Entity.VesselParticularId).MPSSourceId;
                _selectedCylinderOilGradeType = CylinderOilGradeTypes.FirstOrDefault(x => x.Identifier == cylinderGradeId);
                this.RaisePropertyChanged(() => SelectedCylinderOilGradeType);
            }
        }
        private int ConvertStringToInt(string numericString)
        {
            // An input that doesn't parse, including null, leaves tempInt at 0. The cast then
            // truncates toward zero, so "3.7" becomes 3 and "-2.5" becomes -2.
            decimal.TryParse(numericString, out decimal tempInt);
            return (int)tempInt;
        }
        private void SetGridLists()
        {
            // A count of zero or less, or an unparseable string, gives an empty list, because the
            // loop below never runs.
            var numberOfCylinders = ConvertStringToInt(EngineDetail.Entity.NumberOfCylinders);
            // Each call replaces the lists with new collections rather than clearing the old ones.
            CylinderList = new SpecialisedObservableCollection<VesPerformanceCylinderViewModel>();
            // Rows are numbered from 1. For cylinders the number is stored both as CylinderNumber
            // on the entity and as Index on the row view model.
            for (int i = 1; i <= numberOfCylinders; i++)
            {
                this.CylinderList.Add(new VesPerformanceCylinderViewModel(
                new VesPerformanceCylinder() { CylinderNumber = i }, this.NavigationContext) { Index = i });
            }
            // Handlers are attached only after every row has been added.
            CylinderList.ForEach(x => x.ValueChanged += OnCylinderValuesChanged);

            var numberOfTurboChargers = ConvertStringToInt(EngineDetail.Entity.NumberOfTurbochargers);
            TurboChargerList = new SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel>();
            for (int i = 1; i <= numberOfTurboChargers; i++)
            {
                // Turbocharger rows carry their position only in Index; the new entity is left at
                // its defaults.
                this.TurboChargerList.Add(new VesPerformanceTurboChargerViewModel(new VesPerformanceTurboCharger(), NavigationContext) { Index = i });
            }
            TurboChargerList.ForEach(x => x.ValueChanged += OnTurboChargerValuesChanged);

            var numberOfAirCoolers = ConvertStringToInt(EngineDetail.Entity.NumberOfAirCoolers);
            AirCoolerList = new SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel>();
            for (int i = 1; i <= numberOfAirCoolers; i++)
            {
                // As with turbochargers, the air cooler's position lives only in Index.
                this.AirCoolerList.Add(new VesPerformanceAirCoolerViewModel(new VesPerformanceAirCooler(), NavigationContext) { Index = i });
            }
            AirCoolerList.ForEach(x => x.ValueChanged += OnAirCoolerValuesChanged);
        }
    }
}
