/*
 * Identifies the kinds of exchange covered by BudgetSalesforceServiceType. Each kind is keyed by a
 * three-letter code in KeyValue rather than by its ordinal.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetSalesforceServiceType
    {
        /// <summary>
        /// Two of the kinds import bid request data and the third covers budget document approval.
        /// </summary>
        [EnumValueData(Name = "Import Bid Request Opportunity", KeyValue = "BRO")]
        ImportBidRequestOpportunity = 0,
        [EnumValueData(Name = "Import Bid Request", KeyValue = "BRD")]
        ImportBidRequest = 1,
        [EnumValueData(Name = "Budget Document Approval", KeyValue = "DAS")]
        BudgetDocumentApproval = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
