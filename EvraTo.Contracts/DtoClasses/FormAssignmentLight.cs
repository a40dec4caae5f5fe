/*
 * Pairs a FormAssignmentId with a FormName as a light lookup entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormAssignmentLight
    {
        [DataMember]
        public string FormAssignmentId { get; set; }
        [DataMember]
        public string FormName { get; set; }
    }
}
