/*
 * Wraps one nullable total count as a data contract; null means none was supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class PerformanceCountSummary
    {
        [DataMember]
        public int? TotalCount { get; set; }
    }
}
