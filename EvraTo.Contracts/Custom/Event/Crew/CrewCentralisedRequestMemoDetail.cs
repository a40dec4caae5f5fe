/*
 * A memo note attached to a request by CrqId, with a cancellation flag, a creation time and the
 * creating user's name. CreatedDate is non-nullable and reads DateTime.MinValue when missing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Event.Crew
{
    [DataContract]
    public class CrewCentralisedRequestMemoDetail
    {
        [DataMember]
        public string MemId { get; set; }
        [DataMember]
        public string CrqId { get; set; }
        [DataMember]
        public string MemNotes { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string CreatedByUsrName { get; set; }
    }
}
