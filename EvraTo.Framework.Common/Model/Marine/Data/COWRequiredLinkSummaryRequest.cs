/*
 * Keys a required-link summary lookup by PpwId, source, source history, source type and vessel,
 * with every key passed as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWRequiredLinkSummaryRequest
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
