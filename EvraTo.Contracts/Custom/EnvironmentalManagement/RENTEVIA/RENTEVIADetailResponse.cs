/*
 * Describes one RENTEVIA list row: the charter, the entry date and hours, the current stage's
 * dates and tank quantities, the status and the region.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIADetailResponse
    {
        [DataMember]
        public string CharterName { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime EntryDate { get; set; }
        [DataMember]
        public decimal? Hours { get; set; }
        [DataMember]
        public bool? IsFromChangeOverHour { get; set; }
        /// <summary>
        /// The current-stage fields are nullable, so a row without an active stage can leave them
        /// all null.
        /// </summary>
        [DataMember]
        public DateTime? CurrentStageStartDate { get; set; }
        [DataMember]
        public DateTime? CurrentStageEndDate { get; set; }
        [DataMember]
        public decimal? CurrentStageFromTankQuantity { get; set; }
        [DataMember]
        public decimal? CurrentStageToTankQuantity { get; set; }
        [DataMember]
        public string RENTEVIADetailId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string ShipVoyageNumber { get; set; }
        /// <summary>
        /// Status and StatusDescription are separate strings. Neither is derived from the other
        /// here.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string CurrentStageId { get; set; }
        [DataMember]
        public string RenteviaRegionId { get; set; }
        [DataMember]
        public string RenteviaRegionName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
