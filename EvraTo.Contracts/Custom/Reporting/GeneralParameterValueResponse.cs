/*
 * One parameter value with its id, description and short code; OrderSeq is a plain int that is 0
 * when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class GeneralParameterValueResponse
    {
        [DataMember]
        public string ValueId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public int OrderSeq { get; set; }
    }
}
