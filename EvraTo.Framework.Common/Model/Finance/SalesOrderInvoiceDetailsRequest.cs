/*
 * Request identifying one sales order by CoyId and SalesOrderNo, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesOrderInvoiceDetailsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SalesOrderNo { get; set; }
    }
}
