/*
 * Data contract for one dispensation record tied to a crew member's service. It holds service
 * dates and vessel, document, type and status, request and approval details, notes, coverage and
 * statutory flags, and an attachment count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDispensationDetail
    {
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        /// <summary>
        /// IsCancelled is a plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string VesselIdInternal { get; set; }
        [DataMember]
        public string DispensationId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// NoOfAttachment is nullable, so null (no count sent) is distinct from 0.
        /// </summary>
        [DataMember]
        public int? NoOfAttachment { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Approval is sent through three independent strings, ApprovedBy, ApprovedByIdentifier and
        /// GrantedByExternal, with ApprovedOn as a nullable date.
        /// </summary>
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RequestedByDescription { get; set; }
        [DataMember]
        public string ApprovedByIdentifier { get; set; }
        [DataMember]
        public string GrantedByExternal { get; set; }
        /// <summary>
        /// FlagCoverage is a plain bool, so it reads false when not sent.
        /// </summary>
        [DataMember]
        public bool FlagCoverage { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// IsStautory and IsServiceInactive are nullable, so each has a third, unset state besides
        /// true and false.
        /// </summary>
        [DataMember]
        public bool? IsStautory { get; set; }
        [DataMember]
        public string DsgId { get; set; }
        [DataMember]
        public string WaiverProcess { get; set; }
        [DataMember]
        public bool? IsServiceInactive { get; set; }
    }
}
