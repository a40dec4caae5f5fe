/*
 * Gathers one vessel's crew-tab data into a single data contract: a nested VesselCharacteristic,
 * master and chief engineer names with relief dates, a VesselExtraInfo, lists of VesSafetyInfo and
 * VesAccommodation entries, and a run of VesselSpecificAttribute settings. Every member is a
 * [DataMember], so serializing this object writes the whole graph, and each nested object or list
 * stays null until set.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes
{
    [DataContract]
    public class VesselCrewTabDetail
    {
        [DataMember]
        public VesselCharacteristic VesselCharacteristic { get; set; }
        [DataMember]
        public DateTime? VesselCheifEngineerReliefDueDate { get; set; }
        [DataMember]
        public DateTime? VesselMasterReliefDueDate { get; set; }
        /// <summary>
        /// Each of these eleven members uses the same VesselSpecificAttribute type, so they
        /// serialize alike and differ only by member name.
        /// </summary>
        [DataMember]
        public VesselSpecificAttribute CrewChangePerformedBy { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoPerformanceManagement { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoPendingAvailabilityRequest { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoNANManager { get; set; }
        [DataMember]
        public VesselSpecificAttribute ManageCrewCertificate { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoAllotments { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoCrewManagement { get; set; }
        [DataMember]
        public VesselSpecificAttribute AccesstoCrewOBAccounts { get; set; }
        [DataMember]
        public VesselSpecificAttribute JoiningBriefingOverdueDays { get; set; }
        [DataMember]
        public VesselSpecificAttribute AppraisalNextReviewSpan { get; set; }
        [DataMember]
        public VesselSpecificAttribute VesselCrewRejoiningDetail { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselCheifEngineer { get; set; }
        [DataMember]
        public VesselExtraInfo VesselExtraInfo { get; set; }
        [DataMember]
        public string VesselMaster { get; set; }
        /// <summary>
        /// Both lists start null, and a null list and an empty list serialize differently.
        /// </summary>
        [DataMember]
        public List<VesSafetyInfo> VesSafetyInfos { get; set; }
        [DataMember]
        public List<VesAccommodation> VesAccommodations { get; set; }
    }
}
