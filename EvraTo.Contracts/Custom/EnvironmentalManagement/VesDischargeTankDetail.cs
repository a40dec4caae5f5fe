/*
 * Pairs a tank identifier and description with a nullable quantity, so an unknown quantity stays
 * null rather than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesDischargeTankDetail
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? TankQuantity { get; set; }
    }
}
