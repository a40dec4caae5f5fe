/*
 * Loads a ledger voucher into the data-entry grid and runs its draft, approve and reject actions.
 * SetVoucherDetails sets the voucher type, has SetTransactionLines wrap each line in an editable
 * row view model, then turns new, copied or undo-journal vouchers into unsaved ones with status
 * Entered. SetTransactionLines may lock editing when a posted or deleted voucher reaches back to
 * the ledger cut-off, and for copies selects every line and clears its attachment flags.
 * SaveAsDraft, Approve and Reject each set a status and a matching flag, then call the shared
 * Save. RaiseCommandChanges and SetRecoveryTotalAmount are handed to every row as callbacks, so
 * edits refresh command states and the recovery total.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using System.Linq;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Helpers;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// GL Transaction Data Entry ViewModel
    /// </summary>
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Methods

        /// <summary>
        /// Sends one request carrying every account code for the company. If the token is
        /// cancelled, the method returns null rather than throwing, so callers must null-check.
        /// Other exceptions are not caught and reach the caller.
        /// </summary>
        async Task<List<ApplicableAccountAuxiliaries>> GetApplicableAuxFlags(string coyId, List<string> accountList, CancellationToken token)
        {
            List<ApplicableAccountAuxiliaries> auxlist = null;
            try
            {
                var request = new AuxiliarySearchRequest()
                {
                    AccountingCompanyId = coyId,
                    MultipleAccountCodes = accountList
                };

                auxlist = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCodes(request, token);
            }
            catch (OperationCanceledException)
            {
                // Handle Cancel
            }
            return auxlist;
        }
        /// <summary>
        /// For each line, rates are requested on that line's transaction date for the line
        /// currency, two fixed constant currencies, the base currency and the local currency when
        /// one is given. Every line must have a Trans_Date, because the cast fails on null.
        /// </summary>
        async Task<List<CurrencyHistoryDetail>> GetCurrencyRate(CancellationToken token, List<EntityVoucherDetailLine> currList, string baseCurr,string localCurr)
        {
            List<CurrencyRateRequest> request = new List<CurrencyRateRequest>();
            if (currList != null && currList.Any())
            {
                foreach (var line in currList)
                {
                    request.Add(new CurrencyRateRequest() { Currency = line.Curr, TransactionDate = (DateTime)line.Trans_Date });
                    request.Add(new CurrencyRateRequest() { Currency = EnumsHelper.GetKeyValue(CurrencyConstants.MYR), TransactionDate = (DateTime)line.Trans_Date });
                    request.Add(new CurrencyRateRequest() { Currency = EnumsHelper.GetKeyValue(CurrencyConstants.USD), TransactionDate = (DateTime)line.Trans_Date });
                    request.Add(new CurrencyRateRequest() { Currency = baseCurr, TransactionDate = (DateTime)line.Trans_Date });
                    if (!string.IsNullOrEmpty(localCurr))
                    {
                        request.Add(new CurrencyRateRequest() { Currency = localCurr, TransactionDate = (DateTime)line.Trans_Date });
                    }
                    
                }
            }
            List<CurrencyHistoryDetail> rateEntityList = new List<CurrencyHistoryDetail>();
            List<CurrencyRateRequest> distinctrequest = new List<CurrencyRateRequest>();
            // Removes duplicate currency and date pairs. Two lines on the same day, both in the
            // base currency, with base equal to one of the constants and no local currency, give 8
            // requests but only 2 distinct pairs.
            distinctrequest = request.GroupBy(o => new { o.Currency, o.TransactionDate }).Select(o => o.FirstOrDefault()).ToList();
            // A null or empty currList still reaches the service, with an empty request list.
            try
            {
                // On cancellation the empty list from above is returned, unlike
                // GetApplicableAuxFlags, which returns null.
                rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetBulkEffectiveCurrRateByDate(distinctrequest, token);
            }
            catch (OperationCanceledException)
            {
                // Handle Cancel
            }
            return rateEntityList;
        }




        async Task SetVoucherDetails(LedgerViewModel parameter,CancellationToken cancelToken)
        {
                 
            parameter.VoucherType = _voucher.VoucherType.GetDescription();
            parameter.Entity.EntryType = _voucher.VoucherType;
            // Lines are built before the voucher number is cleared below, so the rows of a voucher
            // opened from the default calling view receive the number as it stood.
            await SetTransactionLines(parameter, cancelToken);

            // The enum's default value, a copy and an undo journal all produce an unsaved voucher
            // that needs a fresh number and status.
            if (parameter.Entity.CallingView == default(MainGridMenu) || parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView== MainGridMenu.UndoJournalEntry)
            {
                if (parameter.Entity.CallingView == MainGridMenu.CopyVoucher)
                {
                    // Records the source number before it is cleared on the next step; reversing
                    // these two steps would store null.
                    this._voucher.CopiedFromVoucher = this._voucher.VoucherNumber;
                }

                this._voucher.VoucherNumber = null;
                parameter.Entity.VoucherNo = null;
                // "New" is only the displayed number until Save assigns a real one.
                parameter.VoucherNumber = "New";
                parameter.VoucherStatus = null;
                this._voucher.Entity.Status = GLVoucherStatus.Entered;
            }

            // The status is captured after the reset above, so it reflects any change to Entered
            // made there.
            if (_voucher != null)
            {
                _currentStatus = _voucher.Status;
            }
        }

      
        async Task SetTransactionLines(LedgerViewModel parameter, CancellationToken cancelToken )
        {
			if (_voucher.LineDetail != null)
            {
                // The cut-off lock is skipped for copies and undo journals, since those become new
                // vouchers.
                if (parameter.Entity.CallingView != MainGridMenu.CopyVoucher && parameter.Entity.CallingView != MainGridMenu.UndoJournalEntry && parameter != null
                    && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null && _voucher.LineDetail.Any())
                {
                    // Uses the general ledger cut-off date if set, otherwise the day before the
                    // management start, otherwise null. A management start on the first of a month
                    // gives the last day of the month before.
                    var _ledgerCutOffDate =parameter.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue ? 
                        parameter.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.Date :parameter.Entity.AccoutingCompanyDetails.CoyMgmtStart.HasValue? parameter.Entity.AccoutingCompanyDetails.CoyMgmtStart.Value.AddDays(-1) : parameter.Entity.AccoutingCompanyDetails.CoyMgmtStart;
;
                    // Deleted and Posted vouchers are checked only when a cut-off exists.
                    if (_ledgerCutOffDate.HasValue && (_voucher.Status == GLVoucherStatus.Deleted || _voucher.Status == GLVoucherStatus.Posted))
                    {
                        var minTranDate = _voucher.LineDetail.Where(x => x.TransactionDate.HasValue).Select(x => x.TransactionDate.Value).Min();
                        // Editing is locked when the earliest line date is on or before the
                        // cut-off, because the comparison excludes equal dates. From the edit
                        // view, attachments can still be added.
                        if(!(DateTime.Compare(minTranDate, _ledgerCutOffDate.Value) > 0))
                        {
                            if (Parameter.Entity.CallingView == MainGridMenu.EditVoucher)
                            {
                                this.Parameter.Entity.ShowAddAttachment = true;
                            }
                            this.Parameter.Entity.EnableEdit = false;
                        }
                    }                        
                }

                // Copies pass a null voucher number so their rows are not tied to the source.
                // Every row gets the EnableEdit value computed above, so a lock applies to all
                // lines.
                List<GeneralLedgerAddEditViewModel> voucherWrappers = _voucher.LineDetail.Select(vd => new GeneralLedgerAddEditViewModel(this.NavigationContext, parameter.Entity.AccoutingCompanyDetails, parameter.Entity.CallingView == MainGridMenu.CopyVoucher ? null : this._voucher.VoucherNumber, this._voucher.VoucherType, this._voucher.Status, null, null, null, vd, parameter.Entity.EnableEdit, RaiseCommandChanges, SetRecoveryTotalAmount,null,false)).ToList();
                // The last argument is true when editing is enabled or attachments may still be
                // added.
                this.DataEntry = new EntityGeneralLedgerAddEditCollectionViewModel(this.NavigationContext, voucherWrappers, parameter.Entity.AccoutingCompanyDetails, this._voucher, RaiseCommandChanges, SetRecoveryTotalAmount, Parameter.Entity.ShowAddAttachment || parameter.Entity.EnableEdit);
                this.DataEntry.Reset();

                // Rows are reset before the awaited refresh, so the refresh starts from a clean
                // state.
                await this.DataEntry.RefreshItems(cancelToken);
            }

            // Copied and undo vouchers start fully selected, with no attached-document flags
            // carried over from the source lines.
            if (parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry)
            {
                _dataEntry.SelectAllForCopy();
                ShowAddVoucherDocument = true;
                foreach (var item in this._dataEntry)
                {
                    if (item.DebitAccount !=null)
                    {
                        item.DebitAccount.IsDocumentAttached = false;
                    }
                   
                    if (item.CreditAccount != null)
                    {
                        item.CreditAccount.IsDocumentAttached = false;
                    }
                    // The per-account flags are cleared first, so the row-level refresh sees false
                    // on both sides.
                    item.RefreshIsDocumentAttached();
                }
                this.DataEntry.IsCallingViewCopyVoucher = true;
				// The date edit is run once all rows are marked, so it applies to the selected
				// copy lines.
				this.DataEntry.EditDateCommand.Execute(null);
            }
                
        }

        /// <summary>
        /// Recomputes the summary total from the rows, skipping those without an Entity. For
        /// example, rows of 100 and 50 plus a row of 30 with a null Entity give 150.
        /// </summary>
        void SetRecoveryTotalAmount()
        {
            if (DataEntry != null && DataEntry.Summary != null)
            {
                DataEntry.Summary.RecoveryTotal = DataEntry.Where(x => x.Entity != null).Select(y => y.RecoveryTotal).Sum();
            }
        }

        /// <summary>
        /// Clears dirty state on each row and its account and auxiliary lookup children, then on
        /// the collection, the voucher, the new document list and the navigation context. Because
        /// CanSaveAsDraft reads NavigationContext.IsDirty, draft saving stays disabled afterwards
        /// until a new edit is made.
        /// </summary>
        void CleanupIsDirty()
        {
            if (_dataEntry != null)
            {
                if (_dataEntry.Any())
                {
                    // Iterates over a copied list rather than the live collection.
                    _dataEntry.ToList().ForEach(x =>
                    {
                        x.ClearIsDirty();
                        if (x.CreditAccount != null)
                        {
                            x.CreditAccount.ClearIsDirty();
                        }
                        if (x.DebitAccount != null)
                        {
                            x.DebitAccount.ClearIsDirty();
                        }
                        if (x.CreditAuxiliaryLookups != null)
                        {
                            x.CreditAuxiliaryLookups.ClearIsDirty();
                        }
                        if (x.DebitAuxiliaryLookups != null)
                        {
                            x.DebitAuxiliaryLookups.ClearIsDirty();
                        }

                    });
                }
                _dataEntry.ClearIsDirty();
            }
            if (_voucher != null)
            {
                _voucher.ClearIsDirty();
            }
            if(_newVoucherDocList != null)
            {
                if (_newVoucherDocList.Any())
                {
                    _newVoucherDocList.ToList().ForEach(x => x.ClearIsDirty());
                }
                _newVoucherDocList.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }


        /// <summary>
        /// Rows call this after edits. Each command still unassigned is skipped, and the extra
        /// status callback runs only when one was supplied.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_saveAsDraftCommand != null)
            {
                _saveAsDraftCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
            if (_commandStatusChanges != null)
            {
                _commandStatusChanges();
            }
            if (_addVoucherDocumentCommand != null)
            {
                AddVoucherDocumentCommand.RaiseCanExecuteChanged();
            }
            if (_exportCommand != null)
            {
                ExportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Allows a draft only when editing is enabled, there are unsaved changes, at least one
        /// line exists and no new line is pending.
        /// </summary>
        bool CanSaveAsDraft()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                return NavigationContext != null && NavigationContext.IsDirty && DataEntry != null && DataEntry.Any() && !DataEntry.IsAddnew;
            }
            return false;
        }

        /// <summary>
        /// The status and the draft flag are both set before Save is awaited.
        /// </summary>
        public async Task SaveAsDraft()
        {
            _voucher.Entity.Status = GLVoucherStatus.Entered;

            _savingAsDraft = true;
            await Save();
        }
        /// <summary>
        /// An empty grid makes approval do nothing, and no message is shown.
        /// </summary>
        public async Task Approve()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                // Required Approval - validate only created by and approved by can't be sameBy.
                bool requiredApproval = _voucher.VoucherType== JournalType.BankVoucher?(_acccompanyEntity.CoyReqApprovalBankVoucher.HasValue? _acccompanyEntity.CoyReqApprovalBankVoucher.Value : false)
                    :(VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable && _acccompanyEntity.CoyReqApproval.HasValue)? _acccompanyEntity.CoyReqApproval.Value : false;

                // Unsaved changed or deleted lines block approval, and so does a pending new line.
                if (DataEntry.Where(item => item.IsEntityChanged).Any() || DataEntry.DeletedList.Any()
                    || DataEntry.IsAddnew)
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, Model.Messages.SaveVoucherChangesMessage);
                    return;
                }

                else if ( requiredApproval && Parameter != null && Parameter.Entity != null
                    && !string.IsNullOrEmpty(Parameter.Entity.VoucherCreatorId) && VMService != null
                    && VMService.SecurityService != null && VMService.SecurityService.UserLoginLogDetail != null
                    && Parameter.Entity.VoucherCreatorId == VMService.SecurityService.UserLoginLogDetail.UserId)
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, Model.Messages.CreatorAndApproverSameMessage);
                    return;
                }
                else
                {
                    
                    // Approval is blocked for bank vouchers and crew claims settlements when any
                    // line is dated after the last day of the current month. In a 30-day month, a
                    // line dated the 1st of the next month stops approval.
                    var today = DateTime.Today.Date;
                    var currentYear = today.Year;
                    var lastDayOfMonth = DateTime.DaysInMonth(currentYear, DateTime.Today.Date.Month);

                    if (DataEntry.Any(x => x.TransactionDate.Value.Date > new DateTime(DateTime.Today.Date.Year, DateTime.Today.Date.Month, lastDayOfMonth)) && (_voucher.VoucherType == JournalType.BankVoucher|| _voucher.VoucherType == JournalType.CrewClaimsSettlement))
                    {
                        this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, Model.Messages.PostingDateGreaterThanMonthEndDateMessage);
                        return;
                    }
                    // The status is set to Posted together with the approved flag before the
                    // shared Save runs.
                    _voucher.Entity.Status = GLVoucherStatus.Posted;
                    _savingAsApproved = true;
                    await Save();
                }
            }
        }

        /// <summary>
        /// Uses the same unsaved-changes guard as Approve but has no creator check. An empty grid
        /// does nothing.
        /// </summary>
        public async Task Reject()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                if (DataEntry.Where(item => item.IsEntityChanged).Any() || DataEntry.DeletedList.Any()
                    || DataEntry.IsAddnew)
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, Model.Messages.SaveVoucherChangesMessage);
                    return;
                }
                else
                {
                    _voucher.Entity.Status = GLVoucherStatus.Rejected;
                    // Clears the approved flag so that a value left from an earlier Approve call
                    // does not carry into this save.
                    _savingAsRejected = true; _savingAsApproved = false;
                    await Save();
                }
            }
        }
        #endregion
    }
}
