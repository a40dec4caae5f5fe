/*
 * Describes one variance entry with its ids, reference number, date, assignee id and name,
 * currency, cost, remarks, attachment count and a deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Drydock
{
    [DataContract]
    public class DrydockVarianceDetail
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string DvdId { get; set; }
        [DataMember]
        public string VarianceReferenceNumber { get; set; }
        [DataMember]
        public DateTime? VarianceDate { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string AssignedTo { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// A decimal keeps the cost exact. It is nullable and carries no currency of its own; the
        /// currency sits in the separate Currency string.
        /// </summary>
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// A nullable count, so a missing count is null rather than 0.
        /// </summary>
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
