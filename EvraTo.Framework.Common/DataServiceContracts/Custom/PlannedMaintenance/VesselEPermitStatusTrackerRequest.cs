/*
 * Request contract carrying EphId, EpmId and a vessel identifier as strings, each null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselEPermitStatusTrackerRequest
    {
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
