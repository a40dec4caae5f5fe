/*
 * One fuel correction record. It holds a distance with start and end readings and dates, two
 * numbered pairs of start and end latitude and longitude, its ids and correction type key, a
 * deletion flag, and two lists of PosEventFuelCorrectionAttributeDetail rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PosEventFuelCorrectionDetail
    {
        /// <summary>
        /// FuelConsumptions and AttributeDetails share an element type but are separate lists.
        /// Neither is created here, so both stay null until assigned.
        /// </summary>
        [DataMember]
        public List<PosEventFuelCorrectionAttributeDetail> FuelConsumptions { get; set; }
        [DataMember]
        public decimal? FcdDistance { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? FcdStartReading { get; set; }
        [DataMember]
        public decimal? FcdEndReading { get; set; }
        /// <summary>
        /// Coordinates come in numbered members, 1 and 2, for both start and end. This class does
        /// not say how the two numbers combine into one position.
        /// </summary>
        [DataMember]
        public decimal? StartLat1 { get; set; }
        [DataMember]
        public decimal? EndtLat1 { get; set; }
        [DataMember]
        public decimal? StartLat2 { get; set; }
        [DataMember]
        public decimal? EndLat2 { get; set; }
        [DataMember]
        public decimal? StartLong1 { get; set; }
        [DataMember]
        public decimal? EndtLong1 { get; set; }
        [DataMember]
        public decimal? StartLong2 { get; set; }
        [DataMember]
        public decimal? EndLong2 { get; set; }
        [DataMember]
        public Guid UniqueIdenifier { get; set; }
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        [DataMember]
        public List<PosEventFuelCorrectionAttributeDetail> AttributeDetails { get; set; }
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
    }
}
