/*
 * Wraps an accounts payable landing page item and, once at construction, turns six groups of its
 * counts into lists of labelled values for pie charts. A group gets a list only when at least one
 * of its counts is non-zero, so a group that is all zeros leaves its list property null rather
 * than empty. Nothing rebuilds the lists if the item's counts change later. Cleanup empties and
 * nulls the detail, cost approval, pending invoice and commitment lists through their fields, then
 * hands over to the base class.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public class AccountsPayableLandingPageItemWrapper : BaseEntityWrapper<AccountsPayableLandingPageItem>
    {
        /// <summary>
        /// Stays null unless at least one of the five payment-stage counts is non-zero when the
        /// constructor runs.
        /// </summary>
        private List<OverviewPiechartDetailsViewModel> _detailsCountList;
        private List<OverviewPiechartDetailsViewModel> _costApprovalCountList;
        private List<OverviewPiechartDetailsViewModel> _pendingInvoiceCountList;
        /// <summary>
        /// Only stored and raised through Set here. The constructor never sets it, so it starts
        /// false.
        /// </summary>
        private bool _isActionsOpen;

        private List<OverviewPiechartDetailsViewModel> _commitmentList;

        private List<OverviewPiechartDetailsViewModel> _agentAdvancesList;

        private List<OverviewPiechartDetailsViewModel> _agentinvoicesList;

        /// <summary>
        /// Every setter in this class goes through the base Set helper with a lambda naming the
        /// property, so a binding can observe a replaced list. Changing entries inside a list goes
        /// through no setter.
        /// </summary>
        public List<OverviewPiechartDetailsViewModel> DetailsCountList
        {
            get { return _detailsCountList; }
            set { Set(() => DetailsCountList, ref _detailsCountList, value); }
        }

        /// <summary>
        /// Backed by _costApprovalCountList. The property name and the field name differ.
        /// </summary>
        public List<OverviewPiechartDetailsViewModel> CostApprovalList
        {
            get { return _costApprovalCountList; }
            set { Set(() => CostApprovalList, ref _costApprovalCountList, value); }
        }

        public List<OverviewPiechartDetailsViewModel> PendingInvoiceCountList
        {
            get { return _pendingInvoiceCountList; }
            set { Set(() => PendingInvoiceCountList, ref _pendingInvoiceCountList, value); }
        }

        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        public List<OverviewPiechartDetailsViewModel> CommitmentList
        {
            get { return _commitmentList; }
            set { Set(() => CommitmentList, ref _commitmentList, value); }
        }
        public List<OverviewPiechartDetailsViewModel> AgentAdvancesList
        {
            get { return _agentAdvancesList; }
            set { Set(() => AgentAdvancesList, ref _agentAdvancesList, value); }
        }

        public List<OverviewPiechartDetailsViewModel> AgentInvoicesList
        {
            get { return _agentinvoicesList; }
            set { Set(() => AgentInvoicesList, ref _agentinvoicesList, value); }
        }

        /// <summary>
        /// Each block below follows the same rule. If every count in the group is zero, nothing is
        /// assigned. Otherwise a list holding every count of the group is built, zeros included.
        /// For example, posting 0, select 3, confirm 0, finalise 0, discounted 0 gives five
        /// entries, four of them with ValueData 0, so the chart gets one visible slice worth 3. The
        /// item must not be null, since its counts are read straight away.
        /// </summary>
        public AccountsPayableLandingPageItemWrapper(AccountsPayableLandingPageItem item, INavigationContext navigationContext)
            : base(item, navigationContext, false, false)
        {
            if(!(item.AvailableForPostingCount == 0 
                && item.SelectForPaymentCount == 0
                && item.ConfirmPaymentCount == 0 
                && item.FinalisePaymentCount == 0 
                && item.DiscountedInvoiceCount == 0)
                )
            {
                // Setting the property assigns a fresh list through Set. The Add calls after it
                // change that same instance and raise no property change of their own.
                DetailsCountList = new List<OverviewPiechartDetailsViewModel>();
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AvailableForPostingCount, Description = "Available For Posting" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.SelectForPaymentCount, Description = "Select For Payment" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.ConfirmPaymentCount, Description = "Confirm Payment" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.FinalisePaymentCount, Description = "Finalise Payment" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.DiscountedInvoiceCount, Description = "Discounted Invoices" });
            }

            // Entries are always in the order Disputed, Pending, Awaiting Approval, whatever order
            // the zero test checks them in.
            if (!(item.CostApprovalDisputedCount == 0 
                && item.CostApprovalPendingCount == 0 
                && item.CostApprovalAwaitingCount == 0)
                )
            {
                CostApprovalList = new List<OverviewPiechartDetailsViewModel>();
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalDisputedCount, Description = "Disputed" });
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalPendingCount, Description = "Pending" });
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalAwaitingCount, Description = "Awaiting Approval" });
            }

            // Pending invoices are split into four parts, Accounts, Crew, Quality Assurance and
            // Technical, in that order.
            if (!(item.AccountsCount == 0
                && item.CrewCount == 0
                && item.QualityAssuranceCount == 0
                && item.TechnicalCount == 0)
                )
            {
                PendingInvoiceCountList = new List<OverviewPiechartDetailsViewModel>();
                PendingInvoiceCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AccountsCount, Description = "Accounts" });
                PendingInvoiceCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CrewCount, Description = "Crew" });
                PendingInvoiceCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.QualityAssuranceCount, Description = "Quality Assurance" });
                PendingInvoiceCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.TechnicalCount, Description = "Technical" });
            }

            // This group is the only one with a Draft entry, which comes fourth, after Awaiting
            // Approval.
            if (!(item.CommitmentDisputedCount == 0
                && item.CommitmentPendingCount == 0
                && item.CommitmentAwaitingCount == 0
                && item.CommitmentDraftCount== 0)
                )
            {
                CommitmentList = new List<OverviewPiechartDetailsViewModel>();
                CommitmentList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CommitmentDisputedCount, Description = "Disputed" });
                CommitmentList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CommitmentPendingCount, Description = "Pending" });
                CommitmentList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CommitmentAwaitingCount, Description = "Awaiting Approval" });
                CommitmentList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CommitmentDraftCount, Description = "Draft" });
            }

            // The zero test checks Pending first, but the list is built Disputed, Pending,
            // Awaiting Approval, matching the cost approval order.
            if (!(item.AgentAdvancesPendingCount == 0
                   && item.AgentAdvancesAwaitingCount == 0
                   && item.AgentAdvancesDisputedCount == 0)
                   )
            {
                AgentAdvancesList = new List<OverviewPiechartDetailsViewModel>();
                AgentAdvancesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentAdvancesDisputedCount, Description = "Disputed" });
                AgentAdvancesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentAdvancesPendingCount, Description = "Pending" });
                AgentAdvancesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentAdvancesAwaitingCount, Description = "Awaiting Approval" });
            }

            // Same shape as the agent advances block, built from the agent invoice counts.
            if (!(item.AgentInvoicesPendingCount == 0
                && item.AgentInvoicesAwaitingCount == 0
                && item.AgentInvoicesDisputedCount == 0)
                )
            {
                AgentInvoicesList = new List<OverviewPiechartDetailsViewModel>();
                AgentInvoicesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentInvoicesDisputedCount, Description = "Disputed" });
                AgentInvoicesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentInvoicesPendingCount, Description = "Pending" });
                AgentInvoicesList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AgentInvoicesAwaitingCount, Description = "Awaiting Approval" });
            }
        }

        /// <summary>
        /// Works on the fields directly, so nulling them does not go through Set. The agent
        /// advances and agent invoices lists are not touched here.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailsCountList != null)
            {
                _detailsCountList.Clear();
                _detailsCountList = null;
            }

            if (_costApprovalCountList != null)
            {
                _costApprovalCountList.Clear();
                _costApprovalCountList = null;
            }

            if (_pendingInvoiceCountList != null)
            {
                _pendingInvoiceCountList.Clear();
                _pendingInvoiceCountList = null;
            }

            if (_commitmentList != null)
            {
                _commitmentList.Clear();
                _commitmentList = null;
            }

            // Called last, after this class has dropped its own lists.
            base.Cleanup();
        }
    }
}
