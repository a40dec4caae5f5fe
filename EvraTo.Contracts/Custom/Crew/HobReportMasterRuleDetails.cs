/*
 * Holds one HOB report master rule with its name, short code, description, active flag, update
 * stamp and a value range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class HobReportMasterRuleDetails
    {
        [DataMember]
        public string HMRId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string HMRDescriprion { get; set; }
        [DataMember]
        public string HMRName { get; set; }
        [DataMember]
        public string HMRShortCode { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        /// <summary>
        /// Value, minimum and maximum are nullable and not checked against each other; UpdatedOn is
        /// not nullable.
        /// </summary>
        [DataMember]
        public int? HMRValue { get; set; }
        [DataMember]
        public int? HMRMinValue { get; set; }
        [DataMember]
        public int? HMRMaxValue { get; set; }
    }
}
