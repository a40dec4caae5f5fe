/*
 * One row of sales order data returned for a product lookup: order number, quote name, customer,
 * currency and total, with the stage and the status each given as id, name and description. It
 * holds no logic, and each property name is its serialized name, so renaming one changes what
 * callers read.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderDetailsByProductIdResponse
    {
        /// <summary>
        /// Nullable, so a missing total is sent as null rather than as zero.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string QuoteName { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StageName { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CurrId { get; set; }
    }
}
