/*
 * Request contract for checking an alternative number of a given type against a component on one
 * vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentCheckRequest
    {
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AlternativeNumberTypeId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
    }
}
