/*
 * Serializable request for mapped locations on a vessel. Despite its singular name,
 * LocationGroupId is a list of group ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class GetExistingMappedLocationsRequest
    {
        [DataMember]
        public List<string> LocationGroupId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
