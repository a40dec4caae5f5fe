/*
 * Selects engine performance data by component, system area and vessel.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class VesselEnginePerformanceRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// The enum field cannot be null, so leaving it unset sends the enum's zero value.
        /// </summary>
        [DataMember]
        public VesselComponentKeys SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
