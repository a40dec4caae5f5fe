/*
 * Serializable link between a job and a permit, with the map row's own id, an attribute type and a
 * deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PPMJobParameterMap
    {
        [DataMember]
        public string PermitId { get; set; }
        [DataMember]
        public string PermitName { get; set; }
        [DataMember]
        public string AttributeType { get; set; }
        /// <summary>
        /// Serialized under the name Isdeleted exactly as written.
        /// </summary>
        [DataMember]
        public bool Isdeleted { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobPermitMapId { get; set; }
    }
}
