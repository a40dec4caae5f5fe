/*
 * Holds one supplier quality level, Standard, tagged by EnumValueData with a display name and key.
 */
using EvraTo.DataServices.Shared.DataAttributes;


namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CatalogSupplierQualityEnum
    {
        [EnumValueData(Name = "Standard", KeyValue = "GLAS00000010")]
        Standard,
    }
}
