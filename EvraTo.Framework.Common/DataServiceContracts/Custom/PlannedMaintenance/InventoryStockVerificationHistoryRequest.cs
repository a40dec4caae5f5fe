/*
 * Request for the stock verification history of one inventory item. No Order is set, so members
 * serialize alphabetically (PilIds, VesId, VivId) rather than in source order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryStockVerificationHistoryRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public List<string> PilIds { get; set; }
    }
}
