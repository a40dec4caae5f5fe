/*
 * Carries one vessel e-permit record: its identifiers, status name and colour, validity dates, who
 * reported it and where, and links to a JSA and a work plan, with counts of linked items. It has
 * no logic. Every property is a plain auto-property marked DataMember. With no Name or Order
 * given, each one is serialized under its own property name, and renaming a property changes the
 * wire contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitResponse
    {
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        /// <summary>
        /// Nullable, so a permit without a start date is serialized as nil rather than as a default
        /// DateTime. PermitToDate and ReportDate work the same way.
        /// </summary>
        [DataMember]
        public DateTime? PermitFromDate { get; set; }
        [DataMember]
        public string PermitNo { get; set; }
        [DataMember]
        public DateTime? PermitToDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string WorkLocationName { get; set; }
        [DataMember]
        public string ReportedById { get; set; }
        [DataMember]
        public string WorkLocationId { get; set; }
        /// <summary>
        /// A reference type that is null unless the producer fills it, so readers must handle null
        /// as well as an empty list.
        /// </summary>
        [DataMember]
        public List<string> MappedRoleIds { get; set; }
        [DataMember]
        public string MlaIdNextStep { get; set; }
        [DataMember]
        public string JsaId { get; set; }
        [DataMember]
        public string JsaUpdatedSite { get; set; }
        /// <summary>
        /// Nullable, unlike the link counts below, so a missing JSA reference number can be told
        /// apart from 0.
        /// </summary>
        [DataMember]
        public int? JsaRefNo { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkPlanningNumber { get; set; }
        [DataMember]
        public string WorkPlanningStatusId { get; set; }
        [DataMember]
        public string WorkPlanningStatusName { get; set; }
        [DataMember]
        public string WorkPlanningStatusColor { get; set; }
        [DataMember]
        public string JsaStatusId { get; set; }
        [DataMember]
        public string JsaStatusName { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        /// <summary>
        /// The four link counts are plain ints, so a count left out of incoming data deserializes
        /// as 0.
        /// </summary>
        [DataMember]
        public int LinkedWorkOrderCount { get; set; }
        [DataMember]
        public int LinkedJSACount { get; set; }
        [DataMember]
        public int LinkedCowCount { get; set; }
        [DataMember]
        public int LinkedAttachmentCount { get; set; }
    }
}
