/*
 * Records one further control measure for a risk: the further risk text, the action and review
 * dates, a number, and who updated it and where.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class FurtherControlMeasures
    {
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string FurtherRisk { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        /// <summary>
        /// RfcNumber is a non-nullable int, so an unset value serializes as 0.
        /// </summary>
        [DataMember]
        public int RfcNumber { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string PrzId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so the receiver sees false unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string RfcId { get; set; }
    }
}
