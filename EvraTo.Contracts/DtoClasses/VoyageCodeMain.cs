/*
 * Carries one voyage code entry for a company (CoyId): charter, closed and completed markers held
 * as strings, and a start and an optional end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VoyageCodeMain
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoyCharter { get; set; }
        [DataMember]
        public string VoyClosed { get; set; }
        [DataMember]
        public string VoyCompleted { get; set; }
        [DataMember]
        public DateTime? VoyDateEnd { get; set; }
        /// <summary>
        /// VoyDateStart is non-nullable, unlike VoyDateEnd, so only the end can be absent; an unset
        /// start is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime VoyDateStart { get; set; }
        [DataMember]
        public string VoyVoyCode { get; set; }
    }
}
