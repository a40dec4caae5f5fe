/*
 * Describes one recorded stock adjustment of a spare: who made it and when, the quantity,
 * location, condition, type and reason, plus source and project references.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareUsageHistoryDetail
    {
        [DataMember]
        public string AdjustedBy { get; set; }
        [DataMember]
        public DateTime AdjustedOn { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// Nullable, so an entry can carry no quantity at all, which is distinct from an adjustment
        /// of zero; AdjustedOn is non-nullable and defaults to DateTime.MinValue when not sent.
        /// </summary>
        [DataMember]
        public int? QuantityAdjusted { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
    }
}
