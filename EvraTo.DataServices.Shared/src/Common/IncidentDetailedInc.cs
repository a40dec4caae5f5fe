/*
 * Flattens one incident report into a serializable record: classification, report type, severity
 * and status ids beside their descriptions; damage, pollution, injury and comment text; port;
 * vessel; and audit fields. Every property is a DataMember, so all are serialized, and members
 * absent from a payload keep their defaults. Nothing here computes or validates values; it only
 * holds them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class IncidentDetailedInc
    {
        [DataMember]
        public string IncompleteTabName { get; set; }
        [DataMember]
        public string ClassificationDescription { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string DamageDesc { get; set; }
        [DataMember]
        public string Depart { get; set; }
        [DataMember]
        public string DutyStatus { get; set; }
        [DataMember]
        public string EnvironComments { get; set; }
        [DataMember]
        public string ImmedActionTaken { get; set; }
        [DataMember]
        public string ImrDamage { get; set; }
        /// <summary>
        /// This nullable bool flag and those below keep null distinct from false.
        /// </summary>
        [DataMember]
        public bool? ImrDamaged { get; set; }
        [DataMember]
        public bool? ImrDamagedThirdParty { get; set; }
        [DataMember]
        public string ImrDamagedThirdPartyDesc { get; set; }
        [DataMember]
        public string ImrDeckOther { get; set; }
        [DataMember]
        public bool? ImrDrugsFactor { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// Single-precision floats hold about seven significant digits, so a value such as 0.1 is
        /// stored approximately. Null means no quantity was given.
        /// </summary>
        [DataMember]
        public float? ImrOilLtrsDeck { get; set; }
        [DataMember]
        public float? ImrOilLtrsSea { get; set; }
        [DataMember]
        public string ImrPolutionDeck { get; set; }
        [DataMember]
        public string ImrPolutionSea { get; set; }
        [DataMember]
        public string ImrSeaOther { get; set; }
        [DataMember]
        public string ImrShipOperation { get; set; }
        /// <summary>
        /// This id, its UpdatedBy and IncManDetIncReportsIdiUpdatedOn form a set of audit fields
        /// separate from the top-level UpdatedBy and UpdatedOn.
        /// </summary>
        [DataMember]
        public string IncManDetIncReportsIdiId { get; set; }
        [DataMember]
        public string IncManDetIncReportsIdiUpdatedBy { get; set; }
        [DataMember]
        public string PlaceAcc { get; set; }
        [DataMember]
        public string PlanningComments { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool? ProtestNote { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ReportedTo { get; set; }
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
        public string StatusDescription { get; set; }
        [DataMember]
        public string TypeAcc { get; set; }
        [DataMember]
        public string TypeInj { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string VesEquipComments { get; set; }
        [DataMember]
        public string VesparticularPtrName { get; set; }
        /// <summary>
        /// The global:: prefix resolves the type from the root namespace to
        /// EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes.Vessel, whatever Vessel types are
        /// in scope here.
        /// </summary>
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes.Vessel Vessel { get; set; }
        /// <summary>
        /// VesselId and VesselName sit beside the Vessel object, and nothing here keeps them in
        /// step with it.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// These four DateTime members are non-nullable, so any one a sender omits arrives as
        /// DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime IncDate { get; set; }
        [DataMember]
        public DateTime IncManDetIncReportsIdiUpdatedOn { get; set; }
        [DataMember]
        public DateTime RepDate { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
