/*
 * Serializable record of one request run: its id, number, status id and description, requesting
 * user, date, and run and solve types. The same nine members appear in
 * OptimiserRequestHeaderDetail, which adds summary counts, and RequestDate reads as
 * DateTime.MinValue when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserRunDetail
    {
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public int RunType { get; set; }
        [DataMember]
        public int SolveType { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public string RequestStatusId { get; set; }
        [DataMember]
        public string RequestStatusDescription { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
    }
}
