/*
 * Hosts the consolidated journal entry screen as a navigation tab. The tab builds a
 * CreateConsolidatedJournalEntryViewModel as its detail, passing it the tab's own
 * NavigationContext. On every refresh it picks a window title from the entry's journal type and
 * the menu it was opened from, then hands the same parameter on to the base refresh. Only fund
 * request and inter-vessel entries change the title here.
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
using System.Windows.Shell;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger
{
    public class ConsolidatedLedgerTabViewModel : NavigationDetailViewModel
    {
        public ConsolidatedLedgerTabViewModel()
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
            return new CreateConsolidatedJournalEntryViewModel(this.NavigationContext);
        }

        public override Task RefreshAsync(object parameter)
        {
            // A parameter that is not a LedgerCustomEntity, including null, becomes null here.
            // Neither title block then runs and Title keeps whatever value it already had.
            LedgerCustomEntity param = parameter as LedgerCustomEntity;

            if (param?.EntryType == JournalType.FundRequest)
            {
                // Menus in this list title the entry as Create, SearchForVoucher gives the view
                // title, and any other menu leaves Title unchanged. ViewVoucherForUndo counts as
                // Create for fund requests but as view for inter-vessel entries below.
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


            // The base gets the original parameter only after Title is set for this refresh.
            return base.RefreshAsync(parameter);
        }
    }
}
