/*
 * Lists the statuses an allotment can hold, numbered 0 to 12 by position, each with a display name
 * and key value. Because the number comes from position, a member inserted mid-list shifts the
 * value of every member after it. The KeyValue strings do not change when that happens.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum ApsAllotmentStatus
    {
        [EnumValueData(Name = "From ShipSure - Not in List", KeyValue = "SYST00000112")]
        From_ShipSure,
        [EnumValueData(Name = "Updated", KeyValue = "SYST00000113")]
        Updated,
        [EnumValueData(Name = "Verified", KeyValue = "SYST00000114")]
        Verified,
        [EnumValueData(Name = "Locked", KeyValue = "SYST00000116")]
        Locked,
        [EnumValueData(Name = "Funds Requested", KeyValue = "SYST00000117")]
        FundsRequested,
        /// <summary>
        /// This key, like FailedBankTx's, is the same string BankFileStatus uses for its member of
        /// the same display name. The numbers differ, though (5 here, 0 there), so casting between
        /// the two types does not pair them.
        /// </summary>
        [EnumValueData(Name = "Submitted to Bank", KeyValue = "SYST00000118")]
        SubmittedtoBank,
        [EnumValueData(Name = "Excluded", KeyValue = "SYST00000120")]
        Excluded,
        [EnumValueData(Name = "Failed Bank Tx", KeyValue = "SYST00000238")]
        FailedBankTx,
        [EnumValueData(Name = "Ready for Bank", KeyValue = "SYST00000009")]
        ReadyforBank,
        [EnumValueData(Name = "Preparing Payslip", KeyValue = "SYST00000101")]
        Preparing_Payslip,
        [EnumValueData(Name = "Completed", KeyValue = "SYST00000069")]
        Completed,
        [EnumValueData(Name = "Allotment List Sent", KeyValue = "SYST00000275")]
        Allotment_List_Sent,
        [EnumValueData(Name = "Cancelled", KeyValue = "OSLO00000851")]
        Cancelled,
    }
}
