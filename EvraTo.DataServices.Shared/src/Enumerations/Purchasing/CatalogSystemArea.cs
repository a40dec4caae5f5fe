/*
 * Names two catalogue system areas, consumable and service, each carrying an EnumValueData display
 * name with spaces and its own key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CatalogSystemArea
    {
        [EnumValueData(Name = "Consumable Catalogue", KeyValue = "SYST00001139")]
        ConsumableCatalogue,
        [EnumValueData(Name = "Service Catalogue", KeyValue = "SYST00001140")]
        ServiceCatalogue,
    }
}
