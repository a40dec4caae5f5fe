/*
 * Describes one tank as a data contract: string identifiers and name, an optional decimal
 * capacity, and the fuel type as free text rather than an enum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageFuelTankDetail
    {
        [DataMember]
        public string RobTypeId { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public string FuelType { get; set; }
    }
}
