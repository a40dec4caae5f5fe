/*
 * Holds the summary of one incident report: identifiers, dates, classification and severity ids,
 * location, equipment and collision details, comments, outcome flags and a hierarchy mapping list.
 * It shares most of its location, classification and comment members with AccidentSummary, but
 * names its event time IncidentDateTime. It adds equipment, blackout, propulsion, manoeuvrability
 * and cargo fields, along with ReportID and PortIdentifier.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Common;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccIncidentSummary
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// This is nullable, like every other date in this class, so an unset time stays null.
        /// </summary>
        [DataMember]
        public DateTime? IncidentDateTime { get; set; }
        [DataMember]
        public string SafetyOfficer { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string MasterName { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string PotentialSeverityId { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        [DataMember]
        public string ShipLocationId { get; set; }
        [DataMember]
        public string OtherShipLocation { get; set; }
        [DataMember]
        public string VesselLocationId { get; set; }
        [DataMember]
        public string ManoeuvringId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DockName { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        /// <summary>
        /// Latitude is split into degrees and minutes held as short?, with the indicator kept in
        /// LatitudeInd. For example, 45 degrees 15 minutes gives LatitudeDegrees 45 and LatitudeMin
        /// 15. No range is enforced here.
        /// </summary>
        [DataMember]
        public short? LatitudeDegrees { get; set; }
        [DataMember]
        public short? LatitudeMin { get; set; }
        [DataMember]
        public string LatitudeInd { get; set; }
        /// <summary>
        /// Longitude uses the same layout, with LongDegrees, LongMin and LongInd, each of them
        /// nullable.
        /// </summary>
        [DataMember]
        public short? LongDegrees { get; set; }
        [DataMember]
        public short? LongMin { get; set; }
        [DataMember]
        public string LongInd { get; set; }
        /// <summary>
        /// IsDayLight, IsAshore and CollisionStationary are plain bools that default to false when
        /// omitted.
        /// </summary>
        [DataMember]
        public bool IsDayLight { get; set; }
        [DataMember]
        public bool IsAshore { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EquipmentType { get; set; }
        [DataMember]
        public bool CollisionStationary { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string MsqComments { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public DateTime? MsqCommentDate { get; set; }
        [DataMember]
        public DateTime? FleetManagerCommentDate { get; set; }
        /// <summary>
        /// This and the other bool? flags below keep null apart from false, so an unanswered flag
        /// stays distinguishable.
        /// </summary>
        [DataMember]
        public bool? IsEquipmentFailure { get; set; }
        [DataMember]
        public string ShipLocation { get; set; }
        [DataMember]
        public bool? ImdEquipRequired { get; set; }
        [DataMember]
        public string InvestigateName { get; set; }
        [DataMember]
        public string InvestigateRank { get; set; }
        [DataMember]
        public string InvestigateRankName { get; set; }
        [DataMember]
        public string ActivityPerformedId { get; set; }
        [DataMember]
        public string ActivityPerformedDesc { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        /// <summary>
        /// The blackout, propulsion, manoeuvrability and cargo flags are independent, and nothing
        /// here makes one of them imply another.
        /// </summary>
        [DataMember]
        public bool? IsBlackoutOccurence { get; set; }
        [DataMember]
        public bool? IsLossOfPropulsion { get; set; }
        [DataMember]
        public bool? IsLossOfManoeuvrability { get; set; }
        [DataMember]
        public bool? IsCargoRelated { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string ImrMSQ { get; set; }
        [DataMember]
        public string ImrFleetManager { get; set; }
        /// <summary>
        /// This is a separate string from ImrId, just as PortIdentifier is from PortId, and this
        /// class does not link them.
        /// </summary>
        [DataMember]
        public string ReportID { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null unless it is set or deserialized, and it must be
        /// checked before it is iterated.
        /// </summary>
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
    }
}
