/*
 * Counts defects in one category for a vessel. Count is a plain int, so an unset count reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectCategory
    {
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
    }
}
