/*
 * Serializable request that wraps an EditWorkOrderRequest together with a list of other mapped
 * work orders. It also carries old and new job descriptions, comments, an approval status, the
 * source, and an XML payload string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSRequest
    {
        [DataMember]
        public EditWorkOrderRequest EditRequest { get; set; }
        /// <summary>
        /// A list member can arrive null as well as empty, so readers should check for both.
        /// </summary>
        [DataMember]
        public List<MappedWorkOrder> OtherMappedComponents { get; set; }
        [DataMember]
        public string OldJobDescription { get; set; }
        [DataMember]
        public string NewJobDescription { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public bool IsShortlisted { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string TechnicalApprovalStatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Holds XML as plain text. The serializer escapes it like any other string and does not
        /// parse it.
        /// </summary>
        [DataMember]
        public string RequestXml { get; set; }
        [DataMember]
        public string RequestorComments { get; set; }
    }
}
