/*
 * Carries one crew travel cost line per rank and nationality: current and original cost, crew
 * moves, percentage change, contract length, complement, and description and sort fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewTravelFixedInvoiceCostSplitUp
    {
        /// <summary>
        /// RankSortOrder is nullable, but CtsSortOrder is a non-nullable decimal that reads 0 when
        /// omitted.
        /// </summary>
        [DataMember]
        public int? RankSortOrder { get; set; }
        [DataMember]
        public decimal Cost { get; set; }
        /// <summary>
        /// A decimal, so fractional move counts pass through.
        /// </summary>
        [DataMember]
        public decimal CrewMoves { get; set; }
        /// <summary>
        /// OriginalCost and PercentageChange sit beside Cost; nothing in this class derives the
        /// percentage from the two costs.
        /// </summary>
        [DataMember]
        public decimal OriginalCost { get; set; }
        [DataMember]
        public decimal? PercentageChange { get; set; }
        [DataMember]
        public decimal CtsSortOrder { get; set; }
        [DataMember]
        public string ChartTemplateId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public int CrewComplement { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        [DataMember]
        public string PostingDescription { get; set; }
        [DataMember]
        public string SplitUpDescription { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public bool IsSplitUp { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string RankType { get; set; }
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public bool IsTemplateIncluded { get; set; }
    }
}
