/*
 * Serializable row of a rank category's description, short code and count; renaming a property
 * changes its wire name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MORankCategorySummary
    {
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public string CategoryShortCode { get; set; }
        [DataMember]
        public int RankCategoryCount { get; set; }
    }
}
