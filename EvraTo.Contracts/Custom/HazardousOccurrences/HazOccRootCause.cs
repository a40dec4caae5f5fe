/*
 * Wraps a list of HazOccQuestions entries as root causes; the list is null until assigned.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccRootCause
    {
        [DataMember]
        public List<HazOccQuestions> RootCauses { get; set; }
    }
}
