/*
 * Declares a data contract with no members, so an instance carries no fields when serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes
{
    [DataContract]
    public class IncManDetPassAccReports
    {
    }
}
