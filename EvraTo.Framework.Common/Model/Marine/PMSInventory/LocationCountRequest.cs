/*
 * Serializable request for location counts on a vessel. It combines an unmapped-location flag, a
 * list of location group ids that may be null, and a free search string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LocationCountRequest
    {
        [DataMember]
        public bool IsUnmappedLocation { get; set; }
        [DataMember]
        public List<string> LocationGroupIds { get; set; }
        [DataMember]
        public string SearchParameter { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
