/*
 * Returns one authority with its MlaId, display name, a count of mapped crew and a nullable
 * decimal sequence number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class AuthorityCrewResponse
    {
        [DataMember]
        public string AuthorityName { get; set; }
        [DataMember]
        public int MappedCrewCount { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public decimal? SeqNumber { get; set; }
    }
}
