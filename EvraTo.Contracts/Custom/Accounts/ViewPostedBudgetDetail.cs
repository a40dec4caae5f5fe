/*
 * Describes one row of a posted budget view: account codes, actual and budget amounts, other named
 * amounts, cost statistics, description, tree level, node type, parent and master links, template
 * id and sort order, and several flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ViewPostedBudgetDetail
    {
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// ActualAmount, BudgetAmount and the other non-nullable amounts default to 0 when omitted,
        /// so a zero here may also mean no value.
        /// </summary>
        [DataMember]
        public decimal ActualAmount { get; set; }
        [DataMember]
        public decimal AldaVanAmount { get; set; }
        /// <summary>
        /// AvgCost, HighCost, LowCost and MedianCost are nullable, unlike the amounts, so a row
        /// with no cost data carries null for them.
        /// </summary>
        [DataMember]
        public decimal? AvgCost { get; set; }
        [DataMember]
        public decimal BCGAmount { get; set; }
        [DataMember]
        public string BudgetAccountCode { get; set; }
        [DataMember]
        public decimal BudgetAmount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? HighCost { get; set; }
        /// <summary>
        /// IsLubOil, IsPosting and IsSplitUp are plain bools and read as false when not sent.
        /// </summary>
        [DataMember]
        public bool IsLubOil { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public bool IsSplitUp { get; set; }
        /// <summary>
        /// Level and TemplateSortOrder are plain ints that default to 0.
        /// </summary>
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public decimal? LowCost { get; set; }
        [DataMember]
        public string MasterAccountCode { get; set; }
        [DataMember]
        public decimal? MedianCost { get; set; }
        [DataMember]
        public string NodeType { get; set; }
        /// <summary>
        /// ParentID, together with Level and NodeType, lets rows form a tree; the class does not
        /// check that the parent exists.
        /// </summary>
        [DataMember]
        public string ParentID { get; set; }
        [DataMember]
        public string TemplateID { get; set; }
        [DataMember]
        public int TemplateSortOrder { get; set; }
    }
}
