/*
 * Filter for listing categories; IsActive and CategoryLevel are nullable so a client can leave
 * either unsent, alongside search text and a parent id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CategoryListFilter
    {
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public int? CategoryLevel { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string ParentCategoryId { get; set; }
    }
}
