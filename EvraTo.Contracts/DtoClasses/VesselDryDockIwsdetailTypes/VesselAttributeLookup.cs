using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes
{
    [DataContract]
    public class VesselAttributeLookup
    {
    }
}
