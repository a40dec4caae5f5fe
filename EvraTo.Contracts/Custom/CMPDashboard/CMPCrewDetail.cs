/*
 * Carries one crew member row for a CMP dashboard as a flat contract. It joins the member's name,
 * identity and rank with their current onboard service and their planned next service. Onboard and
 * planned data sit in parallel members such as OnboardRankId and PlannedRankId. Most dates are
 * nullable, so a row can leave the planned members null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CMPDashboard
{
    [DataContract]
    public class CMPCrewDetail
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SupplyType { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string MobilisationOffice { get; set; }
        [DataMember]
        public string MobilisationCell { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// ServiceStartDate, ServiceEndDate and DaysLeft are separate values. Nothing here derives
        /// DaysLeft from the end date.
        /// </summary>
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public int? DaysLeft { get; set; }
        [DataMember]
        public DateTime? AvailableFromDate { get; set; }
        /// <summary>
        /// IsEstimated is bool?, so it can be true, false or null.
        /// </summary>
        [DataMember]
        public bool? IsEstimated { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string PlannedVessel { get; set; }
        [DataMember]
        public DateTime? PlannedStartDate { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string PlannedServiceId { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string OnboardServiceId { get; set; }
        [DataMember]
        public string OnboardRankId { get; set; }
        [DataMember]
        public string OnboardRankDescription { get; set; }
        [DataMember]
        public string PlannedVesselId { get; set; }
        [DataMember]
        public string PlannedRankId { get; set; }
        [DataMember]
        public string PlannedRankDescription { get; set; }
        [DataMember]
        public DateTime? PlannedEndDate { get; set; }
        /// <summary>
        /// PlanningSearchType is int?, while ServiceActiveStatusId is a plain int that is 0 when
        /// not set.
        /// </summary>
        [DataMember]
        public int? PlanningSearchType { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        /// <summary>
        /// RankSequenceNumber is a long here, whereas MasterTableMappingResponse holds its rank
        /// sequence as decimal. Moving a value from that decimal into this long needs an explicit
        /// cast.
        /// </summary>
        [DataMember]
        public long RankSequenceNumber { get; set; }
        /// <summary>
        /// IsOfficer and IsPlannedVesselOfTechnicalOffice are plain bools that are false unless
        /// set.
        /// </summary>
        [DataMember]
        public bool IsPlannedVesselOfTechnicalOffice { get; set; }
    }
}
