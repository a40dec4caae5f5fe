/*
 * Holds one past purchase of a part, with order, equipment, maker, port, supplier and price data,
 * as a serializable contract. Quantity and the unit figures are nullable, so missing values stay
 * null instead of zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PartCostHistoryDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string EquipmentModel { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string EquipmentSerNo { get; set; }
        [DataMember]
        public string EquipmentType { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string PartDrawingPos { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartMakersRef { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PchId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// Nullable int, so a missing quantity is null rather than 0.
        /// </summary>
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public decimal? UnitDiscount { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// Stored as its own value; this type does not compute it from price, discount or quantity.
        /// </summary>
        [DataMember]
        public decimal? UnitTotal { get; set; }
        [DataMember]
        public string UnitType { get; set; }
        /// <summary>
        /// A plain bool, so it is false unless it is set.
        /// </summary>
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
