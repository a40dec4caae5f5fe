/*
 * Purchasing category with its level, active flag, and both its direct parent and its level-1
 * ancestor, each given as id and name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CategoryDetail
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Level1ParentCategoryName { get; set; }
        [DataMember]
        public string ParentCategoryName { get; set; }
        /// <summary>
        /// Non-nullable int; an omitted level deserializes as 0.
        /// </summary>
        [DataMember]
        public int CategoryLevel { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string Level1ParentCategoryId { get; set; }
        [DataMember]
        public string ParentCategoryId { get; set; }
    }
}
