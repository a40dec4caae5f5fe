/*
 * Asks for spare forecast statistics for one vessel between FromDate and ToDate. Both dates are
 * DateTime.MinValue if unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareForecast
{
    [DataContract]
    public class SpareForecastStatisticRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
