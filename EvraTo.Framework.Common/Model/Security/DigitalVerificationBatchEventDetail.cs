/*
 * One event in a digital verification batch for a vessel: the activity with its dates, voyage and
 * from and to ports, the event's own dates and name, consumption and distance totals, and who
 * verified and approved it and when. Every value is a string or a nullable type, so any may be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class DigitalVerificationBatchEventDetail
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string activityName { get; set; }
        /// <summary>
        /// Activity dates and event dates form separate pairs; nothing here keeps the event inside
        /// the activity or a start before its end.
        /// </summary>
        [DataMember]
        public DateTime? activityStartDate { get; set; }
        [DataMember]
        public DateTime? activityEndDate { get; set; }
        [DataMember]
        public string voyId { get; set; }
        [DataMember]
        public string voyNumber { get; set; }
        [DataMember]
        public string activityFromPortId { get; set; }
        [DataMember]
        public string activityFromPortName { get; set; }
        [DataMember]
        public string activityFromPortCountryCode { get; set; }
        /// <summary>
        /// A bool? has three states: true, false, or null when not set. Code that tests it must
        /// handle null, for example with == true.
        /// </summary>
        [DataMember]
        public bool? activityFromPortAlertAdded { get; set; }
        [DataMember]
        public string activityToPortId { get; set; }
        [DataMember]
        public string activityToPortName { get; set; }
        [DataMember]
        public string activityToPortCountryCode { get; set; }
        [DataMember]
        public bool? activityToPortAlertAdded { get; set; }
        [DataMember]
        public DateTime? eventStartDate { get; set; }
        [DataMember]
        public DateTime? eventEndDate { get; set; }
        [DataMember]
        public string eventName { get; set; }
        /// <summary>
        /// Both are decimal?, so summing them across events with + yields null if any value is
        /// null; use ?? 0 or GetValueOrDefault to count a missing value as zero.
        /// </summary>
        [DataMember]
        public decimal? totalConsumption { get; set; }
        [DataMember]
        public decimal? totalDistance { get; set; }
        /// <summary>
        /// Verification and approval each have their own date and id fields, and either set may be
        /// null independently.
        /// </summary>
        [DataMember]
        public DateTime? verifiedOn { get; set; }
        [DataMember]
        public string crwIdVerifiedBy { get; set; }
        [DataMember]
        public string crwIdTpVerifiedBy { get; set; }
        [DataMember]
        public string rnkIdVerifiedBy { get; set; }
        [DataMember]
        public DateTime? approvedOn { get; set; }
        [DataMember]
        public string usrIdApprovedBy { get; set; }
        [DataMember]
        public string roleIdApprovedBy { get; set; }
        [DataMember]
        public string psfId { get; set; }
        [DataMember]
        public string spaId { get; set; }
        [DataMember]
        public string plaIdActivityType { get; set; }
    }
}
