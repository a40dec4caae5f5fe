/*
 * Asks for one WrkId's history between StartDate and EndDate. Nothing in the type checks that
 * StartDate comes before EndDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewMonthHistoryRequest
    {
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}
