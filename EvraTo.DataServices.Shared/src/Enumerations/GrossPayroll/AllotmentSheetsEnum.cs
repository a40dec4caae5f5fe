/*
 * Identifies the allotment sheet kinds. Only the first four members, values 0 to 3, carry a
 * display name and a key that equals the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum AllotmentSheetsEnum
    {
        [EnumValueData(Name = "Fixed Allotment Sheet", KeyValue = "FixedAllotmentSheet")]
        FixedAllotmentSheet,
        [EnumValueData(Name = "Extra Allotment Sheet", KeyValue = "ExtraAllotmentSheet")]
        ExtraAllotmentSheet,
        [EnumValueData(Name = "Add Extra Allotment Sheet", KeyValue = "AddExtraAllotmentSheet")]
        AddExtraAllotmentSheet,
        [EnumValueData(Name = "Payment Card sheet", KeyValue = "PaymentCardSheet")]
        PaymentCardSheet,
        /// <summary>
        /// From here to PaymentCard (13) the members are numbered explicitly and carry no
        /// EnumValueData, so there is no name or key to look up for them.
        /// </summary>
        AddExtra = 4,
        Add_Extra = 5,
        EXTRA = 6,
        EXTRA_ALLOTMENTS = 7,
        ExtraAllotment = 8,
        FIXED = 9,
        FIX_ALLOTMENTS = 10,
        FixedAllotment = 11,
        None = 12,
        PaymentCard = 13,
    }
}
