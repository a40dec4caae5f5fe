/*
 * Carries a stakeholder review: the MsaId and ModId keys, a free-text Comment and a status id in
 * MoaIdStatus, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class ReviewStakeholderRequest
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string MoaIdStatus { get; set; }
    }
}
