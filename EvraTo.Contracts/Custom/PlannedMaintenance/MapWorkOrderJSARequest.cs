/*
 * Ties a JSA job to a work order for a component on a vessel, with work planning and history ids
 * alongside.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MapWorkOrderJSARequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string JsaJobId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// UpdatedSite is a free string; the contract places no limits on its value.
        /// </summary>
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}
