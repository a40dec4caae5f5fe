/*
 * Two previous-year voucher kinds, BroughtForward (0) and RollAndClear (1), each with a display
 * Name and a six-letter KeyValue code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum PreviousYearVoucherType
    {
        [EnumValueData(Name = "Brought Forward", KeyValue = "BRTFWD")]
        BroughtForward,
        [EnumValueData(Name = "Roll and Clear", KeyValue = "ROLCLR")]
        RollAndClear
    }
}
