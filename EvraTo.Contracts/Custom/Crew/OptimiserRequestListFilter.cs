/*
 * Serializable filter with a list of request status ids and a day count; an omitted list
 * deserializes as null, and an omitted count as 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserRequestListFilter
    {
        [DataMember]
        public List<string> RequestStatusIds { get; set; }
        [DataMember]
        public int NoOfDays { get; set; }
    }
}
