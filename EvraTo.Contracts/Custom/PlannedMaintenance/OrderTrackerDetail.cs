/*
 * Serializable row of order timeline data. Each stage has a nullable date, and most stages also
 * have a matching name field. AetId uses the shared OrderAuditLogEventType enum. RowNumber is a
 * plain int that reads back as zero when it is not sent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderTrackerDetail
    {
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public DateTime? AuthoriseDate { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? DueForDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string UserName { get; set; }
        /// <summary>
        /// Nullable enum, so an absent event type stays null instead of falling back to the enum's
        /// zero member.
        /// </summary>
        [DataMember]
        public OrderAuditLogEventType? AetId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string AuthoriseBy { get; set; }
        [DataMember]
        public string OrderedBy { get; set; }
        [DataMember]
        public string ExpectedDeliveryBy { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public DateTime? ConvertToEnquiryDate { get; set; }
        [DataMember]
        public DateTime? EnquiryInProgressDate { get; set; }
        [DataMember]
        public DateTime? QuoteAvailableDate { get; set; }
        [DataMember]
        public string ConvertToEnquiryBy { get; set; }
        [DataMember]
        public string EnquiryInProgressBy { get; set; }
        [DataMember]
        public string QuoteAvailableBy { get; set; }
        /// <summary>
        /// Non-nullable, so it is zero when not supplied.
        /// </summary>
        [DataMember]
        public int RowNumber { get; set; }
    }
}
