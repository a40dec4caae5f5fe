/*
 * Stakeholder review request carrying a comment for the given ModId and MsaId; unlike the approve
 * request, it has no status id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMocReviewStakeholderRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MsaId { get; set; }
    }
}
