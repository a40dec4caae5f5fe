/*
 * Offers two choices for how HOB is calculated, each tagged with a display Name and an
 * identifier-style KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum HOBCalculateBy
    {
        [EnumValueData(Name = "HOB Rank", KeyValue = "GLAS00000079")]
        HOBRank,

        [EnumValueData(Name = "HOB Category", KeyValue = "GLAS00000080")]
        HOBCategory

    }
}
