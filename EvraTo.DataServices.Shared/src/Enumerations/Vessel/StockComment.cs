/*
 * Gives the two reasons that can be recorded against stock, each with display name and key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum StockComment
    {
        [EnumValueData(Name = "Others", KeyValue = "SYST00000174")]
        Others = 0,

        [EnumValueData(Name = "Scrapped", KeyValue = "SYST00000249")]
        Scrapped = 1
    }
}
