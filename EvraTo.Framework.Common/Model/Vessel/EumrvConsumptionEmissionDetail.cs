/*
 * Pairs nullable decimal CO2Emission and FuelConsumption values, so a missing figure stays null
 * rather than becoming zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class EumrvConsumptionEmissionDetail
    {
        [DataMember]
        public decimal? CO2Emission { get; set; }
        [DataMember]
        public decimal? FuelConsumption { get; set; }
    }
}
