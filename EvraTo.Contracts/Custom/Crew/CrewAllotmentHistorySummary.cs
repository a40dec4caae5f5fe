/*
 * Serializable history row for one allotment, with its dates, type, status, allottee, bank and
 * amount.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAllotmentHistorySummary
    {
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public DateTime? PostedDate { get; set; }
        [DataMember]
        public string AllotmentType { get; set; }
        [DataMember]
        public string AllotmentStatus { get; set; }
        [DataMember]
        public string Allottee { get; set; }
        [DataMember]
        public string BankName { get; set; }
        /// <summary>
        /// Decimal amount with CurrencyID beside it. The amount has no currency of its own, so the
        /// two must be read together.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        /// <summary>
        /// Nullable, null when the sender gives no date.
        /// </summary>
        [DataMember]
        public DateTime? RemittedDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
    }
}
