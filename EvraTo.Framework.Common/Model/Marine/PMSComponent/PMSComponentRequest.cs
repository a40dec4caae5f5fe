/*
 * Wraps a component edit in a change request with its own workflow data. It records who raised the
 * request and when, with their role and rank, its source and status, and who closed it and when,
 * along with comments and a reason.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class PMSComponentRequest
    {
        /// <summary>
        /// Holds the old and new component values; the remaining properties describe the request
        /// around them.
        /// </summary>
        [DataMember]
        public EditComponentRequest EditRequest { get; set; }
        [DataMember]
        public string RequestBy { get; set; }
        /// <summary>
        /// RequestOn and ClosedOn are nullable, so an open request can carry no closing date.
        /// </summary>
        [DataMember]
        public DateTime? RequestOn { get; set; }
        [DataMember]
        public string RequestRole { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? ClosedOn { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public string ClosedByName { get; set; }
        [DataMember]
        public string ClosedRole { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string ReasonForChange { get; set; }
        [DataMember]
        public string RequestRank { get; set; }
    }
}
