/*
 * Describes one generic spare part: its name, maker reference, drawing and plate references, and
 * certificate and dangerous goods data. It also carries stock levels, harmonized number and
 * weight, weight and volume with their units, shelf life, rental company details, and criticality
 * and tracking flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareMaintainer
{
    [DataContract]
    public class GenericSpareDetails
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string DangerousGoods { get; set; }
        [DataMember]
        public string DglId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// Stock levels are nullable ints, so an unset level arrives as null rather than 0. This
        /// type does not check that MinimumReorderLevel stays at or below MaximumReorderLevel.
        /// </summary>
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public int? MaximumReorderLevel { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        [DataMember]
        public decimal? HarmonizedWeight { get; set; }
        /// <summary>
        /// Weight and Volume are nullable decimals, each paired with a separate string unit id, so
        /// a value is read together with its unit.
        /// </summary>
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string WeightMeasurementUnitId { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string VolumeMeasuementUnitId { get; set; }
        /// <summary>
        /// ShelfLifeDuration holds only the number; MlaIdShelfLifeDuration and
        /// ShelfLifeDurationUnit carry its unit.
        /// </summary>
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string MlaIdShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeDurationUnit { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public string RentedCompanyId { get; set; }
        [DataMember]
        public string RentedCompanyName { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        /// <summary>
        /// IsCritical, IsTechnicalCritical and IsOperationalCritical are three independent flags,
        /// each false by default.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsTechnicalCritical { get; set; }
        [DataMember]
        public bool IsOperationalCritical { get; set; }
        [DataMember]
        public bool TrackSerialNumber { get; set; }
        [DataMember]
        public bool OnRented { get; set; }
    }
}
