/*
 * Handles clicks on debit and credit auxiliary accounts and on linked vouchers in the data-entry
 * grid. When the tab's entity allows editing, the debit and credit handlers rebuild the selected
 * row's auxiliary detail and reload its lookups. Otherwise they show or hide a read-only auxiliary
 * panel on the first matching row, fetching its descriptions when it opens. NavigateToLedger asks
 * CheckVoucher for a linked voucher's journal type when it is not yet known, then opens either an
 * invoice dialog or a ledger tab. _isGettingAuxiliaryValues is set at the start of each auxiliary
 * handler and cleared at its end, so it stays set across their awaits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Async void, so callers cannot await it. EnableEdit on the parameter entity picks the
        /// path: the editable lookup reload, or the read-only panel toggle.
        /// </summary>
        private async void GetDebitAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                if (DataEntry != null && DataEntry.SelectedItem != null
                && DataEntry.SelectedItem.DebitAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {
                        // Wraps the existing Auxiliary.Entity in a new AuxiliaryDetailViewModel,
                        // so the entity is kept but the old view model instance is dropped before
                        // the lookups reload.
                        if (DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.DebitAccount.Auxiliary = new AuxiliaryDetailViewModel(DataEntry.SelectedItem.DebitAccount.Auxiliary.Entity, NavigationContext, false);
                        }

                        // A cancellation is swallowed by the catch below, which skips
                        // SetStartMarkDirty; execution still reaches the flag reset at the end of
                        // the method.
                        await DataEntry.SelectedItem.DebitAuxiliaryLookups.GetAuxiliaries();
                        // This runs after the await, so it reaches whatever Auxiliary holds at
                        // that moment, and only when that is not null.
                        if (DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.DebitAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
            else
            {
                // The read-only path needs a non-empty GLTId, because rows are matched on it.
                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    //GL Voucher
                    GeneralLedgerAddEditViewModel generalLedgerViewModelClicked = DataEntry.Where(de => de.DebitAuxiliaryCount > 0 && de.Entity.DebitAccount != null && de.Entity.DebitAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();
                    // Only the first row in DataEntry order whose debit account has this GLTId and
                    // whose DebitAuxiliaryCount is above zero is used. If two rows share GLTId
                    // "A1" and both have debit auxiliaries, only the earlier one toggles.
                    if (generalLedgerViewModelClicked != null)
                    {
                        // Each click toggles the panel. The first click sets ShowReadOnlyDebitAux
                        // before awaiting, so the panel is shown while descriptions load. The next
                        // click hides it without fetching anything.
                        if (!generalLedgerViewModelClicked.ShowReadOnlyDebitAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = true;
                            try
                            {
                                await generalLedgerViewModelClicked.DebitAuxiliaryReadOnly.GetDescriptions();
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = false;
                        }
                    }
                }
            }
            _isGettingAuxiliaryValues = false;
        }
        /// <summary>
        /// Mirrors GetDebitAuxiliaryDescriptions on the credit side. It uses
        /// CreditAuxiliaryLookups, CreditAccount, CreditAuxiliaryCount and the read-only credit
        /// panel, and sets and clears the same _isGettingAuxiliaryValues flag.
        /// </summary>
        private async void GetCreditAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                if (DataEntry != null && DataEntry.SelectedItem != null
                && DataEntry.SelectedItem.CreditAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {
                        if (DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.CreditAccount.Auxiliary = new AuxiliaryDetailViewModel(DataEntry.SelectedItem.CreditAccount.Auxiliary.Entity, NavigationContext, false);
                        }

                        await DataEntry.SelectedItem.CreditAuxiliaryLookups.GetAuxiliaries();
                        // This runs after the await, so it reaches the current
                        // CreditAccount.Auxiliary, and only when that is not null.
                        if (DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.CreditAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
            else
            {
                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    //GL voucher
                    GeneralLedgerAddEditViewModel generalLedgerViewModelClicked = DataEntry.Where(de => de.CreditAuxiliaryCount > 0 && de.Entity.CreditAccount != null && de.Entity.CreditAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();
                    // As on the debit side, only the first row whose credit account has the
                    // clicked GLTId and has credit auxiliaries is toggled.
                    if (generalLedgerViewModelClicked != null)
                    {
                        if (!generalLedgerViewModelClicked.ShowReadOnlyCreditAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = true;

                            try
                            {
                                await generalLedgerViewModelClicked.CreditAuxiliaryReadOnly.GetDescriptions();
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = false;
                        }
                    }
                }
            }
            _isGettingAuxiliaryValues = false;
        }

        /// <summary>
        /// Does nothing unless the voucher has a LinkVoucher and the parameter entity has company
        /// details.
        /// </summary>
        private async void NavigateToLedger(GeneralLedgerAddEditViewModel selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null && !string.IsNullOrEmpty(selectedVoucher.Entity.LinkVoucher))//linked voucher
            {
                if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
                {
                    // An empty JrnType means the link was not resolved yet. CheckVoucher stores
                    // JrnCategory and JrnType on the voucher view model, so later clicks skip the
                    // service call. If the voucher is not found, CheckVoucher only shows an alert,
                    // and the code below still runs with JrnCategory unchanged.
                    if (string.IsNullOrEmpty(selectedVoucher.JrnType))
                    {
                        await CheckVoucher(selectedVoucher);
                    }

                    // Trim lets padded values such as "Invoice  " match. Equals here is
                    // case-sensitive, so "invoice" takes the ledger-tab branch.
                    if (!string.IsNullOrEmpty(selectedVoucher.JrnCategory) && selectedVoucher.JrnCategory.Trim().Equals("Invoice")) //invoice
                    {
                        VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, Parameter.Entity.AccoutingCompanyDetails.CoyId, selectedVoucher.Entity.LinkVoucher);
                    }
                    else
                    {
                        // Any category other than "Invoice", including an empty one, opens the
                        // linked voucher in a ledger view. The second argument to
                        // CreateVesselAccountLedger joins VoucherNo, CoyId and CallingView with no
                        // separator. For voucher "V10" and company "C1" it is "V10C1" followed by
                        // the CallingView text.
                        LedgerCustomEntity editView = new LedgerCustomEntity();
                        editView.VoucherNo = selectedVoucher.Entity.LinkVoucher;
                        editView.CallingView = MainGridMenu.SearchForVoucher;
                        editView.AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails;
                        editView.AccCompPreview = Parameter.Entity.AccCompPreview;

                        //Opening it in new tab
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editView, editView.VoucherNo + editView.AccoutingCompanyDetails.CoyId + editView.CallingView);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the linked voucher through the accounts service and, when it is found, copies
        /// its journal category and type onto the voucher view model.
        /// </summary>
        private async Task CheckVoucher(GeneralLedgerAddEditViewModel selectedVoucher)
        {
            // The previous token is released before a new one is created, and only the new token
            // goes to CheckVoucherExist.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AssociateVoucherDetail associateVoucherDetail = null;

            var _voucherType = GetEnumBasedOnVoucherType();

            // The list always starts with the current voucher type. For PaymentJournal,
            // ReceiptJournal or JournalVoucher, eleven more types are added, which gives twelve
            // entries. For PaymentJournal or JournalVoucher the current type then appears twice.
            // Any other type is searched alone.
            List<JournalType> journalTypes = new List<JournalType>() { _voucherType };

            if (_voucherType.Equals(JournalType.PaymentJournal) || _voucherType.Equals(JournalType.ReceiptJournal) || _voucherType.Equals(JournalType.JournalVoucher))
            {
                journalTypes.AddRange(new List<JournalType>()
                {
                    JournalType.ExpenseInvoice,
                    JournalType.InvoiceVoucher,
                    JournalType.DirectPaymentVoucher,
                    JournalType.DirectReceiptJournal,
                    JournalType.DirectTransferJournal,
                    JournalType.CreditNoteVoucher,
                    JournalType.JournalVoucher,
                    JournalType.PaymentJournal,
                    JournalType.PrePaidPayments,
                    JournalType.PrePaidReceivableVoucher,
                    JournalType.PrePaidPayableVoucher });
            }
            try
            {
                // A cancellation is swallowed here and leaves associateVoucherDetail null, so it
                // ends in the not-found alert below.
                associateVoucherDetail = await VMService.DataService.AccountsServiceCoreAPI.CheckVoucherExist(Parameter.Entity.AccoutingCompanyDetails.CoyId, selectedVoucher.Entity.LinkVoucher, journalTypes, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            // A result with a null JrnType counts as not found, and neither field on the voucher
            // is changed.
            if (associateVoucherDetail != null && associateVoucherDetail.JrnType != null)
            {
                selectedVoucher.JrnCategory = associateVoucherDetail.JrnCategory;
                selectedVoucher.JrnType = associateVoucherDetail.JrnType;
            }
            else
            {
                // The alert does not stop the caller. NavigateToLedger continues into its category
                // branch afterwards.
                VMService.DialogService.AlertOnUI(MessageType.CancelMessage, Messages.VoucherNotPresentMessage);
            }

        }
    }
}
