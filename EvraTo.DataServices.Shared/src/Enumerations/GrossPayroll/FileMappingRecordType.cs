/*
 * Two kinds of file-mapping record, transaction rows and summary totals, each tied to a key code;
 * Transaction has value 0 and is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum FileMappingRecordType
    {
        [EnumValueData(Name = "Transaction", KeyValue = "SYST00000049")]
        Transaction = 0,
        [EnumValueData(Name = "Summary_Totals", KeyValue = "SYST00000050")]
        Summary_Totals = 1,
    }
}
