/*
 * Empty data contract that carries only whether it is present.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.AutoLogSeaPassageTypes
{
    [DataContract]
    public class PortFrom
    {
    }
}
