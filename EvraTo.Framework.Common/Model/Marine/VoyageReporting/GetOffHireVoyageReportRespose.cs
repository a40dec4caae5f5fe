/*
 * Row for an off-hire voyage report event: the break-in-passage date range and its attribute list,
 * event and activity ids and names, component, reason and off-hire type, from and to ports,
 * countries and statuses, and distance and consumption figures. The attribute list holds a type
 * from EvraTo.Contracts.Custom.VoyageReporting, which must itself be serializable for this row to
 * serialize.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class GetOffHireVoyageReportRespose
    {
        [DataMember]
        public DateTime? BipFromDate { get; set; }
        [DataMember]
        public DateTime? BipToDate { get; set; }
        [DataMember]
        public string ActivityEventId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        /// <summary>
        /// A null list and an empty list are distinct when serialized, and iterating this property
        /// without a null check fails when it is null.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.VoyageReporting.POSSeaBreakAttributeData> BreakInPassageAttributes { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Non-nullable decimal, reading as 0 when unset. TotalDistance further down is a float?
        /// holding about seven significant digits, so a figure like 12345.678 stored there is only
        /// approximated.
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
        public bool IsDelayEvent { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public string FromCnt { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        [DataMember]
        public string ToCnt { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        [DataMember]
        public string ToStatus { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public decimal? TotalConsumption { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
    }
}
