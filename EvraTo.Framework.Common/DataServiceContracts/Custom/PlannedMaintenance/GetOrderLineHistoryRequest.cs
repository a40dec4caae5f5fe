/*
 * Request for the order line history of one vessel part, scoped by CoyId and VesselId; all three
 * keys are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetOrderLineHistoryRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselPartId { get; set; }
    }
}
