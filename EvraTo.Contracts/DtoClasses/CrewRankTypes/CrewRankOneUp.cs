/*
 * Nested contract in CrewRank carrying just one rank description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewRankTypes
{
    [DataContract]
    public class CrewRankOneUp
    {
        [DataMember]
        public string RnkDescription { get; set; }
    }
}
