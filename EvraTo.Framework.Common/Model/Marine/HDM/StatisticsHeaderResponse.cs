/*
 * Serializable statistic row: an Id, the Statistic label and its Count, which defaults to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class StatisticsHeaderResponse
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Statistic { get; set; }
    }
}
