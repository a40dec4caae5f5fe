/*
 * Serializable record of one salary transfer letter for a crew member: crew names, rank,
 * nationality and PCN, issue and expiry dates, who issued it, a NOC received date, status,
 * attachment count and a cancelled flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewSalaryTransferLetterDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string IssuedById { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string CrewSalaryTransferId { get; set; }
        [DataMember]
        public string CrewAllotmentId { get; set; }
        /// <summary>
        /// Dates are nullable, so unset issue, expiry and NOC dates arrive as null.
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public DateTime? NOCReceivedDate { get; set; }
        /// <summary>
        /// Status is a nullable int and StatusDescription a separate string; nothing keeps them in
        /// step.
        /// </summary>
        [DataMember]
        public int? Status { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public int? NoOfAttachments { get; set; }
        /// <summary>
        /// Plain bool, so an omitted value reads as not cancelled.
        /// </summary>
        [DataMember]
        public bool Cancelled { get; set; }
    }
}
