/*
 * Pairs a comment text with an active flag, which is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.CrewSS
{
    [DataContract]
    public class HobCrewDataComment
    {
        [DataMember]
        public bool HrcActive { get; set; }
        [DataMember]
        public string HrcComment { get; set; }
    }
}
