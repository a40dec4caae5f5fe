/*
 * Kinds of link identifier; CrewId is the only member, value zero.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public enum LinkIdType
    {
        CrewId,
    }
}
