/*
 * Has no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class NANAssignmentDetail
    {
    }
}
