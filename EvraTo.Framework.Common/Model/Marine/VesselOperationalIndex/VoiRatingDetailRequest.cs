/*
 * Picks out one rating detail by source id, vessel and module. All three are plain strings with no
 * check made here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VoiRatingDetailRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkModuleId { get; set; }
    }
}
