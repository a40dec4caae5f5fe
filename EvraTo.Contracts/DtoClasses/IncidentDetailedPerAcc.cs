/*
 * Carries the detailed accident record for one person in an incident, keyed by ImrId: personal and
 * passport details, cabin, booking and travel agent; the companion's name, address, nationality,
 * relationship and phone; embarkation and disembarkation; injury, diagnosis, treatment and test
 * results; work and rest hours; and the report's classification, severity and status. A nested
 * IncManDetPassAccReports object and a nested Vessel travel beside flat
 * IncManDetPassAccReports-prefixed fields and the plain VesselId and VesselName strings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// Under DataContractSerializer the wire order is alphabetical, so AccDate, declared near the
    /// end, is written second, right after AccComments.
    /// </summary>
    [DataContract]
    public class IncidentDetailedPerAcc
    {
        [DataMember]
        public string IncompleteTabName { get; set; }
        [DataMember]
        public string AccComments { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string AlcoholConsumed { get; set; }
        [DataMember]
        public string AreaSupervisor { get; set; }
        [DataMember]
        public string AreaSupervisorName { get; set; }
        [DataMember]
        public string AreaSupervisorRank { get; set; }
        [DataMember]
        public string AreaSupervisorRankName { get; set; }
        [DataMember]
        public string BookingTicketNo { get; set; }
        [DataMember]
        public string CabinNo { get; set; }
        [DataMember]
        public string ClassificationDescription { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        /// <summary>
        /// The companion is described by six separate strings; nothing ties them together, so a
        /// partly filled companion can be sent.
        /// </summary>
        [DataMember]
        public string CompanionAdd { get; set; }
        [DataMember]
        public string CompanionForename { get; set; }
        [DataMember]
        public string CompanionNationality { get; set; }
        [DataMember]
        public string CompanionRelationShip { get; set; }
        [DataMember]
        public string CompanionSurname { get; set; }
        [DataMember]
        public string CompanionTeleNo { get; set; }
        [DataMember]
        public string Depart { get; set; }
        [DataMember]
        public string DisembarkAt { get; set; }
        [DataMember]
        public string DisembarkPort { get; set; }
        [DataMember]
        public string DocRemarks { get; set; }
        [DataMember]
        public string DoctorsDiagnosis { get; set; }
        [DataMember]
        public string DutyStatus { get; set; }
        [DataMember]
        public string EmbarkIn { get; set; }
        [DataMember]
        public string EquipLoc { get; set; }
        [DataMember]
        public string FirstAidPerson { get; set; }
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string ImmedActionTaken { get; set; }
        [DataMember]
        public string ImrBody { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// Whatever this nested object holds, the accident comments, IdpId, updater and update time
        /// also travel in the flat IncManDetPassAccReports-prefixed fields.
        /// </summary>
        [DataMember]
        public IncManDetPassAccReports IncManDetPassAccReports { get; set; }
        [DataMember]
        public string IncManDetPassAccReportsAccComments { get; set; }
        [DataMember]
        public string IncManDetPassAccReportsIdpId { get; set; }
        [DataMember]
        public string IncManDetPassAccReportsIdpUpdatedBy { get; set; }
        [DataMember]
        public string InjPerCompany { get; set; }
        [DataMember]
        public string InjPerOccupation { get; set; }
        [DataMember]
        public string InjPersonPpe { get; set; }
        [DataMember]
        public string InjPersonSeamanNo { get; set; }
        [DataMember]
        public string InjPersonShipTime { get; set; }
        [DataMember]
        public string InjuryDet { get; set; }
        [DataMember]
        public string InvestigateRankName { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NatureOfIllnuesOrInjury { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        [DataMember]
        public string PassportNo { get; set; }
        [DataMember]
        public string PersonAccReported { get; set; }
        [DataMember]
        public string PersonCompanyTime { get; set; }
        [DataMember]
        public string PersonTimeRank { get; set; }
        [DataMember]
        public string PlaceAcc { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ReportedTo { get; set; }
        [DataMember]
        public string ReportedToName { get; set; }
        [DataMember]
        public string ReportStatusId { get; set; }
        [DataMember]
        public string ReportTypeDescription { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string ShoesDesc { get; set; }
        [DataMember]
        public string ShoreDocAdd { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string Supervisor { get; set; }
        [DataMember]
        public string SupervisorRank { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string TeleNo { get; set; }
        [DataMember]
        public string TestResults { get; set; }
        [DataMember]
        public string TravelAgent { get; set; }
        [DataMember]
        public string TreatmentDesc { get; set; }
        [DataMember]
        public string TypeAcc { get; set; }
        [DataMember]
        public string TypeInj { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// This Vessel comes from IncidentDetailedPerAccTypes, not IncidentDetailedAccTypes, so its
        /// contract is separate from the one on IncidentDetailedAcc.
        /// </summary>
        [DataMember]
        public IncidentDetailedPerAccTypes.Vessel Vessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// From here down most dates are nullable and may arrive as nil; IncDate,
        /// IncManDetPassAccReportsIdpUpdatedOn, RepDate and UpdatedOn are not and fall back to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? AccDate { get; set; }
        [DataMember]
        public DateTime? AccReport { get; set; }
        [DataMember]
        public DateTime? DisembarkDate { get; set; }
        [DataMember]
        public DateTime? DisembarkPortDate { get; set; }
        /// <summary>
        /// bool? flags such as DrugsAlcohol, FirstAidAdmin and ShoreDoctor are three-valued: null
        /// means no answer, which differs from false.
        /// </summary>
        [DataMember]
        public bool? DrugsAlcohol { get; set; }
        [DataMember]
        public DateTime? EmbarkDate { get; set; }
        [DataMember]
        public bool? FirstAidAdmin { get; set; }
        /// <summary>
        /// IncapacityStart and IncapacityEnd are independent nullable values; this type does not
        /// require the start to precede the end, and either may be set alone.
        /// </summary>
        [DataMember]
        public DateTime? IncapacityEnd { get; set; }
        [DataMember]
        public DateTime? IncapacityStart { get; set; }
        /// <summary>
        /// IncDate is non-nullable; under DataContractSerializer its DateTimeKind is written with
        /// it, so a UTC value ends in Z.
        /// </summary>
        [DataMember]
        public DateTime IncDate { get; set; }
        [DataMember]
        public DateTime IncManDetPassAccReportsIdpUpdatedOn { get; set; }
        [DataMember]
        public DateTime? InjPerIdpDob { get; set; }
        [DataMember]
        public bool? InjPersonAuthPlace { get; set; }
        /// <summary>
        /// Rest and work hours are nullable decimals, so 7.5 hours is kept exactly; PersonWorkHours
        /// follows the same rule.
        /// </summary>
        [DataMember]
        public decimal? InjPersonRestHours { get; set; }
        [DataMember]
        public bool? InjPersonSpecs { get; set; }
        [DataMember]
        public bool? PersonSpecsWorn { get; set; }
        [DataMember]
        public decimal? PersonWorkHours { get; set; }
        [DataMember]
        public DateTime RepDate { get; set; }
        [DataMember]
        public bool? ResusEquip { get; set; }
        [DataMember]
        public bool? ShoreDoctor { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public bool? Xrays { get; set; }
    }
}
