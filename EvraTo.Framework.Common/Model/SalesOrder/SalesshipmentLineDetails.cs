/*
 * One sales order line as it appears on a shipment: line identity, item and component names,
 * pricing, status as id, name and description, ordered and shipped quantities, and the ship date.
 * Every value is a string or a nullable type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesshipmentLineDetails
    {
        [DataMember]
        public string SorId { get; set; }
        [DataMember]
        public decimal? SorUnitPrice { get; set; }
        [DataMember]
        public decimal? SorDiscount { get; set; }
        [DataMember]
        public int? SorLineNo { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string InventoryName { get; set; }
        [DataMember]
        public string MunId { get; set; }
        [DataMember]
        public string MakerReferenceNo { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string SorText { get; set; }
        [DataMember]
        public string SorStatusId { get; set; }
        [DataMember]
        public string SorStatusName { get; set; }
        [DataMember]
        public string SorStatusDesc { get; set; }
        /// <summary>
        /// Both are int?, and subtraction on nullable ints yields null if either side is null: 10 -
        /// 4 gives 6, but 10 - null gives null, not 10.
        /// </summary>
        [DataMember]
        public int? OrderedQty { get; set; }
        [DataMember]
        public int? ShipQty { get; set; }
        [DataMember]
        public DateTime? ShipDate { get; set; }
    }
}
