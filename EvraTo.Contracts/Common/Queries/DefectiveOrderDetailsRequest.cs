/*
 * Request contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Common.Queries
{
    [DataContract]
    public class DefectiveOrderDetailsRequest
    {
    }
}
