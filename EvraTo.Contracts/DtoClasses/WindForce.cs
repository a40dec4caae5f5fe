/*
 * Holds a wind force id with MinSpeed and MaxSpeed as plain floats that default to zero. The class
 * does not enforce MinSpeed ≤ MaxSpeed.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class WindForce
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public float MaxSpeed { get; set; }
        [DataMember]
        public float MinSpeed { get; set; }
    }
}
