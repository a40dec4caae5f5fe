/*
 * Serializable per-vessel setup with a nullable integer period and an active flag that reads back
 * false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponementSetupResponse
    {
        [DataMember]
        public int? Period { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
