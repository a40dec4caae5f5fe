/*
 * Request filter with one nationality id and three id lists for departments, rank categories and
 * ranks; each list is null unless supplied.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewExpectedWagesRequest
    {
        [DataMember]
        public string NationalityID { get; set; }
        [DataMember]
        public List<string> DepartmentID { get; set; }
        [DataMember]
        public List<string> RankCategoryID { get; set; }
        [DataMember]
        public List<string> RankID { get; set; }
    }
}
