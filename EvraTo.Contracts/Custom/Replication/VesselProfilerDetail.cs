/*
 * A vessel profile with size limits in KB and sync flags; every member is nullable except
 * IsFileAutoSync, which is false unless sent, so only the others can distinguish unset from off.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class VesselProfilerDetail
    {
        [DataMember]
        public int? VesselProfileId { get; set; }
        [DataMember]
        public int? UpperLimitSizeInKB { get; set; }
        [DataMember]
        public string VesselProfileName { get; set; }
        [DataMember]
        public bool? IsFileSync { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool IsFileAutoSync { get; set; }
        [DataMember]
        public int? AutoSyncAttachmentLimitInKB { get; set; }
    }
}
