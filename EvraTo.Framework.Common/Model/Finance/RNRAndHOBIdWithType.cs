/*
 * Pairs an RNRAndHOBId string with a Type string; neither is constrained or validated here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RNRAndHOBIdWithType
    {
        [DataMember]
        public string RNRAndHOBId { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
