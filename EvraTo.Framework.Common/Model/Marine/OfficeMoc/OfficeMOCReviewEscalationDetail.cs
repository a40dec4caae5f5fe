/*
 * Carries a comment, the escalation type and status ids for one change record on a vessel; every
 * member is a string, including both lookup ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMOCReviewEscalationDetail
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string MedId { get; set; }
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
