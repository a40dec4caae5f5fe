/*
 * Describes one quoted supplier order line. It holds identifiers, item number, part name and maker
 * reference, enquired quantity, pricing, discount, delivery days and notes, plus dangerous-goods
 * and harmonized-number fields for both the line and the part.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SupplierOrderLineQuoteDetail
    {
        [DataMember]
        public string SupplierOrderLineId { get; set; }
        /// <summary>
        /// ItemNo is a plain int and defaults to 0, while most other numeric members here are
        /// nullable.
        /// </summary>
        [DataMember]
        public int ItemNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VesselPartId { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public int? QuantityEnquired { get; set; }
        /// <summary>
        /// UnitPrice, BaseUnitPrice and DiscountPercent are stored separately, and none is computed
        /// from the others in this class.
        /// </summary>
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public int? ExWorkDays { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? Units { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public decimal? BaseUnitPrice { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public string DglId { get; set; }
        /// <summary>
        /// DglId, SolDangerousGoods and HarmonizedNumber each have a Part-prefixed twin below, and
        /// the two sets are independent members.
        /// </summary>
        [DataMember]
        public bool? SolDangerousGoods { get; set; }
        [DataMember]
        public string PartDglId { get; set; }
        [DataMember]
        public bool? PartSolDangerousGoods { get; set; }
        [DataMember]
        public string DglDiscription { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        [DataMember]
        public string PartHarmonizedNumber { get; set; }
    }
}
