/*
 * Holds one recorded parameter value with its name, unit, optional minimum and maximum, and two
 * optional dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CmtParameterReadingHistory
    {
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        /// <summary>
        /// Decimal keeps the sent digits exactly, and null means no value, which is distinct from
        /// 0.
        /// </summary>
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string CtvId { get; set; }
        [DataMember]
        public string CjpId { get; set; }
        [DataMember]
        public string PhcId { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string ParameterUnit { get; set; }
        /// <summary>
        /// Either bound may be null, and nothing here checks that MinimumValue is below
        /// MaximumValue.
        /// </summary>
        [DataMember]
        public decimal? MinimumValue { get; set; }
        [DataMember]
        public decimal? MaximumValue { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
    }
}
