/*
 * Holds one part entry as a serializable data contract: its reference numbers, drawing position,
 * plate sheet, unit, comments, stock levels and criticality flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareMaintainer
{
    [DataContract]
    public class PMSLibraryPartsConsumables
    {
        /// <summary>
        /// The stock levels are int?, so null marks a level that was not given and stays distinct
        /// from 0.
        /// </summary>
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsTechnicalCritical { get; set; }
        [DataMember]
        public bool IsOperationalCritical { get; set; }
        /// <summary>
        /// This is a non-nullable bool, so an omitted value deserializes as false and the entry
        /// reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
    }
}
