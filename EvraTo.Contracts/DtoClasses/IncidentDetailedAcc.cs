/*
 * Carries the detailed accident record for one incident, keyed by ImrId: the injured person's
 * name, rank, nationality, Dob and identity documents; the incident's place, classification,
 * severity and status; weather, sea and ship-motion conditions; job, planning, training and
 * supervision factors; first aid, treatment and off-signing details; and report, incident and
 * update dates. Nested IncManDetAccReports and Vessel objects travel beside flat fields whose
 * names carry the IncManDetAccReports prefix.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// With DataContractSerializer, members are written alphabetically, so the dates declared last
    /// come out among the others, for example IncDate right between ImrId and IncManDetAccReports.
    /// </summary>
    [DataContract]
    public class IncidentDetailedAcc
    {
        [DataMember]
        public string IncompleteTabName { get; set; }
        [DataMember]
        public string TemporaryCrewRank { get; set; }
        [DataMember]
        public string AccComments { get; set; }
        [DataMember]
        public string Access { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string AreaSupervisor { get; set; }
        [DataMember]
        public string AreaSupervisorRank { get; set; }
        [DataMember]
        public string Body { get; set; }
        [DataMember]
        public string BookNo { get; set; }
        [DataMember]
        public string ClassificationDescription { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        /// <summary>
        /// Compliant, CrewNotFound and the other bool? members are three-valued: null means the
        /// sender gave no answer, which differs from false.
        /// </summary>
        [DataMember]
        public bool? Compliant { get; set; }
        [DataMember]
        public bool? CrewNotFound { get; set; }
        /// <summary>
        /// DaysOff is a nullable decimal, so part days such as 1.5 are kept exactly.
        /// </summary>
        [DataMember]
        public decimal? DaysOff { get; set; }
        [DataMember]
        public string DeckSurface { get; set; }
        [DataMember]
        public string Depart { get; set; }
        /// <summary>
        /// Dob, OffSignedDate and TreatedDate are nullable and may be absent; the four dates at the
        /// end of the class are not.
        /// </summary>
        [DataMember]
        public DateTime? Dob { get; set; }
        [DataMember]
        public bool? DrugsAlcohol { get; set; }
        [DataMember]
        public bool? DrugsAlcoholRptAtt { get; set; }
        [DataMember]
        public string DutyStatus { get; set; }
        [DataMember]
        public string EnvComments { get; set; }
        [DataMember]
        public string FirstAidDet { get; set; }
        [DataMember]
        public bool? FirstAidReq { get; set; }
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string HouseKeeping { get; set; }
        [DataMember]
        public string ImmedActionTaken { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// The nested IncManDetAccReports object declares no data members, so it carries only its
        /// presence or a nil; the values travel in the flat IncManDetAccReportsCrwId,
        /// IncManDetAccReportsIdaId, IncManDetAccReportsIdaUpdatedBy and
        /// IncManDetAccReportsIdaUpdatedOn fields.
        /// </summary>
        [DataMember]
        public IncidentDetailedAccTypes.IncManDetAccReports IncManDetAccReports { get; set; }
        [DataMember]
        public string IncManDetAccReportsCrwId { get; set; }
        [DataMember]
        public string IncManDetAccReportsIdaId { get; set; }
        [DataMember]
        public string IncManDetAccReportsIdaUpdatedBy { get; set; }
        [DataMember]
        public string InjPerCompany { get; set; }
        [DataMember]
        public string InjPerOccupation { get; set; }
        [DataMember]
        public string InjPerRank { get; set; }
        [DataMember]
        public string InjuryDet { get; set; }
        [DataMember]
        public string InvestigateRankName { get; set; }
        [DataMember]
        public string JobComments { get; set; }
        [DataMember]
        public string JobFactors { get; set; }
        [DataMember]
        public string Lighting { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NatureOfIllnuesOrInjury { get; set; }
        [DataMember]
        public bool? OffSigned { get; set; }
        [DataMember]
        public DateTime? OffSignedDate { get; set; }
        [DataMember]
        public string OffSignedPort { get; set; }
        [DataMember]
        public string PassPortNo { get; set; }
        [DataMember]
        public string Pcn { get; set; }
        [DataMember]
        public string PitchRoll { get; set; }
        [DataMember]
        public string PlaceAcc { get; set; }
        [DataMember]
        public string PlanningAuthBy { get; set; }
        [DataMember]
        public string PlanningAuthRank { get; set; }
        [DataMember]
        public string PlanningComments { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string ReportedTo { get; set; }
        [DataMember]
        public string ReportStatusId { get; set; }
        [DataMember]
        public string ReportTypeDescription { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public bool? ResumedWorkImm { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string ShipMotion { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// SupervisionLevel is a byte?, so it holds 0 to 255 or null.
        /// </summary>
        [DataMember]
        public byte? SupervisionLevel { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string SwellDirection { get; set; }
        [DataMember]
        public string SwellHeight { get; set; }
        [DataMember]
        public string SwellLength { get; set; }
        [DataMember]
        public string TrainingComments { get; set; }
        [DataMember]
        public bool? Treated { get; set; }
        [DataMember]
        public DateTime? TreatedDate { get; set; }
        [DataMember]
        public string TreatedPort { get; set; }
        [DataMember]
        public string TreatmentDetails { get; set; }
        [DataMember]
        public string TypeAcc { get; set; }
        [DataMember]
        public string TypeInj { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string Ventilation { get; set; }
        /// <summary>
        /// The vessel type description is reached as Vessel.Vestype.VtyDesc, where either object
        /// may be null; VesselId and VesselName sit beside it as plain strings.
        /// </summary>
        [DataMember]
        public IncidentDetailedAccTypes.Vessel Vessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Waves { get; set; }
        [DataMember]
        public string Weather { get; set; }
        [DataMember]
        public string WindDirection { get; set; }
        [DataMember]
        public string WindForce { get; set; }
        /// <summary>
        /// These four dates are non-nullable: any the sender leaves unset travels as
        /// DateTime.MinValue, and under DataContractSerializer each keeps its DateTimeKind in the
        /// written text.
        /// </summary>
        [DataMember]
        public DateTime IncDate { get; set; }
        [DataMember]
        public DateTime IncManDetAccReportsIdaUpdatedOn { get; set; }
        [DataMember]
        public DateTime RepDate { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
