/*
 * Request for a reopened job, carrying free-text remarks, the job id and a status id, all as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class ReOpenedTorvalixJobDetailsRequest
    {
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TorvalixJobId { get; set; }
        [DataMember]
        public string TorvalixStatusId { get; set; }
    }
}
