/*
 * Wraps one accounts-payable landing page item and turns its counts into two lists of labelled
 * values for pie-chart display: four payment-stage counts and three cost-approval counts. Each
 * list is built once, in the constructor, and only when at least one count in its group is
 * non-zero; otherwise it stays null. Cleanup empties and releases both lists before the base
 * cleanup runs.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CrewAccountsPayableLandingPageItemWrapper : BaseEntityWrapper<AccountsPayableLandingPageItem>
    {
        /// <summary>
        /// Null when all four payment-stage counts are zero.
        /// </summary>
        private List<OverviewPiechartDetailsViewModel> _detailsCountList;
        public List<OverviewPiechartDetailsViewModel> DetailsCountList
        {
            get { return _detailsCountList; }
            set { Set(() => DetailsCountList, ref _detailsCountList, value); }
        }

        /// <summary>
        /// Backs CostApprovalList despite its name. Null when all three cost-approval counts are
        /// zero.
        /// </summary>
        private List<OverviewPiechartDetailsViewModel> _costApprovalCountList;
        public List<OverviewPiechartDetailsViewModel> CostApprovalList
        {
            get { return _costApprovalCountList; }
            set { Set(() => CostApprovalList, ref _costApprovalCountList, value); }
        }

        /// <summary>
        /// Starts closed; changes raise a notification through Set.
        /// </summary>
        private bool _isActionsOpen = false;
        public bool IsActionsOpen
        {
            get => _isActionsOpen;
            set => Set(() => IsActionsOpen, ref _isActionsOpen, value);
        }

        public CrewAccountsPayableLandingPageItemWrapper(AccountsPayableLandingPageItem item, INavigationContext navigationContext) : base(item, navigationContext, false, false)
        {
            // Once any count in the group is non-zero, the list holds every count of that group,
            // zeros included. For example, counts 0, 3, 0, 0 give four entries with the values 0,
            // 3, 0, 0.
            if (item.AvailableForPostingCount != 0 || item.SelectForPaymentCount != 0 || item.ConfirmPaymentCount != 0 || item.FinalisePaymentCount != 0)
            {
                DetailsCountList = new List<OverviewPiechartDetailsViewModel>();
                // Entries go in a fixed order, each with a fixed English label: posting,
                // selection, confirmation, then finalisation.
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.AvailableForPostingCount, Description = "Available For Posting" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.SelectForPaymentCount, Description = "Select For Payment" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.ConfirmPaymentCount, Description = "Confirm Payment" });
                DetailsCountList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.FinalisePaymentCount, Description = "Finalise Payment" });
            }

            // Same rule for the cost-approval group, in the order disputed, pending, awaiting.
            if (item.CostApprovalDisputedCount != 0 || item.CostApprovalPendingCount != 0 || item.CostApprovalAwaitingCount != 0)
            {
                CostApprovalList = new List<OverviewPiechartDetailsViewModel>();
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalDisputedCount, Description = "Disputed" });
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalPendingCount, Description = "Pending" });
                CostApprovalList.Add(new OverviewPiechartDetailsViewModel() { ValueData = item.CostApprovalAwaitingCount, Description = "Awaiting Approval" });
            }
        }

        /// <summary>
        /// Clears both lists through their fields, so no change notification is raised; afterwards
        /// both properties return null.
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
            base.Cleanup();
        }
    }
}
