/*
 * One safety precaution attribute set for a source on a vessel, with a value, a comment and its
 * own PspId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedSafetyPrecautionResponse
    {
        [DataMember]
        public string MlaIdAttribute { get; set; }
        /// <summary>
        /// Plain bool, so an omitted value deserializes as false.
        /// </summary>
        [DataMember]
        public bool PspValue { get; set; }
        [DataMember]
        public string PspComment { get; set; }
        [DataMember]
        public string PspId { get; set; }
        [DataMember]
        public string MlaIdSourceType { get; set; }
        [DataMember]
        public string PspSourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
