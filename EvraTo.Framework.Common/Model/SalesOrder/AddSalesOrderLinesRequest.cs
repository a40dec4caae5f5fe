/*
 * Request data contract carrying a batch of AddSalesOrderLineDetail entries together with a CoyId
 * and an SloOrderNo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class AddSalesOrderLinesRequest
    {
        [DataMember]
        public List<AddSalesOrderLineDetail> AddSalesOrderLineDetails { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SloOrderNo { get; set; }
    }
}
