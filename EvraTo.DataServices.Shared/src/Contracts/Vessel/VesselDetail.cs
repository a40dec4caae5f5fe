/*
 * Defines vessel search criteria and a vessel summary contract. VesselSearchItem mixes optional
 * string filters with flags and a date range. VesselSummary carries identity, type, size, office
 * and crewing assignments, and configuration flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselSearchItem
    {
        /// <summary>
        /// Short identifier names are kept as they stand, because the data member names come from
        /// the property names.
        /// </summary>
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string VssId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsFilterTPAVessels { get; set; }
        /// <summary>
        /// Non-nullable dates, so an unset range arrives as DateTime.MinValue rather than null and
        /// a caller cannot leave the range out.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool IsHistorical { get; set; }
        /// <summary>
        /// Enum member; a value that the receiver's enum does not declare fails deserialization.
        /// </summary>
        [DataMember]
        public Shared.Enumerations.Vessel.VesselHistoryType HistoryType { get; set; }
        [DataMember]
        public string VesselIMONumber { get; set; }
    }

    [DataContract]
    public class VesselSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string InternationalMaritimeOrganizationNumber { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// Size figures are numeric here (int? and float?), unlike the string tonnage in the crew
        /// on-board report.
        /// </summary>
        [DataMember]
        public int? VesselDeadWeightTonnage { get; set; }
        [DataMember]
        public float? GrossTon { get; set; }
        [DataMember]
        public string ManagementOfficeType { get; set; }
        [DataMember]
        public int? NumberOfCrewOnBoard { get; set; }
        /// <summary>
        /// A nullable DateTime despite the year-only name, so readers must take the year part from
        /// the full date.
        /// </summary>
        [DataMember]
        public DateTime? VesselBuildYear { get; set; }
        [DataMember]
        public string FleetPersonnelManager { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string CrewingOfficeName { get; set; }
        [DataMember]
        public string VesselClientName { get; set; }
        [DataMember]
        public string VesselSuperintendent { get; set; }
        [DataMember]
        public string VesselCrewManager { get; set; }
        /// <summary>
        /// The bool flags default to false when not supplied.
        /// </summary>
        [DataMember]
        public bool IsAlcoholProhibited { get; set; }
        [DataMember]
        public string WageGroupTypeId { get; set; }
        [DataMember]
        public string ECDISModel { get; set; }
        [DataMember]
        public string ConfigurationType { get; set; }
        [DataMember]
        public bool IsForwardPlanningApplicable { get; set; }
        [DataMember]
        public bool IsOptimiserEnabled { get; set; }
        [DataMember]
        public string VesselGenType { get; set; }
    }
}
