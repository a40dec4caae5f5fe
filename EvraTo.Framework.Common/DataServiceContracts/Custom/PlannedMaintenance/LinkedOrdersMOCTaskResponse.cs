/*
 * Response row for an MOC task linked to orders: the change name, originator, task description,
 * status id and text, and the start and estimated completion times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedOrdersMOCTaskResponse
    {
        [DataMember]
        public DateTime? EstCompletionDateTime { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string Originator { get; set; }
        /// <summary>
        /// Plain int, so an omitted value reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public int ReferenceNumber { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
    }
}
