/*
 * Lists one vessel with no assignment: its identity, build date, size, type id and name, and age.
 * Size and age are text, so they compare as strings unless parsed.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class UnassignedVesselsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public DateTime? BuiltDate { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VesselAge { get; set; }
    }
}
