/*
 * Request for landing details: a VesselId, an EscalationStatusId, and flags for escalation,
 * expired permits, stakeholder detail and temporary MOCs.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCLandingDetailRequest
    {
        [DataMember]
        public string EscalationStatusId { get; set; }
        [DataMember]
        public bool IsEscalation { get; set; }
        [DataMember]
        public bool IsExpiredPermitDetail { get; set; }
        /// <summary>
        /// The only nullable flag here, so null is a third state distinct from false, and the
        /// receiver decides what it means.
        /// </summary>
        [DataMember]
        public bool? IsTemporaryMOC { get; set; }
        [DataMember]
        public bool ShowStakeholderDetail { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
