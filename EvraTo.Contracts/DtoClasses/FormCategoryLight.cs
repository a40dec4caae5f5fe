/*
 * Identifies a form category by FormCategoryId, with separate CategoryName and DisplayName
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormCategoryLight
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string FormCategoryId { get; set; }
    }
}
