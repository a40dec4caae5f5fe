/*
 * Wraps a list of CrewMonthHistoryResponse entries in one serializable member. A null list is
 * written as nil.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewMonthHistory
    {
        [DataMember]
        public List<CrewMonthHistoryResponse> CrewMonthHistoryDetail { get; set; }
    }
}
