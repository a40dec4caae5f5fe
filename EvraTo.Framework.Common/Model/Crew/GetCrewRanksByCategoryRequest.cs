using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewRanksByCategoryRequest
    {
        [DataMember]
        public Departments Departments { get; set; }
        [DataMember]
        public string RankCategories { get; set; }
    }
}
