/*
 * Holds the notes text for one general-ledger voucher within an accounting company, with LgnId,
 * role, and who created and last updated it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class GeneralLedgerNotesMain
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable, so an unset one travels as DateTime.MinValue instead
        /// of being absent.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string LgnId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
