using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    /// <summary>
    /// Here KeyValue equals the member name rather than a database key, so renaming a member should
    /// keep its KeyValue unchanged.
    /// </summary>
    public enum AllotmentSheetsEnum
    {
        [EnumValueData(Name = "Fixed Allotment Sheet", KeyValue = "FixedAllotmentSheet")]
        FixedAllotmentSheet,
        [EnumValueData(Name = "Extra Allotment Sheet", KeyValue = "ExtraAllotmentSheet")]
        ExtraAllotmentSheet,
        [EnumValueData(Name = "Add Extra Allotment Sheet", KeyValue = "AddExtraAllotmentSheet")]
        AddExtraAllotmentSheet,
        [EnumValueData(Name = "Payment Card sheet", KeyValue = "PaymentCardSheet")]
        PaymentCardSheet
    }
}
