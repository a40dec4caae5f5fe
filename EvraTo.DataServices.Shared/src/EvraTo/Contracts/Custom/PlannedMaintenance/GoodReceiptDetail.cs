/*
 * The receipt of one order line: ordered, received, previously received, used and damaged
 * quantities, quality and rejection flags, port and date, dangerous goods and ODS gas data,
 * inventory weight and volume with units, rental company, warranty, certificates, stock locations
 * and, when serial numbers are tracked, their entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptDetail
    {
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string DamagedQtyRemark { get; set; }
        [DataMember]
        public bool IncorrectItem { get; set; }
        [DataMember]
        public bool IsItemRejected { get; set; }
        /// <summary>
        /// Nullable decimal, with its explanation kept in DamagedQtyRemark.
        /// </summary>
        [DataMember]
        public decimal? ItemDamagedQty { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public int? OrderLineNumber { get; set; }
        [DataMember]
        public decimal? OrderedQuantity { get; set; }
        /// <summary>
        /// Plain int, so it is 0 when not set; no range is enforced here.
        /// </summary>
        [DataMember]
        public int PackingQuality { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public bool PoorQuality { get; set; }
        /// <summary>
        /// A port id per line, alongside the header's ReceivedPortId.
        /// </summary>
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public decimal? ReceivedQuantity { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string DangerousGoodsId { get; set; }
        [DataMember]
        public bool IncludeInventoryInStockReport { get; set; }
        /// <summary>
        /// Volume and weight each pair with a unit string field; read the number together with its
        /// unit.
        /// </summary>
        [DataMember]
        public decimal? InventoryVolume { get; set; }
        [DataMember]
        public string InventoryVolumeMeasurementUnit { get; set; }
        [DataMember]
        public decimal? InventoryWeight { get; set; }
        [DataMember]
        public string InventoryWeightMeasurementUnit { get; set; }
        [DataMember]
        public bool IsInventoryDangerousGoods { get; set; }
        [DataMember]
        public bool IsServiceOrderLine { get; set; }
        [DataMember]
        public string OdsGasType { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        /// <summary>
        /// Quantities are nullable decimals, so null stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? PreviouslyReceivedQuantity { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string RentedCompany { get; set; }
        [DataMember]
        public string RentedCompanyId { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public decimal? UsedQuantity { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        /// <summary>
        /// Quantities of this line per stock location, each with optional condition-based splits.
        /// </summary>
        [DataMember]
        public List<InventoryLocation> InventoryLocations { get; set; }
        /// <summary>
        /// Sits beside UniqueIdentifiers; nothing in this class ties the flag to that list, so
        /// producers must keep them consistent.
        /// </summary>
        [DataMember]
        public bool TrackSerialNumber { get; set; }
        [DataMember]
        public List<SpareSerialNumberDetailResponse> UniqueIdentifiers { get; set; }
    }
}
