/*
 * Input for a spare part search: criticality and stock-level switches held as int, vessel and
 * system area scope, drawing position, maker reference, part name and barcode text, part type
 * values and id lists, and paging.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchSparePartRequest
    {
        /// <summary>
        /// Critical and the ROB, certificate, dangerous-goods and stock-report switches are int.
        /// Each can take more than two values and reads as 0 when omitted.
        /// </summary>
        [DataMember]
        public int Critical { get; set; }
        [DataMember]
        public int ROBLessThanMin { get; set; }
        [DataMember]
        public int ROBLessThanOprMin { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public int IsCertificateRequired { get; set; }
        [DataMember]
        public int IsDangerousGoods { get; set; }
        [DataMember]
        public int IsIncludeInStockReport { get; set; }
        [DataMember]
        public int ROBGreaterThanZero { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string PartTypeValue { get; set; }
        /// <summary>
        /// NotOrderedSpares is int? while the other switches are plain int, so it is the only
        /// switch that can arrive as null.
        /// </summary>
        [DataMember]
        public int? NotOrderedSpares { get; set; }
        [DataMember]
        public int OperationalCritical { get; set; }
        [DataMember]
        public int TechnicalCritical { get; set; }
        [DataMember]
        public string BarcodeText { get; set; }
        /// <summary>
        /// MlaIdsOperationType and MlaIdsType are lists of strings. An omitted list deserializes as
        /// null, not as empty, so a reader must check for null before iterating.
        /// </summary>
        [DataMember]
        public List<string> MlaIdsOperationType { get; set; }
        [DataMember]
        public List<string> MlaIdsType { get; set; }
        [DataMember]
        public bool? RobBelowAllocatedQuantity { get; set; }
        [DataMember]
        public int SpareType { get; set; }
        [DataMember]
        public bool IsOperationalMinStock { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
