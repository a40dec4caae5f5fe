/*
 * Request for the order line detail of one order, identified by CoyId and OrderNumber, with a
 * PurchaseOrderType and a VesselId. An omitted OrderType reads as the enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetVesselOrderLineDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
