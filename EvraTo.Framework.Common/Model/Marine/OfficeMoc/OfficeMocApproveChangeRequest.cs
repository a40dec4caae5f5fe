/*
 * Request to approve a change for the given ModId and MsaId, with a comment and a status id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMocApproveChangeRequest
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
