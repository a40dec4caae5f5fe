/*
 * Carries one rank entry of a reported work order as a data contract, with optional man-hours and
 * several identifier strings. Only members marked DataMember are serialized, each under its
 * property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMReportWorkOrderRank
    {
        [DataMember]
        public decimal? ManHours { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string HwrId { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string HmrId { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
