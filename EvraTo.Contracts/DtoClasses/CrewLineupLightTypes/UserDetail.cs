/*
 * Data contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewLineupLightTypes
{
    [DataContract]
    public class UserDetail
    {
    }
}
