/*
 * Response contract for one verification record. It holds vessel, voyage, charter and position
 * identity, from and to port details with status and alert flags, clarification request and reply
 * details, running totals and the verification status. Property names are camel case and serve as
 * the wire names unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VerificationAwtSignOffResponse
    {
        [DataMember]
        public string activityName { get; set; }
        [DataMember]
        public string charterNo { get; set; }
        [DataMember]
        public string chartererName { get; set; }
        [DataMember]
        public string chtId { get; set; }
        /// <summary>
        /// The clarification fields come in two sets of four, requested and received, each with a
        /// person, a role, remarks and a nullable date. Nothing here ties one set to the other, so
        /// each can be filled independently.
        /// </summary>
        [DataMember]
        public string clarificationReceivedBy { get; set; }
        [DataMember]
        public DateTime? clarificationReceivedDate { get; set; }
        [DataMember]
        public string clarificationReceivedRemarks { get; set; }
        [DataMember]
        public string clarificationReceivedRole { get; set; }
        [DataMember]
        public string clarificationRequestedBy { get; set; }
        [DataMember]
        public DateTime? clarificationRequestedDate { get; set; }
        [DataMember]
        public string clarificationRequestedRemarks { get; set; }
        [DataMember]
        public string clarificationRequestedRole { get; set; }
        [DataMember]
        public DateTime? fromDate { get; set; }
        [DataMember]
        public string fromPort { get; set; }
        /// <summary>
        /// fromPortAlert and toPortAlert are plain bools, so an omitted value reads as false,
        /// unlike the nullable dates beside them.
        /// </summary>
        [DataMember]
        public bool fromPortAlert { get; set; }
        [DataMember]
        public string fromPortId { get; set; }
        [DataMember]
        public string fromStatus { get; set; }
        [DataMember]
        public bool isVesselLoadedFlag { get; set; }
        [DataMember]
        public string plaId { get; set; }
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public DateTime? toDate { get; set; }
        [DataMember]
        public string toPort { get; set; }
        [DataMember]
        public bool toPortAlert { get; set; }
        [DataMember]
        public string toPortId { get; set; }
        [DataMember]
        public string toStatus { get; set; }
        /// <summary>
        /// The three totals are non-nullable floats, so a missing value reads as 0. Float also has
        /// less precision than the decimal used for distances in the other contracts here.
        /// </summary>
        [DataMember]
        public float totalBreakHours { get; set; }
        [DataMember]
        public float totalDistance { get; set; }
        [DataMember]
        public float totalTimeSailed { get; set; }
        [DataMember]
        public string verificationStatus { get; set; }
        [DataMember]
        public string verificationStatusId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselName { get; set; }
        [DataMember]
        public string voyId { get; set; }
        [DataMember]
        public string voyNo { get; set; }
    }
}
