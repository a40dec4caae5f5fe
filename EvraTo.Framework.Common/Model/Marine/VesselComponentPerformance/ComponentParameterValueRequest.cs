/*
 * Requests parameter values for one component on a vessel, with an IsGenerator flag. SystemAreaId
 * is typed as VesselComponentKeys, so sender and receiver must share that enum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class ComponentParameterValueRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsGenerator { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.VesselComponentKeys SystemAreaId { get; set; }
    }
}
