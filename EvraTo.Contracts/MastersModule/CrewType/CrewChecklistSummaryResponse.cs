/*
 * An empty data contract; it serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.MastersModule.CrewType
{
    [DataContract]
    public class CrewChecklistSummaryResponse
    {
    }
}
