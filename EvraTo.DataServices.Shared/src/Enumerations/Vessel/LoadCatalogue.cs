/*
 * A single-member enum that ties value 0 to one catalogue caption and key value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LoadCatalogue
    {
        [EnumValueData(Name = "Belvito", KeyValue = "GLAS00000322")]
        Belvito = 0,
    }
}
