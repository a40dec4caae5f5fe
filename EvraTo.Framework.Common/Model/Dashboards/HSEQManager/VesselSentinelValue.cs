/*
 * Holds one vessel's sentinel total value and its color for a stat date. The value and the date
 * are nullable, so missing data stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class VesselSentinelValue
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal? SentinelTotalValue { get; set; }
        [DataMember]
        public string SentinelTotalValueColor { get; set; }
        [DataMember]
        public DateTime? StatDate { get; set; }
    }
}
