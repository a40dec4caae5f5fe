/*
 * Request naming an order by AccountingCompanyId and OrderNumber; CheckCountOnly is a flag for the
 * receiver and is false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public bool CheckCountOnly { get; set; }
    }
}
