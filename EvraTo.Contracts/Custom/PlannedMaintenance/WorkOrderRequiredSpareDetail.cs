/*
 * Lists one spare part a work order needs, with its stock, blocking, ordering and reorder figures,
 * as a serializable contract that computes none of them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderRequiredSpareDetail
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public bool IsRenewSpares { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// The quantity fields are int?, so null means not known and differs from zero. No relation
        /// between them, such as required quantity against quantity on board, is enforced here.
        /// </summary>
        [DataMember]
        public int? QuantityROB { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public int? TotalBlockedQuantity { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public int? BlockQuantity { get; set; }
        /// <summary>
        /// BlockSpare is a plain bool while IsBlocked is bool?; they are separate members, and
        /// neither is derived from the other.
        /// </summary>
        [DataMember]
        public bool BlockSpare { get; set; }
        [DataMember]
        public bool? IsBlocked { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// IsMarkedForReorder and ReorderQuantity are carried independently, so a true flag may
        /// come with a null quantity.
        /// </summary>
        [DataMember]
        public bool IsMarkedForReorder { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public int? PendingOrdersQuantity { get; set; }
        [DataMember]
        public string PtsId { get; set; }
        [DataMember]
        public int? QuantityRequired { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public string WbdId { get; set; }
        [DataMember]
        public string WidId { get; set; }
    }
}
