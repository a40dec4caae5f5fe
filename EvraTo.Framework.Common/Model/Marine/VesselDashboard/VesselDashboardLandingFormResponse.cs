/*
 * Carries landing form counts for one vessel's dashboard as a data contract. The counts are plain
 * ints, so an omitted one reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VesselDashboardLandingFormResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int PortAssignedCount { get; set; }
        [DataMember]
        public int PortUnassignedCount { get; set; }
        [DataMember]
        public int ExpectedItemToBeReturnCount { get; set; }
    }
}
