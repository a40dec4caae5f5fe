/*
 * Provides titles for adding, editing or copying a rate detail. Name holds spaced display text and
 * KeyValue repeats the member name, so CopyRateDetail shows as "Copy Rate Detail".
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum RateDetailTitle
    {
        [EnumValueData(Name = "Add Rate Detail", KeyValue = "AddRateDetail")]
        AddRateDetail,

        [EnumValueData(Name = "Edit Rate Detail", KeyValue = "EditRateDetail")]
        EditRateDetail,

        [EnumValueData(Name = "Copy Rate Detail", KeyValue = "CopyRateDetail")]
        CopyRateDetail,
    }
}
