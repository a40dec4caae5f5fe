/*
 * Request contract that locates an order line by CoyId, order number and line identifier; the
 * casing of OrderlineId is also its wire name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderlineAuditLogRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderlineId { get; set; }
    }
}
