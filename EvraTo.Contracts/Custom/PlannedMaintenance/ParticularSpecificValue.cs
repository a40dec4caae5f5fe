/*
 * Serializable parameter value string tied to the PpsId and PtrId keys as they stand.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ParticularSpecificValue
    {
        [DataMember]
        public string ParameterValue { get; set; }
        [DataMember]
        public string PpsId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
