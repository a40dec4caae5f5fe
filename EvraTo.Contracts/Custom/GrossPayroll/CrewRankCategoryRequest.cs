/*
 * Request carrying a list of rank category id strings; the list is null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewRankCategoryRequest
    {
        [DataMember]
        public List<string> RankCategoryIds { get; set; }
    }
}
