/*
 * Carries one crew travel entry as returned to a caller. It combines travel fields such as dates,
 * flight type, locator code and cost code with crew, vessel, rank, client and set details, and
 * adds an Errors string alongside the data.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTravelDetailResponse
    {
        /// <summary>
        /// Errors is a single string carried alongside the data fields; this type does not say how
        /// the two relate.
        /// </summary>
        [DataMember]
        public string Errors { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CostCode { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CtkId { get; set; }
        /// <summary>
        /// FlightType is a string here, whereas CrewTravelEventDetail types it as the
        /// CrewZENNOZAFlightType enumeration.
        /// </summary>
        [DataMember]
        public string FlightType { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string LinkToClientId { get; set; }
        [DataMember]
        public string LinkToVesselId { get; set; }
        [DataMember]
        public string LocatorCode { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string ZennozaNumber { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewForename { get; set; }
        [DataMember]
        public string CrewMiddleNames { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn and UpdatedOn are non-nullable, so when unset they carry DateTime.MinValue;
        /// the other dates are nullable.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string StsId { get; set; }
        /// <summary>
        /// SetStartDate and SetEndDate are separate from FromDate and ToDate, and nothing here
        /// orders either pair.
        /// </summary>
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrewTitle { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string LinkedToType { get; set; }
    }
}
