/*
 * Pairs a DwoId with a VesId and vessel name for serialization.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class DefectSummary
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
