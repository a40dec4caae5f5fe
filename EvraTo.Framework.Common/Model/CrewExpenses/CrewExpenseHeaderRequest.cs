/*
 * Describes one crew expense claim header: the crew member, rank, vessel and service record,
 * currency, status, payment choice, comments and its expense lines. TotalValue is stored, not
 * summed, so it matches the lines in ExpenseDetails only if the sender keeps it so; for lines of
 * 10.50 and 4.25 the total must be sent as 14.75.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class CrewExpenseHeaderRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PCN { get; set; }
        /// <summary>
        /// Not nullable, so a missing parent id arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public int ParentHeaderId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public string Fullname { get; set; }
        [DataMember]
        public string ServiceRecordId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? SubmittedDate { get; set; }
        [DataMember]
        public string AssignmentDescription { get; set; }
        [DataMember]
        public string CompanyAccountingId { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public int? PaymentType { get; set; }
        [DataMember]
        public string PaymentMethodId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        /// <summary>
        /// Null when no lines were sent; each line carries its own HeaderId and ExpenseHeaderId,
        /// and nothing here checks them against Id.
        /// </summary>
        [DataMember]
        public List<CrewExpenseDetails> ExpenseDetails { get; set; }
        [DataMember]
        public decimal TotalValue { get; set; }
    }
}
