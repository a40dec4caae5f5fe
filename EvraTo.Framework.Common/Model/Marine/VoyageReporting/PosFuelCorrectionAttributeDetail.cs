/*
 * One attribute of a fuel correction. It has value slots of several kinds (bool, date, number,
 * text) beside tank, grade, equipment, fuel type, category, type and unit fields, container counts
 * and consumption type, start and end readings and dates, remarks, and an attachment count.
 * PosFuelCorrectionDetail carries a list of this type in AttributeDetails, and both types have an
 * FcdId string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosFuelCorrectionAttributeDetail
    {
        /// <summary>
        /// Nullable container counts, alongside the nullable ContainerCountChecked flag further
        /// down.
        /// </summary>
        [DataMember]
        public int? ArrivalContainerCount { get; set; }
        [DataMember]
        public int? DepartureContainerCount { get; set; }
        [DataMember]
        public decimal? FcaEndReading { get; set; }
        [DataMember]
        public decimal? FcaStartReading { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        /// <summary>
        /// BooleanValue, DateValue, NumericValue and TextValue are each nullable or a reference
        /// type, so any mix of them can be set or null; nothing here limits an attribute to one
        /// value kind.
        /// </summary>
        [DataMember]
        public bool? BooleanValue { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CdaId { get; set; }
        [DataMember]
        public string ContainerConsumptionTypeName { get; set; }
        [DataMember]
        public bool? ContainerCountChecked { get; set; }
        [DataMember]
        public DateTime? DateValue { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string FcaId { get; set; }
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public string GradeId { get; set; }
        [DataMember]
        public string GradeName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? NumericValue { get; set; }
        [DataMember]
        public string PlkCategoryId { get; set; }
        [DataMember]
        public string PlkIdContainerConsumptionType { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionTypeAttribute { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public string PlkTypeId { get; set; }
        [DataMember]
        public string PlkUnitId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string TextValue { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        /// <summary>
        /// Non-nullable Guid named like the member on PosFuelCorrectionDetail; it always serializes
        /// a value.
        /// </summary>
        [DataMember]
        public Guid UniqueIdenifier { get; set; }
        [DataMember]
        public string UnitName { get; set; }
    }
}
