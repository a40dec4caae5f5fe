/*
 * Keys a corrective action lookup by source id, vessel id and source type, the same three fields
 * as the causation detail request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MarineCorrectiveActionDetailRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
    }
}
