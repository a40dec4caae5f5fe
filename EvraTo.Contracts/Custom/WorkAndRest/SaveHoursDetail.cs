/*
 * Pairs a list of CrewMonthHistoryResponse items with the IncorrectWorkAndRestDetail string. The
 * list stays null unless it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class SaveHoursDetail
    {
        [DataMember]
        public List<CrewMonthHistoryResponse> CrewMonthHistory { get; set; }
        [DataMember]
        public string IncorrectWorkAndRestDetail { get; set; }
    }
}
