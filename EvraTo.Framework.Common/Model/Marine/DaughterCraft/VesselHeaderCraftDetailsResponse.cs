/*
 * Pairs one mother vessel header with the headers of its daughter vessels.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class VesselHeaderCraftDetailsResponse
    {
        /// <summary>
        /// The fully qualified name here and the short name on MotherVessel refer to the same type
        /// in this namespace.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.DaughterCraft.CraftHeaderDetailsResponse> DaughterVessels { get; set; }
        [DataMember]
        public CraftHeaderDetailsResponse MotherVessel { get; set; }
    }
}
