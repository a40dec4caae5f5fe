/*
 * Pairs a RobTypeId with its ActualValue; a null value stays distinct from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.EBoreport
{
    [DataContract]
    public class FutureEventFuelConsumptionDetail
    {
        [DataMember]
        public string RobTypeId { get; set; }
        [DataMember]
        public decimal? ActualValue { get; set; }
    }
}
