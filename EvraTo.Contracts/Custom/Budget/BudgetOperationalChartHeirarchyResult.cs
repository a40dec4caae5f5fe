/*
 * Holds one flattened row joining an operational chart account with its master chart account and
 * its budget chart account. Parent ids, levels and tree strings are given for the operational
 * chart and for the Ctd part, alongside their active and posting flags. Most flags and numbers are
 * nullable, so a row can leave one side's values empty.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOperationalChartHeirarchyResult
    {
        [DataMember]
        public string OperationalChartAccId { get; set; }
        [DataMember]
        public string OperationalChartAccDesc { get; set; }
        [DataMember]
        public string ChdId { get; set; }
        [DataMember]
        public bool? OperationalChartIsInactive { get; set; }
        [DataMember]
        public bool? OperationalChartIsPosting { get; set; }
        [DataMember]
        public int? OperationalChartLevel { get; set; }
        [DataMember]
        public string OperationalChartParentAccId { get; set; }
        [DataMember]
        public int? OperationalChartSeq { get; set; }
        /// <summary>
        /// OperationalChartTree and CtdTree are plain strings; their format is not set here.
        /// </summary>
        [DataMember]
        public string OperationalChartTree { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string MasterChartAccId { get; set; }
        [DataMember]
        public string MasterChartAccDesc { get; set; }
        [DataMember]
        public string MasterChartHeaderId { get; set; }
        [DataMember]
        public string BudgetChartAccId { get; set; }
        [DataMember]
        public string BudgetChartDesc { get; set; }
        [DataMember]
        public string CtdId { get; set; }
        [DataMember]
        public int? CtdInvType { get; set; }
        [DataMember]
        public bool? CtdIsActive { get; set; }
        [DataMember]
        public bool? CtdIsPosting { get; set; }
        [DataMember]
        public int? CtdLevel { get; set; }
        [DataMember]
        public string CtdParent { get; set; }
        [DataMember]
        public string CtdTree { get; set; }
        /// <summary>
        /// IsLubOil is nullable here, unlike the non-nullable IsLuboil on BudgetMenuItem.
        /// </summary>
        [DataMember]
        public bool? IsLubOil { get; set; }
        [DataMember]
        public string NodeType { get; set; }
        [DataMember]
        public int? OcvsMasterCount { get; set; }
        /// <summary>
        /// Uses the same nullable enum as BudgetMenuItem.BudgetMenuItemType.
        /// </summary>
        [DataMember]
        public BudgetMenuItemType? BudgetMenuItemType { get; set; }
    }
}
