/*
 * Serializable data contract for one summary row keyed by vessel, company and a PosId. The PosId
 * comes with its display name, sort order and front-display flag, and the row also holds the order
 * status, an optional stage, order counts and fleet.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderSummaryVessel
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PosIdDisplayName { get; set; }
        [DataMember]
        public int PosSortOrder { get; set; }
        [DataMember]
        public bool PosIsDisplayFront { get; set; }
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        /// <summary>
        /// Nullable, unlike OrderStatus, so a row can carry a status with no stage. The counts
        /// below are nullable too, so null stays distinct from zero orders.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }
        [DataMember]
        public int? CountOfOrders { get; set; }
        [DataMember]
        public int? CountOfUrgentOrders { get; set; }
        [DataMember]
        public string FleetId { get; set; }
    }
}
