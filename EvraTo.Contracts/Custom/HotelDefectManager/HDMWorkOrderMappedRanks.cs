/*
 * Maps one rank to a work order with optional man-hours. IsDeleted is sent per entry, so a list
 * can carry deleted entries alongside live ones.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMWorkOrderMappedRanks
    {
        [DataMember]
        public decimal? ManHours { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string HmrId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
