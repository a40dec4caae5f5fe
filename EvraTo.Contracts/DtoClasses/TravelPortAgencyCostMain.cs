/*
 * Carries a cost record of string ids, a trading area, a short code and a remark, a nullable
 * decimal cost and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class TravelPortAgencyCostMain
    {
        [DataMember]
        public string BtaId { get; set; }
        [DataMember]
        public string BtaTradingArea { get; set; }
        [DataMember]
        public string CtsId { get; set; }
        /// <summary>
        /// decimal? keeps an absent cost as null, distinct from a cost of 0.
        /// </summary>
        [DataMember]
        public decimal? PacCost { get; set; }
        [DataMember]
        public string PacId { get; set; }
        [DataMember]
        public string PacRemark { get; set; }
        [DataMember]
        public string TpsShortCode { get; set; }
        [DataMember]
        public string TrhId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
