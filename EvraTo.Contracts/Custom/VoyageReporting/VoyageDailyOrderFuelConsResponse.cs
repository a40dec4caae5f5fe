/*
 * Serializable pair of an optional decimal value and a fuel-type identifier string, exchanged
 * through DataContractSerializer.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageDailyOrderFuelConsResponse
    {
        [DataMember]
        public decimal? VocValue { get; set; }
        [DataMember]
        public string PLK_ID_FuelType { get; set; }
    }
}
