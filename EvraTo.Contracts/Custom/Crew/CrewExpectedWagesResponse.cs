/*
 * Data contract returning an expected wage for a rank, together with its NatId value and the rank
 * description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewExpectedWagesResponse
    {
        [DataMember]
        public string CEWId { get; set; }
        [DataMember]
        public double ExpectedWages { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
