/*
 * Lists date patterns for a file name, each with a key code; DDMMYY has value 0, so an unset field
 * of this type holds it.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum FileNameDateFormat
    {
        [EnumValueData(Name = "DDMMYY", KeyValue = "SYST00000278")]
        DDMMYY = 0,
        [EnumValueData(Name = "MMDDYY", KeyValue = "SYST00000279")]
        MMDDYY = 1,
        [EnumValueData(Name = "YYXDD", KeyValue = "SYST00000280")]
        YYXDD = 2,
        [EnumValueData(Name = "YYMMDD", KeyValue = "SYST00000281")]
        YYMMDD = 3,
    }
}
