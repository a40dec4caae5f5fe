/*
 * Describes one permit attached to a task by MtdId: its number, type, description, form name,
 * request date, validity window and expiry duration. JjdId, JjpId and IsFromJSA record a JSA
 * origin. MOCTaskBreakDownDetail holds these in TaskPermits.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCTaskPermit
    {
        [DataMember]
        public Guid? RowIdentifier { get; set; }
        [DataMember]
        public string MtpId { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string PermitDescription { get; set; }
        [DataMember]
        public string PermitNumber { get; set; }
        [DataMember]
        public string PermitType { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue when unset, while ValidFromDate and
        /// ValidToDate can be null.
        /// </summary>
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        /// <summary>
        /// Nothing here checks that ValidToDate does not fall before ValidFromDate.
        /// </summary>
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public bool IsFromJSA { get; set; }
        [DataMember]
        public string JjpId { get; set; }
        [DataMember]
        public string PermitId { get; set; }
        [DataMember]
        public string PermitFormName { get; set; }
        /// <summary>
        /// Held as a string, so its unit and format are left to the producer and the consumer.
        /// </summary>
        [DataMember]
        public string ExpiryDuration { get; set; }
    }
}
