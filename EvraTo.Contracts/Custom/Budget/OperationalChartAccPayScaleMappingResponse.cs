/*
 * Returns one mapping row. It links ChartHeaderId, AccountCode and CostSplitupId with rank
 * category, rank and nationality ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class OperationalChartAccPayScaleMappingResponse
    {
        [DataMember]
        public string CtdCtsMappingId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        /// <summary>
        /// The flags here are bool?, so each can be true, false or null. A reader has to decide how
        /// to treat null instead of assuming false.
        /// </summary>
        [DataMember]
        public bool? IsAllRanksMarked { get; set; }
        [DataMember]
        public bool? IsAllNationlitiesMarked { get; set; }
        [DataMember]
        public string RankCategoryNatMappingId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public bool? IsRankCategoryNatMappingActive { get; set; }
        [DataMember]
        public bool? IsMarkedForDelete { get; set; }
        /// <summary>
        /// SequenceNumber is decimal?, so it can be absent as null.
        /// </summary>
        [DataMember]
        public decimal? SequenceNumber { get; set; }
    }
}
