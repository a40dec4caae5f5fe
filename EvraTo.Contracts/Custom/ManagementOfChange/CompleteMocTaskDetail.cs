/*
 * Carries the completion of one management-of-change task: vessel and task ids, an optional
 * completion date, remarks, who completed it, and a status id with its description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class CompleteMocTaskDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        /// <summary>
        /// CompletionDate is nullable, so a record can be sent before a date is set, and nothing
        /// here checks the date against the status.
        /// </summary>
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public string CompletionRemarks { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string CompletedByName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
    }
}
