/*
 * Request data contract holding a CoyId and an order number for each of two orders, suffixed Po
 * and So, plus an SlpId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class LinkedUnlinkedSalesPORequest
    {
        [DataMember]
        public string CoyIdPo { get; set; }
        [DataMember]
        public string CoyIdSo { get; set; }
        [DataMember]
        public string OrderNoPo { get; set; }
        [DataMember]
        public string OrderNoSo { get; set; }
        [DataMember]
        public string SlpId { get; set; }
    }
}
