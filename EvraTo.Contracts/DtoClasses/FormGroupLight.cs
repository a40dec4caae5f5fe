/*
 * Gives a light view of a form within a group, carrying FormGroupId, FormId and FormName along
 * with the GroupTableId and GroupingId strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormGroupLight
    {
        [DataMember]
        public string FormGroupId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string GroupTableId { get; set; }
        [DataMember]
        public string GroupingId { get; set; }
    }
}
