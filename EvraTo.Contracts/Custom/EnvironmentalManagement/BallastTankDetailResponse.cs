/*
 * One tank row in a tank-detail result: its identity, name and type, location, fuel tank type,
 * capacity and current quantity, plus a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class BallastTankDetailResponse
    {
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string TankTypeId { get; set; }
        [DataMember]
        public string TankType { get; set; }
        [DataMember]
        public string Location { get; set; }
        /// <summary>
        /// Capacity and quantity are nullable decimals, so an unknown amount is null and is
        /// distinct from an empty tank at 0.
        /// </summary>
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string FuelTankType { get; set; }
    }
}
