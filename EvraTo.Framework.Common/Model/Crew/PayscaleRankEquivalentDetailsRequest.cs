/*
 * Request carrying a PhaId and a pay-scale rank id as a flat pair of strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayscaleRankEquivalentDetailsRequest
    {
        [DataMember]
        public string PhaId { get; set; }
        [DataMember]
        public string PayscaleRankId { get; set; }
    }
}
