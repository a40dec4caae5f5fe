/*
 * Carries one incident report as a flat data contract: ids, status, type, classification and
 * severity; vessel, port, cruise and location details; when and where it happened, including a
 * degree-and-minute position; yes/no circumstance flags; oil and PaxNo figures; narrative text;
 * and the people involved as id, name, rank and rank-name sets. Three nested objects, UserDetail,
 * UserDetail1 and Vessel, travel beside the flat fields. No member is marked required, so a
 * missing element leaves the property at its CLR default.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// Under DataContractSerializer, members without an explicit Order are written alphabetically,
    /// not in declaration order, so AccComments is emitted before MsqDate although it is declared
    /// later; renaming a property changes both its element name and its position.
    /// </summary>
    [DataContract]
    public class Incident
    {
        /// <summary>
        /// Nullable flags and dates are three-valued: null means not set and is written as a nil
        /// element by default, distinct from false or an actual date.
        /// </summary>
        [DataMember]
        public DateTime? MsqDate { get; set; }
        [DataMember]
        public bool? Ashore { get; set; }
        [DataMember]
        public bool? AtSea { get; set; }
        [DataMember]
        public DateTime? CloseDate { get; set; }
        [DataMember]
        public bool? CollisionStationary { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool? Damaged { get; set; }
        [DataMember]
        public bool? DamagedThirdParty { get; set; }
        [DataMember]
        public bool? Daylight { get; set; }
        [DataMember]
        public bool? DrugsFactor { get; set; }
        [DataMember]
        public bool? EnvironmentalIncident { get; set; }
        [DataMember]
        public bool? FacYn { get; set; }
        [DataMember]
        public bool? FatYn { get; set; }
        [DataMember]
        public DateTime? FleetManagerDate { get; set; }
        [DataMember]
        public DateTime? InvestigateDate { get; set; }
        /// <summary>
        /// Position is held as short degrees and minutes for each axis plus the LatitudeInd and
        /// LongInd strings; each short holds -32768 to 32767, and this type applies no narrower
        /// range.
        /// </summary>
        [DataMember]
        public short? LatitudeDegrees { get; set; }
        [DataMember]
        public short? LatitudeMin { get; set; }
        [DataMember]
        public DateTime? LogBookDate { get; set; }
        [DataMember]
        public short? LongDegrees { get; set; }
        [DataMember]
        public short? LongMin { get; set; }
        [DataMember]
        public bool? LtiYn { get; set; }
        [DataMember]
        public int? MajInc { get; set; }
        [DataMember]
        public bool? MtcYn { get; set; }
        /// <summary>
        /// Oil quantities are float?, holding about seven significant digits, so 12345678.9 is
        /// stored as 12345679.
        /// </summary>
        [DataMember]
        public float? OilLtrsDeck { get; set; }
        [DataMember]
        public float? OilLtrsSea { get; set; }
        /// <summary>
        /// PaxNo is a nullable decimal rather than an integer, so a fractional value such as 2.5 is
        /// carried exactly.
        /// </summary>
        [DataMember]
        public decimal? PaxNo { get; set; }
        [DataMember]
        public bool? RwcYn { get; set; }
        [DataMember]
        public bool? SignificantIncident { get; set; }
        [DataMember]
        public bool? WorkRelated { get; set; }
        [DataMember]
        public string ChiefEngineerName { get; set; }
        /// <summary>
        /// Unlike the nullable AtSea, LocationAtSea is a plain bool: a missing value reads as false
        /// and cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool LocationAtSea { get; set; }
        [DataMember]
        public string IncompleteTabName { get; set; }
        [DataMember]
        public string ParentReportTypeId { get; set; }
        /// <summary>
        /// Plain bool, so a sender that omits it yields false.
        /// </summary>
        [DataMember]
        public bool UserCanCloseRpt { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public string AccComments { get; set; }
        [DataMember]
        public string AccidentCause { get; set; }
        [DataMember]
        public string AccidentPlace { get; set; }
        [DataMember]
        public string ActionTaken { get; set; }
        /// <summary>
        /// Each person comes as an id field plus name, rank and rank-name fields; nothing in this
        /// type keeps them consistent, so the sender must fill them together.
        /// </summary>
        [DataMember]
        public string AreaSupervisor { get; set; }
        [DataMember]
        public string AreaSupervisorName { get; set; }
        [DataMember]
        public string AreaSupervisorRank { get; set; }
        [DataMember]
        public string AreaSupervisorRankName { get; set; }
        [DataMember]
        public string BodyArea { get; set; }
        [DataMember]
        public string ChiefEngineerCrewId { get; set; }
        [DataMember]
        public string ClassificationDescription { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CruiseId { get; set; }
        [DataMember]
        public string CruiseNo { get; set; }
        [DataMember]
        public string Damage { get; set; }
        [DataMember]
        public string DamagedThirdPartyDesc { get; set; }
        [DataMember]
        public string DeckOther { get; set; }
        /// <summary>
        /// Deleted is non-nullable, so a record sent without it reads as not deleted.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DirSubAct { get; set; }
        [DataMember]
        public string DockName { get; set; }
        [DataMember]
        public string Equipment { get; set; }
        [DataMember]
        public string EquipmentType { get; set; }
        [DataMember]
        public string FleetManager { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string IncAct { get; set; }
        [DataMember]
        public string IncAnal { get; set; }
        /// <summary>
        /// IncidentDate is a non-nullable DateTime, so an unset one travels as DateTime.MinValue;
        /// DataContractSerializer writes its Kind into the text, so a UTC value ends in Z and a
        /// local one carries its offset, and readers in other time zones get the same instant.
        /// </summary>
        [DataMember]
        public DateTime IncidentDate { get; set; }
        [DataMember]
        public string IncRisk { get; set; }
        [DataMember]
        public string InjPerCompany { get; set; }
        [DataMember]
        public string InjPerOccupation { get; set; }
        [DataMember]
        public string InjuryType { get; set; }
        [DataMember]
        public string InvAnal { get; set; }
        [DataMember]
        public string InvestigateName { get; set; }
        [DataMember]
        public string InvestigateRank { get; set; }
        [DataMember]
        public string InvestigateRankName { get; set; }
        [DataMember]
        public string InvRisk { get; set; }
        [DataMember]
        public string LatitudeInd { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public string LongInd { get; set; }
        [DataMember]
        public string Maneuver { get; set; }
        [DataMember]
        public string MasterName { get; set; }
        [DataMember]
        public string Msq { get; set; }
        [DataMember]
        public string MsqComments { get; set; }
        [DataMember]
        public string NatureOfIllnuesOrInjury { get; set; }
        [DataMember]
        public string Nmoperation { get; set; }
        [DataMember]
        public string ObsRaisedBy { get; set; }
        [DataMember]
        public string ObsRaisedByName { get; set; }
        [DataMember]
        public string ObsRaisedByRank { get; set; }
        [DataMember]
        public string ObsRaisedByRankName { get; set; }
        [DataMember]
        public string Operation { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string PaxDuty { get; set; }
        [DataMember]
        public string PolutionDeck { get; set; }
        [DataMember]
        public string PolutionSea { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string PossibleConsequences { get; set; }
        [DataMember]
        public string PotentialSeverity { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string ReoAuth { get; set; }
        [DataMember]
        public string ReoComments { get; set; }
        /// <summary>
        /// Like IncidentDate, ReportDate is required by its type but not by the contract, so a
        /// missing element gives DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ReportDate { get; set; }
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
        public string ResponsibleRole { get; set; }
        [DataMember]
        public string SafetyOfficerName { get; set; }
        [DataMember]
        public string SeaOther { get; set; }
        [DataMember]
        public string SeverityDescription { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string ShipLocation { get; set; }
        [DataMember]
        public string ShipLocationOther { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string TypeAcc { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn is non-nullable while CreatedOn is nullable, so only the creation time can be
        /// sent as unknown.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        /// <summary>
        /// The nested UserDetail, UserDetail1 and Vessel objects are written as child elements, or
        /// as nil when null; their fields come from their own contracts.
        /// </summary>
        [DataMember]
        public IncidentTypes.UserDetail UserDetail { get; set; }
        [DataMember]
        public IncidentTypes.UserDetail1 UserDetail1 { get; set; }
        [DataMember]
        public IncidentTypes.Vessel Vessel { get; set; }
        /// <summary>
        /// VesselId and VesselName travel beside the nested Vessel object; nothing here keeps the
        /// three in agreement.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ReportID { get; set; }
    }
}
