/*
 * Simple holder for a tank's label, fuel type and level, all kept as strings.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class TankDetailsEntity
    {
        public string Label { get; set; }
        public string FuelType { get; set; }
        public string Level { get; set; }
    }
}
