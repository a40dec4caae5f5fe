/*
 * Groups one mother entry and a list of daughter entries, both of type CraftHeaderDetailsResponse,
 * with a vessel id and name in a data contract; DaughterVessels is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.Model.DryDocking
{
    [DataContract]
    public class VesselOverviewCraftResponse
    {
        [DataMember]
        public List<CraftHeaderDetailsResponse> DaughterVessels { get; set; }
        [DataMember]
        public CraftHeaderDetailsResponse MotherVessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
