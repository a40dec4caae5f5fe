/*
 * Asks for VOI ratings to be closed for one vessel and module. It lists the source ids concerned,
 * with a single reason shared by all of them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class CloseVoiRatingRequest
    {
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public List<string> SourceIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkModuleId { get; set; }
    }
}
