/*
 * Flat history row of one part purchase: order, port, supplier, vessel, equipment and part
 * descriptors, quantity and unit pricing.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class PartCostHistoryEntity : EntityBase2
    {
        public string CoyId { get; set; }
        public string CurId { get; set; }
        public string EquipmentModel { get; set; }
        public string EquipmentName { get; set; }
        public string EquipmentSerNo { get; set; }
        public string EquipmentType { get; set; }
        public string MakerName { get; set; }
        public DateTime? OrderDate { get; set; }
        public string OrderName { get; set; }
        public string OrderNo { get; set; }
        public string PartDrawingPos { get; set; }
        public string PartId { get; set; }
        public string PartMakersRef { get; set; }
        public string PartName { get; set; }
        public string PchId { get; set; }
        public string PortId { get; set; }
        public string PortName { get; set; }
        /// <summary>
        /// Quantity is int? and the prices are decimal?, so a null anywhere makes any product or
        /// total computed from them null.
        /// </summary>
        public int? Quantity { get; set; }
        public Guid Rowguid { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// Unit discount, price and total are stored separately; nothing here derives the total
        /// from price and discount.
        /// </summary>
        public decimal? UnitDiscount { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? UnitTotal { get; set; }
        public string UnitType { get; set; }
        public string VesName { get; set; }
        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool ByPassAutoAuditing { get; set; }
    }
}
