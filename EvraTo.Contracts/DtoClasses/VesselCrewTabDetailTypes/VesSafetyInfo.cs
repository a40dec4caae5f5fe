/*
 * Pairs an int LsaCapacity, read as 0 when omitted, with a VciId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes
{
    [DataContract]
    public class VesSafetyInfo
    {
        [DataMember]
        public int LsaCapacity { get; set; }
        [DataMember]
        public string VciId { get; set; }
    }
}
