/*
 * Response row for a break-in-passage event tied to a component: event and activity identity,
 * period dates, ports and statuses at each end, distance and consumption, the reason, related ids,
 * and a list of attribute records from the voyage reporting contracts. It holds data only, and
 * every DateTime member is nullable, so null means no date was supplied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedBreakInPassageWithComponentResponse
    {
        [DataMember]
        public string ActivityEventId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? BipFromDate { get; set; }
        [DataMember]
        public DateTime? BipToDate { get; set; }
        /// <summary>
        /// Null unless filled, so a reader must check it before enumerating; an empty list is a
        /// separate state from null.
        /// </summary>
        [DataMember]
        public List<POSSeaBreakAttributeData> BreakInPassageAttributes { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        /// <summary>
        /// Plain decimal, so an omitted value reads as 0, while TotalConsumption and TotalDistance
        /// below are nullable and can be null instead.
        /// </summary>
        [DataMember]
        public decimal EventDistance { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string EventOffHireType { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        [DataMember]
        public string FromCnt { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        /// <summary>
        /// IsDelayEvent and IsSeaPassage default to false when they are missing from the payload.
        /// </summary>
        [DataMember]
        public bool IsDelayEvent { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string ToCnt { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        [DataMember]
        public string ToStatus { get; set; }
        [DataMember]
        public decimal? TotalConsumption { get; set; }
        /// <summary>
        /// Held as a float?, unlike the decimal members, so it uses binary floating point and may
        /// not equal a decimal distance exactly.
        /// </summary>
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public string VoyId { get; set; }
    }
}
