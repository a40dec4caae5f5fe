/*
 * Holds one alternative part number value together with the ids VivId, ApnId and MlaId, the
 * MlaName text and a nullable deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class AlternativePartNumber
    {
        [DataMember]
        public string ApnValue { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string MlaName { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ApnId { get; set; }
    }
}
