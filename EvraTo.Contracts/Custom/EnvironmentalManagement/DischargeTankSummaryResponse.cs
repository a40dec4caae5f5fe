/*
 * Returns total and free tank capacity as nullable decimals, so missing figures come back as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DischargeTankSummaryResponse
    {
        [DataMember]
        public decimal? FreeCapacity { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
    }
}
