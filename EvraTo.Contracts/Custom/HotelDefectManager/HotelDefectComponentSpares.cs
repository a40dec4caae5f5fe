/*
 * Describes one spare part used against a component in a hotel defect: inventory identity and
 * references, condition and location, stock levels, quantity used, adjustment values, a remark and
 * several flags. Each count is a nullable int, so an absent value stays distinct from zero. Three
 * flags are nullable bools, while IsMarkForOrder and IsDeleted are plain bools that read as false
 * when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectComponentSpares
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public int? QuantityUsed { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// MinimumStock, OperationalMinimumStock and TechnicalMinimumStock are carried separately;
        /// nothing here relates them to each other or to AvailableStock.
        /// </summary>
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        /// <summary>
        /// AdjustStock and NewStockValue are independent members; the class does not compute one
        /// from the other or from AvailableStock, so any relation between them comes from the code
        /// that fills them.
        /// </summary>
        [DataMember]
        public int? AdjustStock { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public int? NewStockValue { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public bool IsMarkForOrder { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int? ReconditionedStockValue { get; set; }
        [DataMember]
        public int? UsedStockValue { get; set; }
        /// <summary>
        /// ParentPtrId is a separate string from PtrId, and both can be set on one entry.
        /// </summary>
        [DataMember]
        public string ParentPtrId { get; set; }
    }
}
