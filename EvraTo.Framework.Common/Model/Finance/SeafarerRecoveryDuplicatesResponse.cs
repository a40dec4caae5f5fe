/*
 * Describes one recovery found as a duplicate: its linked invoice (status, number, company and
 * voucher), amount, currency and auxiliary count, the recovery company, account and action, the
 * seafarer's name and PCN, and crew and service types.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveryDuplicatesResponse
    {
        /// <summary>
        /// InvStatus, AuxCount, Amount and Intercompany are nullable, so each may be absent on the
        /// wire instead of reading as zero or false.
        /// </summary>
        [DataMember]
        public int? InvStatus { get; set; }
        [DataMember]
        public int? AuxCount { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public bool? Intercompany { get; set; }
        [DataMember]
        public string DuplicateRecoveryId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string InvCoyId { get; set; }
        [DataMember]
        public string InvVoucher { get; set; }
        [DataMember]
        public string RecoveryType { get; set; }
        [DataMember]
        public string RecoveryCompanyId { get; set; }
        [DataMember]
        public string RecoveryCompany { get; set; }
        [DataMember]
        public string SeafarerName { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string RecoveryAccount { get; set; }
        [DataMember]
        public string RecoveryAccDesc { get; set; }
        [DataMember]
        public string RecoveryAction { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Crew and service types each come as an id plus a description, like the RecoveryAccount
        /// and RecoveryAccDesc pair above.
        /// </summary>
        [DataMember]
        public string CrewTypeId { get; set; }
        [DataMember]
        public string CrewTypeDescription { get; set; }
        [DataMember]
        public string ServiceTypeId { get; set; }
        [DataMember]
        public string ServiceTypeDescription { get; set; }
    }
}
