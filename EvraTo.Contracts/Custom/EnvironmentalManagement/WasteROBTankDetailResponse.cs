/*
 * One tank row in a ROB result: the tank's identity and type, previous and current ROB, capacity,
 * and a deletion flag. The quantities are nullable decimals, so a tank with no recorded value
 * comes back as null rather than zero, while IsDeleted reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteROBTankDetailResponse
    {
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string TankTypeId { get; set; }
        [DataMember]
        public string TankType { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public decimal? PreviousROB { get; set; }
        [DataMember]
        public decimal? CurrentROB { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
