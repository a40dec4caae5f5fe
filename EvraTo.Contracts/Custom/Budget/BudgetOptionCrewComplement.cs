/*
 * Describes one rank in a budget option's crew complement: rank, officer flags, nationality,
 * contract length and pay scale year, with sort orders and the bid, option, start year and vessel
 * sub type it belongs to. It also carries OldCrewComplementId and three change flags beside the
 * current values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOptionCrewComplement
    {
        [DataMember]
        public string CrewComplementId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        /// <summary>
        /// ContractLength is a non-nullable int, so it reads as 0 when not supplied.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string PayScaleYearId { get; set; }
        [DataMember]
        public bool IsSeniorOfficer { get; set; }
        [DataMember]
        public string RankType { get; set; }
        /// <summary>
        /// RankSortOrder is a nullable long and RankCategorySortOrder a nullable int, while
        /// SortOrder is a non-nullable decimal, so ordering code must handle null in the first two
        /// but not in the third.
        /// </summary>
        [DataMember]
        public long? RankSortOrder { get; set; }
        [DataMember]
        public int? RankCategorySortOrder { get; set; }
        [DataMember]
        public string BidId { get; set; }
        [DataMember]
        public int BudgetFromYear { get; set; }
        [DataMember]
        public string OptionNumber { get; set; }
        [DataMember]
        public string VesselSubTypeId { get; set; }
        [DataMember]
        public string OldCrewComplementId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public decimal SortOrder { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// PayScaleYear stands beside PayScaleYearId; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public string PayScaleYear { get; set; }
        /// <summary>
        /// The three change flags are independent; nothing here sets one from another.
        /// </summary>
        [DataMember]
        public bool IsRankChanged { get; set; }
        [DataMember]
        public bool IsModified { get; set; }
        [DataMember]
        public bool IsContractChanged { get; set; }
    }
}
