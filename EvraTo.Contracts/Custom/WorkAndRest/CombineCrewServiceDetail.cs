/*
 * Links one CrewId to two WrkId values, FirstWrkId and SecondWrkId, as plain serializable strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CombineCrewServiceDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstWrkId { get; set; }
        [DataMember]
        public string SecondWrkId { get; set; }
    }
}
