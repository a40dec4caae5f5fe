/*
 * Pairs a CO2 emission figure with fuel consumption for one SalId; both are non-nullable decimals
 * that default to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvEmissionBreakdownDetail
    {
        [DataMember]
        public decimal CO2Emission { get; set; }
        [DataMember]
        public decimal FuelConsumption { get; set; }
        [DataMember]
        public string SalId { get; set; }
    }
}
