/*
 * Describes one audit row for a voucher: its company ids and name, account code, invoice number
 * and date, the update date and type, and a free-text reason.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceAuditResponse
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// UpdateDate and InvoiceDate are nullable, so a row that lacks either date deserializes as
        /// null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? UpdateDate { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string UpdateType { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
