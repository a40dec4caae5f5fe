/*
 * Identifies an order by CoyId and OrderNo plus a PurchaseOrderType in a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class CheckOrderCertificatesReceivedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// Non-nullable enum, so an omitted OrderType deserializes as the enum's zero value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
    }
}
