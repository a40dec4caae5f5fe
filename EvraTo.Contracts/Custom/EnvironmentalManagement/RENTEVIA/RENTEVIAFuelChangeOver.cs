/*
 * Describes one fuel change-over stage as serialisable data. It records the start and end dates,
 * the equipment, the from and to tank quantities, the grade, category, specification and type for
 * each side, and a position split into degrees, minutes and indicators.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIAFuelChangeOver
    {
        [DataMember]
        public string LatLongStageId { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string EquipmentTypeId { get; set; }
        /// <summary>
        /// Non-nullable, like ToQuantity, so an unset quantity reads 0.
        /// </summary>
        [DataMember]
        public decimal FromQuantity { get; set; }
        [DataMember]
        public string GrdFromCategory { get; set; }
        [DataMember]
        public string GrdToCategory { get; set; }
        /// <summary>
        /// Each position is split into a degree and a minute. For example, 12 degrees 30.5 minutes
        /// is held as LatitudeDegree 12 and LatitudeMinute 30.5, with the indicator string carried
        /// separately.
        /// </summary>
        [DataMember]
        public decimal LatitudeDegree { get; set; }
        [DataMember]
        public string LatitudeIndicator { get; set; }
        [DataMember]
        public string LatitudeLongitudeId { get; set; }
        [DataMember]
        public decimal LatitudeMinute { get; set; }
        /// <summary>
        /// Spelled LogitudeIndicator. Being a DataMember, that spelling is the serialised name, so
        /// it must match on both sides.
        /// </summary>
        [DataMember]
        public string LogitudeIndicator { get; set; }
        [DataMember]
        public decimal LongitudeDegree { get; set; }
        [DataMember]
        public decimal LongitudeMinute { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string TankDetailId { get; set; }
        [DataMember]
        public decimal ToQuantity { get; set; }
        [DataMember]
        public string GrdFromSpecification { get; set; }
        [DataMember]
        public string GrdFromType { get; set; }
        [DataMember]
        public string GrdToSpecification { get; set; }
        [DataMember]
        public string GrdToType { get; set; }
        [DataMember]
        public string TankStageId { get; set; }
        [DataMember]
        public string EquipmentDetailId { get; set; }
        [DataMember]
        public string AnotherChangeOverRemark { get; set; }
        /// <summary>
        /// Plain bool here, while the change-over detail uses bool?. Mapping between the two
        /// classes must decide what null becomes.
        /// </summary>
        [DataMember]
        public bool AnotherChangeOverRequired { get; set; }
        [DataMember]
        public string RENTEVIADetailId { get; set; }
        [DataMember]
        public string RenteviaRegionId { get; set; }
        [DataMember]
        public string GrdIdFromTank { get; set; }
        [DataMember]
        public string GrdIdToTank { get; set; }
        [DataMember]
        public bool? IsFromChangeOverHour { get; set; }
        /// <summary>
        /// The sulphur content fields are nullable, so null means not entered, as distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? HSFOSulphurContent { get; set; }
        [DataMember]
        public decimal? LSFOSulphurContent { get; set; }
        [DataMember]
        public string EdlVoyageNo { get; set; }
    }
}
