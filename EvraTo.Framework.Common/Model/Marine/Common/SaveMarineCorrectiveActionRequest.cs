/*
 * Saves a batch of corrective action details for one source on a vessel. Each detail also has its
 * own SourceId, VesId and VlkIdSourceType fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SaveMarineCorrectiveActionRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public List<MarineCorrectiveActionDetail> CorrectiveActionDetails { get; set; }
    }
}
