/*
 * Declares an empty data contract, so an instance serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FindingActionSummaryTypes
{
    [DataContract]
    public class Inspection
    {
    }
}
