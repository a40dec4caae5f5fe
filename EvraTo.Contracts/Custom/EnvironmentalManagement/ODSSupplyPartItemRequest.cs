/*
 * Gathers the vessel, order and item identifiers used to look up one ODS supply part item, as a
 * serialisable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSSupplyPartItemRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string EnzId { get; set; }
        [DataMember]
        public string RodId { get; set; }
    }
}
