/*
 * Empty request contract; it has no members and serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Dtos
{
    [DataContract]
    public class SecRoleRequest
    {
    }
}
