/*
 * Names the pay-scale items used for allotments. Each attributed member carries a display name, a
 * key value and a separate LiveKeyValue string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum AllotmentPayScaleItem
    {
        [EnumValueData(Name = "Fixed", KeyValue = "GLAS00000004", LiveKeyValue = "Allotment (Fixed)")]
        FixedAllotment,
        [EnumValueData(Name = "Extra", KeyValue = "WAGI00000020", LiveKeyValue = "Allotment (Extra)")]
        ExtraAllotment,
        [EnumValueData(Name = "Payment Card", KeyValue = "VGR400000001", LiveKeyValue = "Payment Card")]
        PaymentCard,
        [EnumValueData(Name = "Final BOW", KeyValue = "GLAZ00000002", LiveKeyValue = "Final BOW")]
        FinalBOW,
        [EnumValueData(Name = "Other Deduction", KeyValue = "ODES00000001", LiveKeyValue = "Other Deduction")]
        OtherDeduction,
        /// <summary>
        /// Has no EnumValueData, so there is no name or key to read for it. Its 5 simply continues
        /// after OtherDeduction, which is 4.
        /// </summary>
        Allotment = 5,
        /// <summary>
        /// An alias that equals FixedAllotment (0) and repeats the same attribute, so both names
        /// convert to and from the same number.
        /// </summary>
        [EnumValueData(Name = "Fixed", KeyValue = "GLAS00000004", LiveKeyValue = "Allotment (Fixed)")]
        Fixed_Allotment = FixedAllotment,


    }
}
