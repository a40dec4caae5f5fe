/*
 * Lists one spare part needed for a task: part number and name, maker reference, unit, quantities
 * needed and fitted, part type, estimated price and several flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class TaskSparePart
    {
        /// <summary>
        /// Deletion is a flag on the entry, so a deleted part can still travel in a serialized list
        /// and readers have to check it.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int QuantityNeeded { get; set; }
        [DataMember]
        public string MakerReferenceNo { get; set; }
        [DataMember]
        public string MeasurUnit { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PartNo { get; set; }
        [DataMember]
        public bool IsStore { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool? IsRenewSpares { get; set; }
        [DataMember]
        public string MlaIdPartType { get; set; }
        [DataMember]
        public string PartType { get; set; }
        [DataMember]
        public string PtsId { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing price stays null rather than reading as zero.
        /// </summary>
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
    }
}
