/*
 * Holds the two bank file outcomes, values 0 and 1. They use the same key strings as the matching
 * ApsAllotmentStatus members, so the two types line up by key rather than by number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum BankFileStatus
    {
        [EnumValueData(Name = "Submitted to Bank", KeyValue = "SYST00000118")]
        SubmittedToBank,
        [EnumValueData(Name = "Failed Bank Tx", KeyValue = "SYST00000238")]
        FailedBankTx,
    }
}
