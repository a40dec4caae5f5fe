/*
 * Request to change a sales order's Status, with an optional ReasonId and close or reject reason
 * text; all fields are strings with no checks here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class UpdateSalesOrderStatusRequest
    {
        [DataMember]
        public string SalesOrderId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string CloseReasonDesc { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string RejectReasonDesc { get; set; }
    }
}
