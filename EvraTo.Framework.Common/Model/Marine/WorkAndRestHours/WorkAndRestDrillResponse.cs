/*
 * Returns one drill with its id, name, history id, reference number and hours.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class WorkAndRestDrillResponse
    {
        [DataMember]
        public string DrillId { get; set; }
        [DataMember]
        public string DrillName { get; set; }
        /// <summary>
        /// DrillHours is int, unlike the decimal? TotalHours sent on save.
        /// </summary>
        [DataMember]
        public int DrillHours { get; set; }
        [DataMember]
        public string DrillHistoryId { get; set; }
        [DataMember]
        public int? DrillRefNo { get; set; }
    }
}
