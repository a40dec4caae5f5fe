/*
 * Declares a data contract with no members, so an instance serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedAccTypes
{
    [DataContract]
    public class IncManDetAccReports
    {
    }
}
