/*
 * Serializable record of rank values: a nullable float Hours, which can be null rather than 0, and
 * several string keys and labels. DefectReportWorkOrderSummary.StaffRank holds a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrderRank
    {
        [DataMember]
        public float? Hours { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string ShipStaffRank { get; set; }
        [DataMember]
        public string DrrId { get; set; }
        [DataMember]
        public string DrwId { get; set; }
        [DataMember]
        public string ShoreStaffRank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
