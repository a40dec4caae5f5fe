/*
 * Records an escalation review comment keyed by MedId and ModId, with MoaId values for the
 * escalation type and status, and the VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCReviewEscalationDetail
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string MedId { get; set; }
        /// <summary>
        /// Holds an MoaId-style key, not a description; MOCTaskEscalation carries the same
        /// MoaIdStatus member name.
        /// </summary>
        [DataMember]
        public string MoaIdEscalationType { get; set; }
        [DataMember]
        public string MoaIdStatus { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
