/*
 * Empty data contract that serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Definitions
{
    [DataContract]
    public class CrewRelationTypeDetails
    {
    }
}
