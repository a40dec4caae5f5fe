/*
 * Asks to undo one voucher of an accounting company, with a posting date, a reason, and whether
 * the accounting company rate applies.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UndoVoucherRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Not nullable, so a missing date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime PostingDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public bool IsApplicableForAccCompanyRate { get; set; }
        [DataMember]
        public string UndoReason { get; set; }
    }
}
