/*
 * Carries one cost line of a budget node. It holds the account id and name, cost, quantity, total
 * cost, sort order, remarks, an active flag, and the Bgc-prefixed and other keys such as BgcBudId,
 * BgcCtsId and ChhId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BudgetGenericNodeCostDetails
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccName { get; set; }
        [DataMember]
        public string BgcBudId { get; set; }
        [DataMember]
        public decimal? BgcCost { get; set; }
        [DataMember]
        public string BgcCtsId { get; set; }
        [DataMember]
        public string BgcId { get; set; }
        [DataMember]
        public int? BgcQuantity { get; set; }
        [DataMember]
        public string BgcRemarks { get; set; }
        [DataMember]
        public string BgcScoId { get; set; }
        [DataMember]
        public decimal? BgcSortOrder { get; set; }
        /// <summary>
        /// Stored beside BgcCost and BgcQuantity rather than computed from them; nothing in this
        /// type derives it, so all three are set independently.
        /// </summary>
        [DataMember]
        public decimal? BgcTotalCost { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CtsName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string PsnId { get; set; }
    }
}
