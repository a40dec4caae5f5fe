/*
 * Vessel setup figures: nullable per-day consumption decimals for boiler, generator and inert gas,
 * each null when absent rather than zero, plus the vessel id and name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationSetupResponse
    {
        [DataMember]
        public decimal? BoilerPerDayConsumption { get; set; }
        [DataMember]
        public decimal? GeneratorPerDayConsumption { get; set; }
        [DataMember]
        public decimal? InertGasPerDayConsumption { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
