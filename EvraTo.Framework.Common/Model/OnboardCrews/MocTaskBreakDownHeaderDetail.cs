/*
 * Heads a task breakdown with the task's description and sequence number, the crew member's name
 * and rank, and a nullable estimated start date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OnboardCrews
{
    [DataContract]
    public class MocTaskBreakDownHeaderDetail
    {
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public DateTime? EstimateStartDate { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// This is a string, so sorting these values as text puts "10" before "2".
        /// </summary>
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
    }
}
