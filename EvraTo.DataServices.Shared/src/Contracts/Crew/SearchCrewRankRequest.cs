/*
 * Holds filters for a rank search: department, category and free text, plus a supernumeraries flag
 * where null is distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class SearchCrewRankRequest
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string RankSearchText { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public bool? IsRequiredSupernumeraries { get; set; }
    }
}
