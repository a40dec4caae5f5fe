/*
 * Links a monitoring method id to an emission source id, with its own id and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EmissionSources
    {
        [DataMember]
        public string MethodId { get; set; }
        [DataMember]
        public string EmissionSourceId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string EasId { get; set; }
    }
}
