/*
 * Nested lookup part of the dry-dock record, carrying a VlkName and VlkDescription pair.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes
{
    [DataContract]
    public class VesselAttributeLookup
    {
        [DataMember]
        public string VlkDescription { get; set; }
        [DataMember]
        public string VlkName { get; set; }
    }
}
