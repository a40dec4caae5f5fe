/*
 * Reports an average value with its display color and the date of the statistic; the value and the
 * date are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelAverageValueResponse
    {
        [DataMember]
        public decimal? AverageValue { get; set; }
        [DataMember]
        public string AverageValueColor { get; set; }
        [DataMember]
        public DateTime? StatDate { get; set; }
    }
}
