/*
 * Serializable row pairing an integer Count with an Id and a Statistic label.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWorkOrderStatistic
    {
        /// <summary>
        /// Count defaults to 0 when not set.
        /// </summary>
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Statistic { get; set; }
    }
}
