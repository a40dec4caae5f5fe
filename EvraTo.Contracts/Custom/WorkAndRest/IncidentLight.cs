/*
 * Carries a condensed incident record as a data contract. The DataContractSerializer reads and
 * writes only the members marked DataMember. No member sets a Name, so each property name is also
 * its wire name, and renaming a property changes what peers must send and expect. The record
 * combines reference ids, dates, crew identity and personal details, free text and a group of
 * yes/no incident flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class IncidentLight
    {
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        /// <summary>
        /// VrzIds and HierarchyExplorerMapping are never initialised, so each is null on a new
        /// instance and after deserialising a message that leaves it out. Readers must handle null
        /// as well as an empty list.
        /// </summary>
        [DataMember]
        public List<string> VrzIds { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
        /// <summary>
        /// IncidentDate, ReportDate and UpdatedDate are non-nullable, so an unset value reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime IncidentDate { get; set; }
        /// <summary>
        /// NotInCrewList is a plain bool, so it reads false when unset, unlike the nullable flags
        /// further down.
        /// </summary>
        [DataMember]
        public bool NotInCrewList { get; set; }
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ActivityPerformedId { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BookNumber { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// DateOfBirth is nullable, unlike the dates above, so a missing birth date stays null
        /// instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EquipmentType { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string Gender { get; set; }
        /// <summary>
        /// HasWorkStopped and the flags after it are bool?, so each can be true, false or null, and
        /// an unanswered flag stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? HasWorkStopped { get; set; }
        [DataMember]
        public bool? IRE_AccidentRelatedToWorkOrder { get; set; }
        [DataMember]
        public bool? IsBlackoutOccurence { get; set; }
        [DataMember]
        public bool? IsCargoRelated { get; set; }
        [DataMember]
        public bool? IsEquipmentFailure { get; set; }
        [DataMember]
        public bool? IsLossOfManoeuvrability { get; set; }
        [DataMember]
        public bool? IsLossOfPropulsion { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        [DataMember]
        public bool? WorkRelated { get; set; }
    }
}
