/*
 * Carries one detail record that mixes string keys (VdcId, DcdId, VesId and several Dcl and Rnk
 * ids) with their display texts, so both forms travel in one message through the data-contract
 * serializer.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselDetail
    {
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DclIdCategory { get; set; }
        /// <summary>
        /// VdcRefNo is a nullable int, while VdcCampaignRefNo is a string. They are separate
        /// members and must be set separately.
        /// </summary>
        [DataMember]
        public int? VdcRefNo { get; set; }
        /// <summary>
        /// The mixed casing of names such as DclIDGroup and RnkIDResponsibility is part of the
        /// serialized name, so changing it changes the contract.
        /// </summary>
        [DataMember]
        public string DclIDGroup { get; set; }
        [DataMember]
        public string VdcTitle { get; set; }
        [DataMember]
        public string VdcDescription { get; set; }
        [DataMember]
        public int? VdcIntervalValue { get; set; }
        [DataMember]
        public string PjiIntervalType { get; set; }
        /// <summary>
        /// A nullable date, so it stays null when no due date is supplied. A plain DateTime would
        /// default to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? VdcDueDate { get; set; }
        [DataMember]
        public string RnkIDResponsibility { get; set; }
        [DataMember]
        public string RnkIDResponsibilityDesc { get; set; }
        [DataMember]
        public string DclStatus { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string VdcCampaignRefNo { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string DclIdType { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string Purpose { get; set; }
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// Also nullable, so a record without a completion date keeps CompletionDate null.
        /// </summary>
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public string DclIdResult { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public string DclIdScheduleBasedOn { get; set; }
        /// <summary>
        /// The four Vdc flags and IsInChangeResponsibilityMode are plain bools, and each is false
        /// unless set.
        /// </summary>
        [DataMember]
        public bool VdcIsActive { get; set; }
        [DataMember]
        public bool VdcIsCritical { get; set; }
        [DataMember]
        public bool VdcIsStanding { get; set; }
        [DataMember]
        public bool VdcIsDeleted { get; set; }
        [DataMember]
        public bool IsInChangeResponsibilityMode { get; set; }
    }
}
