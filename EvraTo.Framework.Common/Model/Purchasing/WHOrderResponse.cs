/*
 * Carries one warehouse order row as a data contract. Every property is opted in with DataMember
 * and keeps its own name on the wire, so renaming a property changes the serialized name that the
 * other side must match.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class WHOrderResponse
    {
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? OrderDeliveryDate { get; set; }
        [DataMember]
        public DateTime? WarehouseExpectedDate { get; set; }
        /// <summary>
        /// Counts, weight and volume are nullable, so a missing value stays null instead of turning
        /// into zero.
        /// </summary>
        [DataMember]
        public int? NumberOfPieces { get; set; }
        [DataMember]
        public decimal? OrderWeight { get; set; }
        [DataMember]
        public decimal? OrderCbm { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderPriority { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
    }
}
