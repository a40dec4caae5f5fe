/*
 * Holds the filters for fetching a budget template hierarchy: option and bid request, views,
 * optional nationality, CBA and split-up code, and boolean switches.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetTemplateHierarchyInput
    {
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string BidRequestId { get; set; }
        /// <summary>
        /// Plural name but a single string, so any list of view ids travels packed in one value.
        /// </summary>
        [DataMember]
        public string ViewIds { get; set; }
        [DataMember]
        public bool IsSplitupLevelRequired { get; set; }
        [DataMember]
        public bool IsBidRequestITF { get; set; }
        [DataMember]
        public bool CanGetWithoutBudget { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string CBAId { get; set; }
        [DataMember]
        public bool IsFilterData { get; set; }
        [DataMember]
        public bool IsWages { get; set; }
        /// <summary>
        /// Nullable, so omitting it leaves null rather than a default code.
        /// </summary>
        [DataMember]
        public CostSplitupCode? CtsCode { get; set; }
    }
}
