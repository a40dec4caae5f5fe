/*
 * An empty data contract: it has no DataMember properties, so it serializes as an element with no
 * content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.PTOMMappedVesselComponentTypes
{
    [DataContract]
    public class PTOMCategory
    {
    }
}
