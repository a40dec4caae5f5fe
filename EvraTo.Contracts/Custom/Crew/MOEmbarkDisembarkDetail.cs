/*
 * Describes one crew member in an embark and disembark view as a data contract. It holds name,
 * rank, company number, vessel and port, start, end and availability dates, and contract signing
 * details. It also carries the lineup, days onboard, debriefing dates and status, last contact,
 * return home, cell and supply office descriptions, and estimate and lock flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOEmbarkDisembarkDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? DebriefingDate { get; set; }
        [DataMember]
        public DateTime? ContractSignedDate { get; set; }
        /// <summary>
        /// ContractLength is a nullable int read with the ContractLengthUnit string; the unit is
        /// not checked here.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string ContractSigningManager { get; set; }
        [DataMember]
        public string Lineup { get; set; }
        /// <summary>
        /// DaysOnboard and the debriefing due-in value are nullable ints held as supplied; nothing
        /// here computes them from the dates.
        /// </summary>
        [DataMember]
        public int? DaysOnboard { get; set; }
        [DataMember]
        public bool? IsCriticalDebreifing { get; set; }
        [DataMember]
        public DateTime? LastContactedDate { get; set; }
        [DataMember]
        public DateTime? ReturnedHomeDate { get; set; }
        [DataMember]
        public int? DebreifingDueIn { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        [DataMember]
        public string CrewStatusDescription { get; set; }
        [DataMember]
        public string MobilisationCellDescription { get; set; }
        [DataMember]
        public string SupplyOfficeId { get; set; }
        [DataMember]
        public string SupplyOfficeDescription { get; set; }
        [DataMember]
        public string DebriefingStatus { get; set; }
        [DataMember]
        public string LastContactedBy { get; set; }
        /// <summary>
        /// IsEstimated and IsCrewLock are plain bools that default to false, unlike the nullable
        /// critical-debriefing flag.
        /// </summary>
        [DataMember]
        public bool IsEstimated { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
