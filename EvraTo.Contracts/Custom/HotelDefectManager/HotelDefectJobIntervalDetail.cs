/*
 * Holds one job interval keyed by PjiId, HjbId and HjvId, with nullable interval values, a
 * calendar-based flag and a deletion flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobIntervalDetail
    {
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public bool IsCalenderBased { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string HjvId { get; set; }
        [DataMember]
        public bool IsIntervalDeleted { get; set; }
    }
}
