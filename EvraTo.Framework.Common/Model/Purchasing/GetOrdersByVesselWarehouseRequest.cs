/*
 * Request contract that selects orders by accounting company, vessel, warehouse and a set of order
 * statuses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetOrdersByVesselWarehouseRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// An array of status enums; nothing in this type tells a null array apart from an empty
        /// one.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus[] OrderStatuses { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WarehouseId { get; set; }
    }
}
