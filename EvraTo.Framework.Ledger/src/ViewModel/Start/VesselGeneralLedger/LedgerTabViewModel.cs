/*
 * Hosts the general journal entry screen as a navigation tab whose detail is a
 * CreateJournalEntryViewModel sharing the tab's NavigationContext. On each refresh it first turns
 * the parameter into a LedgerCustomEntity, converting awaiting-approval details into one. It then
 * picks a title from the journal type and the calling menu, and finally passes the untouched
 * parameter to the base refresh. Fund request, inter-vessel, inter-company and reversal entries
 * each have their own Create and view titles. Any other type or menu keeps the current title.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.Model;
using System.Threading.Tasks;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger
{
    public class LedgerTabViewModel : NavigationDetailViewModel
    {
        public LedgerTabViewModel()
            : base("Journal Entry", "Journal Entry", new ResourceIcon("CreateJournalGeometry"))
        {
            // Only in design mode does the tab navigate by itself, using a design context and
            // false, so the designer has a context to render the detail from.
            if (this.IsInDesignMode)
            {
                this.NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false));
            }
        }
        protected override INavigationChild CreateDetail()
        {
            return new CreateJournalEntryViewModel(this.NavigationContext);
        }

        public override Task RefreshAsync(object parameter)
        {
            LedgerCustomEntity param;
            // Awaiting-approval details are copied into a LedgerCustomEntity so the same title
            // rules below apply to them.
            if (parameter is AwaitingApprovalJournalParameterDetails)
            {
                AwaitingApprovalJournalParameterDetails details = parameter as AwaitingApprovalJournalParameterDetails;
                // CallingView is fixed to RetrievePendingApprovalVouchers, which appears in every
                // Create list below, so an awaiting-approval entry of any of the four handled
                // types gets a Create title. EnableEdit is the inverse of IsViewMode: IsViewMode
                // true gives IsView true and EnableEdit false.
                param = new LedgerCustomEntity
                {
                    AccCompPreview = details.AccCompPreview,
                    AccoutingCompanyDetails = details.AccoutingCompanyDetails,
                    VoucherNo = details.VoucherNo,
                    VoucherCreatorId = details.VoucherCreatorId,
                    IsConsolidatedGLView = details.IsConsolidatedGLView,
                    EntryType = details.EntryType,
                    CallingView = MainGridMenu.RetrievePendingApprovalVouchers,
                    IsView = details.IsViewMode,
                    EnableEdit = !details.IsViewMode
                };
            }
            else
            {
                // Anything else that is not a LedgerCustomEntity, including null, becomes null, so
                // none of the title blocks run and Title stays as it was.
                param = parameter as LedgerCustomEntity;
            }

            if (param?.EntryType == JournalType.FundRequest)
            {
                // Example: FundRequest from CopyVoucher gives "Create Fund Request Journal Entry",
                // and from SearchForVoucher gives "Fund Request Journal Entry". From a menu in
                // neither list, Title is left unchanged.
                if (param.CallingView == MainGridMenu.AddGeneralLedgerTransactions ||
                    param.CallingView == MainGridMenu.CopyVoucher ||
                    param.CallingView == MainGridMenu.UndoJournalEntry ||
                    param.CallingView == MainGridMenu.RetrievePendingApprovalVouchers ||
                    param.CallingView == MainGridMenu.RejectedVoucher ||
                    param.CallingView == MainGridMenu.RetrieveDraftVouchers ||
                    param.CallingView == MainGridMenu.EditVoucher ||
                    param.CallingView == MainGridMenu.ViewVoucherForUndo)
                {
                    Title = "Create Fund Request Journal Entry";
                }
                else if (param.CallingView == MainGridMenu.SearchForVoucher)
                {
                    Title = "Fund Request Journal Entry";
                }
            }

            // Here ViewVoucherForUndo gives the view title and CopyVoucher matches neither branch.
            // Example: InterVessel from CopyVoucher leaves Title unchanged.
            if (param?.EntryType == JournalType.InterVessel)
            {
                if (param.CallingView == MainGridMenu.AddGeneralLedgerTransactions ||
                    param.CallingView == MainGridMenu.RetrievePendingApprovalVouchers ||
                    param.CallingView == MainGridMenu.RejectedVoucher ||
                    param.CallingView == MainGridMenu.RetrieveDraftVouchers ||
                    param.CallingView == MainGridMenu.EditVoucher)
                {
                    Title = "Create Inter Vessel Journal Entry";
                }
                else if (param.CallingView == MainGridMenu.SearchForVoucher
                    || param.CallingView == MainGridMenu.ViewVoucherForUndo)
                {
                    Title = "Inter Vessel Journal Entry";
                }
            }

            if (param?.EntryType == JournalType.Interco)
            {
                // IntercoVoucher is the extra Create menu that only this journal type accepts.
                if (param.CallingView == MainGridMenu.IntercoVoucher ||
                    param.CallingView == MainGridMenu.AddGeneralLedgerTransactions ||
                    param.CallingView == MainGridMenu.RetrievePendingApprovalVouchers ||
                    param.CallingView == MainGridMenu.RejectedVoucher ||
                    param.CallingView == MainGridMenu.RetrieveDraftVouchers ||
                    param.CallingView == MainGridMenu.EditVoucher)
                {
                    Title = "Create Inter Company Journal Entry";
                }
                else if (param.CallingView == MainGridMenu.SearchForVoucher
                    || param.CallingView == MainGridMenu.ViewVoucherForUndo)
                {
                    Title = "Inter Company Journal Entry";
                }
            }

            if (param?.EntryType == JournalType.Reversal)
            {
                // IntercoAccruals is the extra Create menu for reversals, so accrual reversals
                // open with the inter-company reversal Create title.
                if (param.CallingView == MainGridMenu.IntercoAccruals ||
                    param.CallingView == MainGridMenu.AddGeneralLedgerTransactions ||
                    param.CallingView == MainGridMenu.RetrievePendingApprovalVouchers ||
                    param.CallingView == MainGridMenu.RejectedVoucher ||
                    param.CallingView == MainGridMenu.RetrieveDraftVouchers ||
                    param.CallingView == MainGridMenu.EditVoucher)
                {
                    Title = "Create Inter Company Reversal Journal Entry";
                }
                else if (param.CallingView == MainGridMenu.SearchForVoucher
                    || param.CallingView == MainGridMenu.ViewVoucherForUndo)
                {
                    Title = "Inter Company Reversal Journal Entry";
                }
            }

            // The base receives the parameter exactly as passed, not the entity built above. That
            // entity only drives the title choice.
            return base.RefreshAsync(parameter);
        }
    }
}
