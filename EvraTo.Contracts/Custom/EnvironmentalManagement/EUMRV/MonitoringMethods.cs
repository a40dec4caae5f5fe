/*
 * Links a method id to an EmmId with an uncertainty level; null means no level was given.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class MonitoringMethods
    {
        [DataMember]
        public string MethodId { get; set; }
        [DataMember]
        public string EmmId { get; set; }
        [DataMember]
        public decimal? UncertaintyLevel { get; set; }
    }
}
