/*
 * Holds one value of a history entry for side-by-side comparison, keyed by section and completion
 * date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryForCompareReponse
    {
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public DateTime CompletedDate { get; set; }
        [DataMember]
        public string CtvId { get; set; }
        [DataMember]
        public string Section { get; set; }
        /// <summary>
        /// SectionNumber is a string, so an ordinal sort puts "10" before "2".
        /// </summary>
        [DataMember]
        public string SectionNumber { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
    }
}
