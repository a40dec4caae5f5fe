/*
 * Returns one rank from a rank search with its id, short code and description. Category and
 * department come as text, and DepartmentId carries the department's id next to RankDepartment.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class SearchCrewRankResponse
    {
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string RankDepartment { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
    }
}
