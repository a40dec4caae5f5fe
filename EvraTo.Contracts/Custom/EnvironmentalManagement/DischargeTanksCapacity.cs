/*
 * Holds bilge, sludge and slop capacities as float, not as decimal like the other capacity
 * contracts here, so the values are approximate.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DischargeTanksCapacity
    {
        [DataMember]
        public float BilgeCapacity { get; set; }
        [DataMember]
        public float SludgeCapacity { get; set; }
        [DataMember]
        public float SlopCapacity { get; set; }
    }
}
