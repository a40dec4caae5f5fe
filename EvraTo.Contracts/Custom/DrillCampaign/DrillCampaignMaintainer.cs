/*
 * Data contract for editing a drill or campaign definition. It holds category, group, status and
 * type ids, reference numbers, title and description, interval, responsible rank, critical,
 * standing and default flags, due date and schedule settings, plus its vessel and tree-node
 * mapping lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.RTMomt;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignMaintainer
    {
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string DclIdCategory { get; set; }
        [DataMember]
        public string DclIdGroup { get; set; }
        /// <summary>
        /// The numeric reference is nullable; the campaign reference is a separate string.
        /// </summary>
        [DataMember]
        public int? DcdrefNo { get; set; }
        [DataMember]
        public string DcdCampaignRefNo { get; set; }
        [DataMember]
        public string DcdTitle { get; set; }
        [DataMember]
        public string DcdDescription { get; set; }
        /// <summary>
        /// DcdIntervalValue pairs with PjiIdIntervaltype, and either may be null.
        /// </summary>
        [DataMember]
        public int? DcdIntervalValue { get; set; }
        [DataMember]
        public string PjiIdIntervaltype { get; set; }
        [DataMember]
        public string RnkIdResponsibility { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// IsCritical, IsStanding and IsDefault are nullable, so each can be left unset as distinct
        /// from false.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsStanding { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string Purpose { get; set; }
        /// <summary>
        /// Plain bool, unlike the other flags here, so it cannot be left unset and defaults to
        /// false.
        /// </summary>
        [DataMember]
        public bool IsDueDateSetByOffice { get; set; }
        [DataMember]
        public string DclIdScheduleBasedOn { get; set; }
        /// <summary>
        /// A nullable int carried alongside DclIdScheduleBasedOn.
        /// </summary>
        [DataMember]
        public int? DayOfInterval { get; set; }
        /// <summary>
        /// Nothing initializes the mapping lists, so either can be null when none is sent.
        /// </summary>
        [DataMember]
        public List<DrillCampaignVesselMapping> VesselMappingList { get; set; }
        [DataMember]
        public List<DrillCampaignTreeNodeMapping> TreeNodeMappingList { get; set; }
    }
}
