/*
 * Per-fuel-type consumption figures: a fuel type name and lookup id, with a nullable per-day
 * average and a nullable PpeValue decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class FuelConsumptionDetailResponse
    {
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public decimal? PerDayAverage { get; set; }
        [DataMember]
        public string PlkIdRobType { get; set; }
        [DataMember]
        public decimal? PpeValue { get; set; }
    }
}
