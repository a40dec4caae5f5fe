/*
 * Returns a WrkId with an optional start and end date. Each date is nullable, so an open end of
 * the range serializes as nil.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class ClearCrewHoursResponse
    {
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
