/*
 * Declares a data contract with no members; instances serialize with no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentTypes
{
    [DataContract]
    public class UserDetail
    {
    }
}
