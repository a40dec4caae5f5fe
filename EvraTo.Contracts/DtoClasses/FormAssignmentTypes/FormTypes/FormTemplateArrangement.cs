/*
 * Declares an empty data contract that serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes.FormTypes
{
    [DataContract]
    public class FormTemplateArrangement
    {
    }
}
