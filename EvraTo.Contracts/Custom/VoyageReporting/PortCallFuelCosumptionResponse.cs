/*
 * Empty data contract; a serialized instance carries no member values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortCallFuelCosumptionResponse
    {
    }
}
