/*
 * Carries one emission source's fields, all as strings. They are plain auto-properties, so
 * assigning one raises no change notification of its own, unlike setters that call Set.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class EmissionSourcesDetails : BaseViewModel
    {

        public string SourceName { get; set; }

        public string EmissionSourceType { get; set; }

        public string PotentialFuelType { get; set; }

        public string MonitoringMethod { get; set; }

        public string MeasuringEquipment { get; set; }

        public string LevelOfUncertainty { get; set; }

        public string EmissionValue { get; set; }

       
    }

}
