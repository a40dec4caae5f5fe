/*
 * Records one event in an optimiser request's history as a data contract, pairing the old and new
 * status descriptions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewOptimiserRequestLog
    {
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string OldStatusDescription { get; set; }
        [DataMember]
        public string NewStatusDescription { get; set; }
        /// <summary>
        /// Non-nullable, so a message without a date yields DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
    }
}
