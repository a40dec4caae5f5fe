/*
 * One element of CrewRank's industry type list: an industry type id plus a RimCancelled flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewRankTypes
{
    [DataContract]
    public class CrwrankIndustryTypesMapping
    {
        [DataMember]
        public string IndustryTypeId { get; set; }
        [DataMember]
        public bool RimCancelled { get; set; }
    }
}
