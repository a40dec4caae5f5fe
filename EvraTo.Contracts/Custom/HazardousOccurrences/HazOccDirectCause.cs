/*
 * Groups the direct-cause questions with separate comments on sub-standard acts and sub-standard
 * conditions.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccDirectCause
    {
        [DataMember]
        public List<HazOccQuestions> DirectCauses { get; set; }
        [DataMember]
        public string SubStandardActComment { get; set; }
        [DataMember]
        public string SubStandardConditionComment { get; set; }
    }
}
