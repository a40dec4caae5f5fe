using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Linq;
using EvraTo.Framework.Common.Events;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Controls;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        /// <summary>
        /// Gets the company additional information.
        /// </summary>
        /// <param name="addBusy">if set to <c>true</c> [add busy].</param>
        public async System.Threading.Tasks.Task GetAccountCompanyAdditionalInfo(bool addBusy)
        {
            // The previous request's token is released before a new one is taken, so only the
            // latest load can be cancelled through the current token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            if (addBusy)
            {
                AddIsBusy();
            }

            AccountingCompanyDetail newEntity = null;
            try
            {
                // ConfigureAwait(true) resumes on the calling context, so the entity updates below
                // run on the same thread that started the load.
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(AccountingCompanyID, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                // Do nothing.
            }
            finally
            {
                // Busy is removed only when this call added it, keeping the busy count balanced on
                // success, cancellation or failure.
                if (addBusy)
                {
                    RemoveIsBusy();
                }
            }

            // A cancelled or empty result leaves every existing company detail and the current
            // threshold untouched.
            if (newEntity != null)
            {
                /* Company Threshold Date Setting */
                Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate = newEntity.GeneralLedgerCutOffDate;  // #47543 - When viewing a report from a record in the Ledger, we need to apply the filter for the Cutoff.
                Entity.AccoutingCompanyDetails.CoyMgmtStart = newEntity.ManagementStartDate;
                // Only the first vessel management row receives the management start date; an
                // empty or null list is skipped.
                if (Entity.AccoutingCompanyDetails.VesselManagementDetail != null && Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                {
                    Entity.AccoutingCompanyDetails.VesselManagementDetail[0].WelnerenManageStart = newEntity.ManagementStartDate;
                }
                // A null cutoff stays null; otherwise vessel-type and other non-entity companies
                // add the vessel threshold days, and only entity companies add the entity
                // threshold days.
                DateTime? allowedThresholdDaysDate = this.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate == null ? this.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate
                                                            : this.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(
                                                            this.Entity.AccoutingCompanyDetails.CoyCoyType
                                                            != AccountingCompanyType.Entity
                                                            ? VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays
                                                            : VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);

                // #48568
                // If GL Cutoff date is null, we won't have the grid displayed because gl cutoff date will decide whether the grid will be in enabled state or not.
                if (this.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate != null)
                {
                    // #50202 - if current interval of months doesnt match the threshold date in the application settings, use the one with the interval of months

                    /* #48168 - Backdated transaction issue there with crew payroll and invoice approval */

                    DateTime dateFor18Months = DateTime.Now.Date.AddMonths(18);

                    // The backdating limit is the earlier of the cutoff-plus-threshold date and
                    // eighteen months from today. Example: cutoff 1 March plus 30 threshold days
                    // gives 31 March; if today plus 18 months is later, 31 March is used.
                    LedgerThreshHoldDays = dateFor18Months < allowedThresholdDaysDate ? dateFor18Months : allowedThresholdDaysDate.Value;
                }
                else
                {
                    // With no cutoff there is no backdating limit; the existing comment notes the
                    // cutoff also decides whether the grid is enabled.
                    LedgerThreshHoldDays = null;
                }
                /* Company Threshold Date Setting */

                if (Entity.AccoutingCompanyDetails.ChartHeader == null)
                {
                    // The chart header is created on demand so the control accounts below always
                    // have a target.
                    Entity.AccoutingCompanyDetails.ChartHeader = new ChartHeaderDetail();
                }
                // Every control account is overwritten, including with null values returned by the
                // service.
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAcccrwtaccrual = newEntity.CrewTravelCommitControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAcccrwwaccrual = newEntity.CrewWagesCommitControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAccInvAccr = newEntity.InvoiceAccrualControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAccdisbaccrual = newEntity.DisbursementsCommitControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAcccashaccrual = newEntity.VesselCashCommitControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAccsdryaccrual = newEntity.SundryCommitControlAccount;
                Entity.AccoutingCompanyDetails.ChartHeader.ChhAccOrdAccr = newEntity.OrderAccrualControlAccount;
            }
        }


        /// <summary>
        /// Creates the bank voucher.
        /// </summary>
        private void CreateBankVoucher()
        {
            // The clone keeps the voucher's type, number and calling view from changing the
            // ledger's own entity.
            LedgerCustomEntity clonedEntity = (LedgerCustomEntity)this.Entity.Clone();
            clonedEntity.EntryType = JournalType.BA;
            // Clearing the voucher number makes the dialog treat the clone as a new voucher.
            clonedEntity.VoucherNo = null;
            clonedEntity.CallingView = MainGridMenu.CreateBankEntry;
            VMService.ModuleNavigationService.Ledger.CreateBankVoucher(clonedEntity, null);
        }

        /// <summary>
        /// Determines whether a bank voucher can be created.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a bank voucher can be created; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCreateBankVoucher()
        {
            // Bank vouchers need a navigation context, allowed actions and an active company
            // preview; a null preview blocks creation.
            return NavigationContext != null  && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive;
        }

        /// <summary>
        /// Funds the request voucher.
        /// </summary>
        private async void FundRequestVoucher()
        {
            VMService.ModuleNavigationService.Ledger.FundRequestJournalDialog(NavigationContext, Entity);
        }



        /// <summary>
        /// Inters the vessel voucher.
        /// </summary>
        private void InterVesselVoucher()
        {
            // The clone is reset to a new inter-vessel voucher so the ledger's own entity is left
            // unchanged.
            LedgerCustomEntity clonedEntity = (LedgerCustomEntity)this.Entity.Clone();
            clonedEntity.EntryType = JournalType.VES;
            clonedEntity.VoucherNo = null;
            clonedEntity.CallingView = MainGridMenu.CreateJournalEntry;
            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(clonedEntity, null);
        }
    }
}
