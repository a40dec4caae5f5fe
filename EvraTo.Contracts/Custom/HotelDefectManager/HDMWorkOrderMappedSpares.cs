/*
 * Describes one spare part mapped to a work order: part identity and drawing references, measuring
 * unit, quantity, stock and order counts, a remark, and flags for criticality, deletion and
 * reorder marking.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMWorkOrderMappedSpares
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNo { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        /// <summary>
        /// Every quantity and stock count here is a nullable int, so a missing count stays distinct
        /// from zero.
        /// </summary>
        [DataMember]
        public int? QuantityNeeded { get; set; }
        [DataMember]
        public string MeasuringUnit { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public string HspId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IsMarkedForReorder, like IsDeleted and IsCritical, is a plain bool and defaults to
        /// false.
        /// </summary>
        [DataMember]
        public bool IsMarkedForReorder { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
