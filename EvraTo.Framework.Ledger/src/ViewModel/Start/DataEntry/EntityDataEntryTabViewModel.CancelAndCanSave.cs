/*
 * Covers a voucher data-entry tab's cancel flow, its save rule, its approval-limit check and two
 * helpers for auxiliary flags. Cancel asks for confirmation only when the tab is dirty. A
 * confirmed cancel tears down the entry data and refreshes from the current Parameter. CanSave
 * combines voucher status, edit and view flags, dirty state and an authorization check. That check
 * reads limits stored by the public IsEntityApproveValid overload, so those limits must be
 * supplied first, or the approval check fails whenever it applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Sends the given account codes in one request, scoped to the current entity's accounting
        /// company, and returns the service's auxiliary flags for them.
        /// </summary>
        public async Task<List<ApplicableAccountAuxiliaries>> UpdateAuxiliaryForExtistingVoucher(List<string> accountList, CancellationToken token)
        {
            var auxRequest = new EvraTo.Contracts.Custom.Accounts.AuxiliarySearchRequest();
            auxRequest.MultipleAccountCodes = new List<string>();
            auxRequest.MultipleAccountCodes = accountList;
            auxRequest.AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId;
            var accountAuxiliariesFlagList = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCodes(auxRequest, token);
            return accountAuxiliariesFlagList;
        }

        /// <summary>
        /// A flag is true exactly when the matching auxiliary field on the transaction is non-null;
        /// a null transaction yields a default-constructed instance.
        /// </summary>
        private ApplicableAccountAuxiliaries FillAuxFlags(GeneralLedgerTransactionEntity GlTransaction)
        {
            if (GlTransaction != null)
            {
                var returnEntity = new ApplicableAccountAuxiliaries()
                {
                    AuxClaims = GlTransaction.GltClaims != null,
                    AuxSeasonal = GlTransaction.GltSeasonal != null,
                    AuxNationality = GlTransaction.GltNationality != null,
                    AuxRank = GlTransaction.GltRank != null,
                    AuxVessel = GlTransaction.GltAuxVessel != null,
                    AuxGeneral1 = GlTransaction.GltAuxGen1 != null,
                    AuxGeneral3 = GlTransaction.GltAuxgen3 != null
                };

                return returnEntity;
            }
            else
                return new ApplicableAccountAuxiliaries();
        }
        /// <summary>
        /// Each call flips the current value, so two calls restore the original visibility.
        /// </summary>
        private void UpdateSummaryVisibility()
        {
            SummaryVisible = !SummaryVisible;
        }
        /// <summary>
        /// Safe to call when there is no navigation context; otherwise it resets both the dirty and
        /// busy flags.
        /// </summary>
        private void ClearNavigationContext()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                NavigationContext.ClearIsBusy();
            }
        }
        /// <summary>
        /// When CanCancel is false or nothing is dirty, no dialog appears and nothing happens; the
        /// actual reset runs only through the confirmation callback.
        /// </summary>
        public void Cancel()
        {
            if (CanCancel() && NavigationContext.IsDirty)
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", (isConfirm) =>
                {
                    CancelConfirmed(isConfirm);
                });
        }

        /// <summary>
        /// The nullable result proceeds only on an explicit true, so both false and null leave the
        /// tab untouched.
        /// </summary>
        private void CancelConfirmed(bool? isConfirm)
        {
            if (isConfirm == true)
            {
                // Outside edit mode the reset always runs; in edit mode it runs only once the
                // cutoff has been refreshed, and otherwise a confirmed cancel does nothing.
                if (DataEntry.IsInEditMode == false || _cutoffIsRefreshed == true)
                {
                    if (_newVoucherDocList != null)
                    {
                        _newVoucherDocList.Cleanup();
                        // Nulling after cleanup keeps later cancels from cleaning the same list
                        // twice.
                        _newVoucherDocList = null;
                    }
                    // Data is cleared before the navigation flags are reset, and only then is the
                    // tab reloaded from the same Parameter.
                    DataEntry.Cleanup();
                    DataEntry.Clear();
                    ClearNavigationContext();
                    Refresh(this.Parameter);
                }
            }
        }

        public bool CanSave()
        {
            // Bank vouchers use the company's bank-voucher approval flag; all others need both the
            // global ledger-approval setting and the company approval flag. A null company means
            // no approval is needed.
            var IsApproveNeeded = _acccompanyEntity != null ? ((_voucher != null && _voucher.VoucherType == JournalType.BankVoucher) ? (_acccompanyEntity.CoyReqApprovalBankVoucher.HasValue && _acccompanyEntity.CoyReqApprovalBankVoucher.Value) : (VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable && _acccompanyEntity.CoyReqApproval.HasValue && _acccompanyEntity.CoyReqApproval.Value)) : false;
            // The limit check runs only when approve-and-post is visible and approval is needed;
            // otherwise authorization passes.
            var CheckAuthorization = IsApproveAndPostVisible ? (IsApproveNeeded ? IsEntityApproveValid() : true) : true;

            // With edit enabled and a voucher present, there are three cases. Posted or Cancelled
            // vouchers also need unsaved changes. Other non-authorized statuses save without being
            // dirty. Authorized vouchers ignore dirty state. Every case requires not-view mode, no
            // add-new mode and at least one entry row; otherwise the result is false.
            return Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null && _voucher.Status != GLVoucherStatus.Authorized ? (_voucher.Status == GLVoucherStatus.Posted || _voucher.Status == GLVoucherStatus.Cancelled ?
                    (NavigationContext != null && CheckAuthorization && NavigationContext.IsDirty && DataEntry != null && DataEntry.IsAddnew != true &&
                _voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.IsView != true && DataEntry != null && DataEntry.IsAddnew != true && DataEntry.Any())
                   
                    :
                    ( NavigationContext != null && CheckAuthorization && _voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.IsView != true && DataEntry != null && DataEntry.IsAddnew != true && DataEntry.Any()))
                :

                          (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null && _voucher.Status == GLVoucherStatus.Authorized ? (
                              NavigationContext != null && CheckAuthorization && (NavigationContext.IsDirty || !NavigationContext.IsDirty) && DataEntry != null && DataEntry.IsAddnew != true &&
                              _voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.IsView != true && DataEntry != null && DataEntry.IsAddnew != true && DataEntry.Any()
                              ) : false);
        }

        /// <summary>
        /// Stores the company's journal limits and the user's highest authorization tier for later
        /// use by the private overload.
        /// </summary>
        public void IsEntityApproveValid(Common.Model.Finance.AcccompanyextraInfoResponse authLimitsForCoy, int userMaxAuthLimit)
        {
            _authLimitsForCoy = authLimitsForCoy;
            _userMaxAuthLimit = userMaxAuthLimit;
        }

        private bool IsEntityApproveValid()
        {
            // Stays null when no tier matches, which makes the check fail.
            int? maxLimitOfSelectedRows = null;

            if (_authLimitsForCoy != null && DataEntry != null)
            {
                // The total counts only lines whose debit account has a non-empty AccountId,
                // summed in USD.
                var totalLineValue = DataEntry.Where(x => x.DebitAccount != null && string.IsNullOrEmpty(x.DebitAccount.AccountId) == false).Sum(x => x.AmountUSD);
                // Tiers are tried from highest to lowest, and a null or zero limit counts as not
                // configured. Tier 6 needs limits 5 and 6 configured and a total above limit 5.
                if (_authLimitsForCoy.AceJournalLimit6.HasValue && _authLimitsForCoy.AceJournalLimit6.Value != 0 && _authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0 && totalLineValue > _authLimitsForCoy.AceJournalLimit5.Value)
                {
                    maxLimitOfSelectedRows = 6;
                }
                else if (_authLimitsForCoy.AceJournalLimit5.HasValue && _authLimitsForCoy.AceJournalLimit5.Value != 0 && _authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0 && ((totalLineValue > _authLimitsForCoy.AceJournalLimit4.Value && totalLineValue <= _authLimitsForCoy.AceJournalLimit5.Value) || (totalLineValue > _authLimitsForCoy.AceJournalLimit5.Value && (_authLimitsForCoy.AceJournalLimit6 == null || _authLimitsForCoy.AceJournalLimit6.Value == 0))))
                {
                    // Tier n matches a total above limit n-1 and up to limit n, or above limit n
                    // when limit n+1 is not configured.
                    maxLimitOfSelectedRows = 5;
                }
                else if (_authLimitsForCoy.AceJournalLimit4.HasValue && _authLimitsForCoy.AceJournalLimit4.Value != 0 && _authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0 && ((totalLineValue > _authLimitsForCoy.AceJournalLimit3.Value && totalLineValue <= _authLimitsForCoy.AceJournalLimit4.Value) || (totalLineValue > _authLimitsForCoy.AceJournalLimit4.Value && (_authLimitsForCoy.AceJournalLimit5 == null || _authLimitsForCoy.AceJournalLimit5.Value == 0))))
                {
                    maxLimitOfSelectedRows = 4;
                }
                else if (_authLimitsForCoy.AceJournalLimit3.HasValue && _authLimitsForCoy.AceJournalLimit3.Value != 0 && _authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0 && ((totalLineValue > _authLimitsForCoy.AceJournalLimit2.Value && totalLineValue <= _authLimitsForCoy.AceJournalLimit3.Value) || (totalLineValue > _authLimitsForCoy.AceJournalLimit3.Value && (_authLimitsForCoy.AceJournalLimit4 == null || _authLimitsForCoy.AceJournalLimit4.Value == 0))))
                {
                    maxLimitOfSelectedRows = 3;
                }
                else if (_authLimitsForCoy.AceJournalLimit2.HasValue && _authLimitsForCoy.AceJournalLimit2.Value != 0 && _authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0 && ((totalLineValue > _authLimitsForCoy.AceJournalLimit1.Value && totalLineValue <= _authLimitsForCoy.AceJournalLimit2.Value) || (totalLineValue > _authLimitsForCoy.AceJournalLimit2.Value && (_authLimitsForCoy.AceJournalLimit3 == null || _authLimitsForCoy.AceJournalLimit3.Value == 0))))
                {
                    // Example: limit 1 = 1000, limit 2 = 5000, limit 3 unset, total 7000. Tiers 6
                    // to 3 fail. Tier 2 matches because the total exceeds 5000 and limit 3 is
                    // unset, so a user at tier 2 passes and one at tier 1 fails.
                    maxLimitOfSelectedRows = 2;
                }
                else if (_authLimitsForCoy.AceJournalLimit1.HasValue && _authLimitsForCoy.AceJournalLimit1.Value != 0 && (totalLineValue <= _authLimitsForCoy.AceJournalLimit1.Value || (totalLineValue > _authLimitsForCoy.AceJournalLimit1.Value && (_authLimitsForCoy.AceJournalLimit2 == null || _authLimitsForCoy.AceJournalLimit2.Value == 0))))
                {
                    // Tier 1 also covers totals of zero or below, and any total when limit 2 is
                    // not configured.
                    maxLimitOfSelectedRows = 1;
                }
            }

            // Besides the tier comparison, the action must be visible and the company preview must
            // not be inactive.
            return maxLimitOfSelectedRows != null && _userMaxAuthLimit >= maxLimitOfSelectedRows.Value && IsApproveAndPostVisible == true && ((!Parameter.Entity.AccCompPreview.IsInactive));
        }
    }
}
