/*
 * Captures the event details of one accident on a vessel: the accident type, injury, affected body
 * area, duty and pax status, the action taken, who the accident was reported to, the area
 * supervisor, work and rest hours, time onboard and the PPE worn. Several facts appear in two
 * forms that are set independently. DaysOnboard is a string beside the int? DaysOnboardShip,
 * TimeWithCompany and TimeInRank are strings beside decimal? counterparts, and PPEWorn is one
 * string beside the PpesWorn attribute list.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class AccidentEventDetail
    {
        [DataMember]
        public string AreaSupervisorRank { get; set; }
        [DataMember]
        public string AccidentTypeId { get; set; }
        [DataMember]
        public string AreaSupervisorRankName { get; set; }
        [DataMember]
        public string BodyAreaAffectedId { get; set; }
        [DataMember]
        public string DutyStatusId { get; set; }
        [DataMember]
        public string InjuryTypeId { get; set; }
        [DataMember]
        public string PPEWorn { get; set; }
        [DataMember]
        public string PaxStatusId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImmediateActionTaken { get; set; }
        [DataMember]
        public DateTime? AccidentDate { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string ReportedTo { get; set; }
        [DataMember]
        public string ReportedToName { get; set; }
        [DataMember]
        public string AreaSupervisor { get; set; }
        [DataMember]
        public string AreaSupervisorName { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// Hours are nullable, so an unknown figure stays null rather than becoming 0.
        /// </summary>
        [DataMember]
        public decimal? WorkHours { get; set; }
        [DataMember]
        public decimal? RestHours { get; set; }
        [DataMember]
        public string DaysOnboard { get; set; }
        [DataMember]
        public string TimeWithCompany { get; set; }
        [DataMember]
        public string TimeInRank { get; set; }
        /// <summary>
        /// HasSpectacle and SpectaclesWorn are independent flags, and each one defaults to false
        /// when omitted.
        /// </summary>
        [DataMember]
        public bool HasSpectacle { get; set; }
        [DataMember]
        public bool SpectaclesWorn { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        /// <summary>
        /// This is kept alongside ReportedTo and ReportedToName, and the three are set
        /// independently of one another.
        /// </summary>
        [DataMember]
        public string ReportedToCrwIdTp { get; set; }
        [DataMember]
        public string AreaSupervisorCrwIdTp { get; set; }
        [DataMember]
        public int? DaysOnboardShip { get; set; }
        [DataMember]
        public decimal? CrewTimeWithCompany { get; set; }
        [DataMember]
        public decimal? CrewtimeInRank { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null unless it is set or deserialized.
        /// </summary>
        [DataMember]
        public List<HazoccAttributeDetail> PpesWorn { get; set; }
    }
}
