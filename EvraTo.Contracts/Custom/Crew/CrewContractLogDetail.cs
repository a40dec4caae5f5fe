/*
 * Data contract for one entry of a contract change log: the status, who made the change and when,
 * remarks, a description, and the values before and after.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewContractLogDetail
    {
        [DataMember]
        public string ContractStatus { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// OldValue and NewValue are strings, so any typed value is carried as text.
        /// </summary>
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
    }
}
