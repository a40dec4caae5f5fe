/*
 * Data contract of one section rating row. It holds a code, section and area names and ids,
 * nullable decimal general values, an operational value, nullable totals, remarks and two flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReportRatingDetail
    {
        [DataMember]
        public string CodeNo { get; set; }
        /// <summary>
        /// The general values come as current, first average, second average and standard scale.
        /// All are nullable, so a missing reading stays null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? GeneralCurrentReportValue { get; set; }
        [DataMember]
        public decimal? GeneralFirstAverageValue { get; set; }
        [DataMember]
        public decimal? GeneralSecondAverageValue { get; set; }
        [DataMember]
        public decimal? GeneralStandardScaleValue { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public decimal? OperationalCurrentReportValue { get; set; }
        /// <summary>
        /// Totals are nullable ints, so null is distinct from zero. TotalAttachmentCount below
        /// works the same way.
        /// </summary>
        [DataMember]
        public int? TotalFindings { get; set; }
        [DataMember]
        public int? TotalTechnicalDefects { get; set; }
        [DataMember]
        public string GeneralCurrentReportGrade { get; set; }
        [DataMember]
        public string InspectedAreaName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ReportRatingId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string AreaId { get; set; }
        [DataMember]
        public int? TotalAttachmentCount { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// CouldNotInspect and IsComponentMapped are plain bools and read false when omitted.
        /// </summary>
        [DataMember]
        public bool CouldNotInspect { get; set; }
        [DataMember]
        public bool IsComponentMapped { get; set; }
    }
}
