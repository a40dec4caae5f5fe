/*
 * Lists the format settings of a bank file, values 0 to 7 in member order. Each has a Name equal
 * to its member name and a key value. The keys rise with value but skip numbers, so neither can be
 * computed from the other.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum BankFileFormatType
    {
        [EnumValueData(Name = "DATE_CCYYMMDD", KeyValue = "SYST00000018")]
        DATE_CCYYMMDD,
        [EnumValueData(Name = "DATE_DDMMCCYY", KeyValue = "SYST00000019")]
        DATE_DDMMCCYY,
        [EnumValueData(Name = "DATE_MMDDCCYY", KeyValue = "SYST00000031")]
        DATE_MMDDCCYY,
        [EnumValueData(Name = "PAD_LEFT_0s_2DP_NO_POINT", KeyValue = "SYST00000033")]
        PAD_LEFT_0s_2DP_NO_POINT,
        [EnumValueData(Name = "PAD_LEFT_0s_4DP_NO_POINT", KeyValue = "SYST00000034")]
        PAD_LEFT_0s_4DP_NO_POINT,
        [EnumValueData(Name = "DATE_CCYYDDMM", KeyValue = "SYST00000045")]
        DATE_CCYYDDMM,
        [EnumValueData(Name = "PAD_RIGHT_SPACES", KeyValue = "SYST00000263")]
        PAD_RIGHT_SPACES,
        [EnumValueData(Name = "PAD_LEFT_0s", KeyValue = "SYST00000264")]
        PAD_LEFT_0s

    }
}
