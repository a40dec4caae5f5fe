/*
 * Asks for components on a vessel whose counters are not updated, with a flag for the hotel
 * maintenance case.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class NonUpdatedCounterComponentRequest
    {
        [DataMember]
        public bool IsFromHotelMaintenance { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
