/*
 * Nested contract in CrewRank holding only a rank description string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewRankTypes
{
    [DataContract]
    public class CrewRankOneDown
    {
        [DataMember]
        public string RnkDescription { get; set; }
    }
}
