/*
 * Filters a vessel's landed item history by a date range and an optional numeric item type.
 * Omitted dates arrive as DateTime.MinValue, not null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandedItemHistoryRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public int? ItemType { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
