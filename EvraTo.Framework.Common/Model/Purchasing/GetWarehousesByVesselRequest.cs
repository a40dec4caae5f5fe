/*
 * Request contract that scopes a query to one accounting company and vessel, along with order
 * statuses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetWarehousesByVesselRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// An array of status enums despite the singular name; it may be null or empty.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus[] OrderStatus { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
