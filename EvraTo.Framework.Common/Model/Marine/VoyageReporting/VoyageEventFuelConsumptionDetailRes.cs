/*
 * One fuel-type consumption line for an event, carrying psfId and spaId. Unlike
 * VoyageActivityOverviewFuelDetailsResponse, consumptionValue here is decimal? and can be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageEventFuelConsumptionDetailRes
    {
        [DataMember]
        public string plkIdFuelType { get; set; }
        [DataMember]
        public string fuelTypeName { get; set; }
        [DataMember]
        public decimal? consumptionValue { get; set; }
        [DataMember]
        public string psfId { get; set; }
        [DataMember]
        public string spaId { get; set; }
    }
}
