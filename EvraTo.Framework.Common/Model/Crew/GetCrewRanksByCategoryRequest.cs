/*
 * Requests crew ranks for departments and rank categories, each passed as a single string rather
 * than a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewRanksByCategoryRequest
    {
        [DataMember]
        public string Departments { get; set; }
        [DataMember]
        public string RankCategories { get; set; }
    }
}
