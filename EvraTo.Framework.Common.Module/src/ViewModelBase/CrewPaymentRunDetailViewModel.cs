/*
 * Wraps one crew payment run line for data binding. Each entity field is exposed as a property
 * that reads null or a default when no entity is present, and writes through with dirty tracking
 * and change notification. Read-only properties turn the account count and the document ids into
 * display text. The three-argument constructor wires a selection callback, a callout that loads
 * the voucher's accounts through GetLineDetailsList, and a ledger permission; the lookups it loads
 * carry the voucher number into NavigateToAccountsTransaction. GetBeneficiaryDetail fetches bank
 * details with busy tracking, and Cleanup tears down the child view models, commands and callback.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Ship;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPaymentRunDetailViewModel : BaseEntityWrapper<CrewPaymentRunDetail>
    {
        #region Properties
        /// <summary>
        /// Wraps one payment run line for the grid. Every setter here follows the same rule: with
        /// no entity the value is dropped and no change is raised. A changed value marks the
        /// wrapper dirty, while PropertyChanged is raised even when the value is equal, so a rebind
        /// still refreshes.
        /// </summary>
        public string PayRunNo
        {
            // The getter never throws on a missing entity, so a grid can bind to an empty wrapper
            // and show a blank cell.
            get { return Entity != null ? Entity.PayRunNo : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals keeps an unchanged value from marking the row dirty; this
                    // matters when the grid writes back what it just read.
                    if (!Object.Equals(Entity.PayRunNo, value))
                    {
                        Entity.PayRunNo = value;
                        // AddConditionalIsDirty runs before RaisePropertyChanged, so whatever
                        // state it changes is already in place when listeners react to the
                        // notification.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }
        public string BeneficiaryName
        {
            get { return Entity != null ? Entity.BeneficiaryName : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on two strings is an ordinal, case-sensitive compare, so
                    // changing "abc" to "ABC" counts as a change and marks the row dirty.
                    if (!Object.Equals(Entity.BeneficiaryName, value))
                    {
                        Entity.BeneficiaryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeneficiaryName);
                }
            }
        }
        public string BeneficiaryId
        {
            get { return Entity != null ? Entity.BeneficiaryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BeneficiaryId, value))
                    {
                        Entity.BeneficiaryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeneficiaryId);
                }
            }
        }
        public string PaymentType
        {
            get { return Entity != null ? Entity.PaymentType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PaymentType, value))
                    {
                        Entity.PaymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentType);
                }
            }
        }
        public string VoucherNumber
        {
            // GetLineDetailsList needs this value together with AccountingCompanyId; if either is
            // null or empty, the account callout gets null instead of a list.
            get { return Entity != null ? Entity.VoucherNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
        public string InvoiceNumber
        {
            get { return Entity != null ? Entity.InvoiceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            // A nullable date falls back to null rather than DateTime.MinValue, so a row without
            // an entity shows an empty date cell.
            get { return Entity != null ? Entity.InvoiceDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so two values with the same ticks but
                    // a different Kind are equal and do not mark the row dirty.
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public DateTime? InvoicePaidDate
        {
            get { return Entity != null ? Entity.InvoicePaidDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }
        public string InvoiceCurrency
        {
            get { return Entity != null ? Entity.InvoiceCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }
        public decimal? InvoiceAmount
        {
            get { return Entity != null ? Entity.InvoiceAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value, so writing 100.0 over a stored 100.00 is
                    // not a change and leaves the row clean.
                    if (!Object.Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }
        public string Status
        {
            // Status and StatusCode are stored independently; setting one does not update the
            // other.
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public int? StatusCode
        {
            get { return Entity != null ? Entity.StatusCode : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Two null int? values are equal here, so clearing a StatusCode that is
                    // already null marks nothing dirty.
                    if (!Object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        public string PaidFromAccountDesc
        {
            get { return Entity != null ? Entity.PaidFromAccountDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PaidFromAccountDesc, value))
                    {
                        Entity.PaidFromAccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidFromAccountDesc);
                }
            }
        }
        public string PaidFromAccountId
        {
            // PaidFromAccountId and PaidFromAccountDesc are separate entity fields, and neither
            // setter keeps the other in step.
            get { return Entity != null ? Entity.PaidFromAccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PaidFromAccountId, value))
                    {
                        Entity.PaidFromAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidFromAccountId);
                }
            }
        }
        public string AccountingCompanyId
        {
            // GetLineDetailsList passes this to the account service, and
            // NavigateToAccountsTransaction sends it to the ledger as "CoyId".
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get { return Entity != null ? Entity.AccountingCompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        public string DocumentId
        {
            // IsDocumentId and IsDocumentIdVisible are derived from this value, but the setter
            // below raises a change for DocumentId alone, not for them.
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string PayNoteNum
        {
            get { return Entity != null ? Entity.PayNoteNum : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayNoteNum, value))
                    {
                        Entity.PayNoteNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayNoteNum);
                }
            }
        }
        public decimal? FunctionalAmount
        {
            // FunctionalAmount and InvoiceAmount are held side by side; nothing in this class
            // converts between them or between their currencies.
            get { return Entity != null ? Entity.FunctionalAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }
        public string FunctionalCurrency
        {
            get { return Entity != null ? Entity.FunctionalCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FunctionalCurrency, value))
                    {
                        Entity.FunctionalCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalCurrency);
                }
            }
        }
        public string JournalType
        {
            get { return Entity != null ? Entity.JournalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        public string AccountNumber
        {
            // AccountNumberLocal shows this value only when AccountNumberCount is exactly 1.
            get { return Entity != null ? Entity.AccountNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }
        /// <summary>
        /// Used with AccountNumber by AccountNumberLocal to choose between one account, none or a
        /// multiple marker. With no entity it reads 0, not null.
        /// </summary>
        public int AccountNumberCount
        {
            get { return Entity != null ? Entity.AccountNumberCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountNumberCount, value))
                    {
                        // AccountNumberLocal is computed from this count, but only
                        // AccountNumberCount is named in the notification that follows.
                        Entity.AccountNumberCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumberCount);
                }
            }
        }
        public string EnteredBy
        {
            get { return Entity != null ? Entity.EnteredBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EnteredBy, value))
                    {
                        Entity.EnteredBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnteredBy);
                }
            }
        }
        public DateTime? DatePosted
        {
            // Forwarded to the ledger as "PostedDate" by NavigateToAccountsTransaction, and may be
            // null there.
            get { return Entity != null ? Entity.DatePosted : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DatePosted, value))
                    {
                        Entity.DatePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatePosted);
                }
            }
        }
        public string AstId
        {
            get { return Entity != null ? Entity.AstId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstId);
                }
            }
        }
        public string RemittanceAdviceDocumentId
        {
            // Feeds IsRemitanceAdvice and IsRemitanceAdviceVisible; the setter below raises a
            // change only for this property.
            get { return Entity != null ? Entity.RemittanceAdviceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RemittanceAdviceDocumentId, value))
                    {
                        Entity.RemittanceAdviceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemittanceAdviceDocumentId);
                }
            }
        }
        public string DocumentEttId
        {
            get { return Entity != null ? Entity.DocumentEttId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }
        /// <summary>
        /// Unlike the other getters, this dereferences Entity without a null check. Results: count
        /// 1 gives AccountNumber, count 0 gives null, and any other count (2, or a negative value)
        /// gives "&lt;Multiple&gt;".
        /// </summary>
        public string AccountNumberLocal
        {
            get
            {
                // Example: with AccountNumberCount 1 and AccountNumber "4010" it returns "4010";
                // with count 3 it returns "<Multiple>" whatever AccountNumber holds.
                return Entity.AccountNumberCount == 1 ? Entity.AccountNumber : Entity.AccountNumberCount == 0 ? null : "<Multiple>";
            }
        }
        /// <summary>
        /// Returns "Y" when a document id exists and empty otherwise. With no entity it also
        /// returns "Y", because the empty branch needs an entity.
        /// </summary>
        public string IsDocumentId
        {
            get
            {
                // string.IsNullOrEmpty does not trim, so a DocumentId of " " counts as present and
                // gives "Y", while null and "" both give an empty string.
                if (Entity != null && string.IsNullOrEmpty(Entity?.DocumentId))
                    return string.Empty;
                else
                    return "Y";
            }
        }

        /// <summary>
        /// Same test as IsDocumentId, but as "Yes"/"No" text for visibility binding. A null entity
        /// gives "Yes".
        /// </summary>
        public string IsDocumentIdVisible
        {
            get
            {
                // Example: DocumentId null gives "No", "D1" gives "Yes", and a missing entity also
                // gives "Yes".
                if (Entity != null && string.IsNullOrEmpty(Entity?.DocumentId))
                    return "No";
                else
                    return "Yes";
            }
        }
        /// <summary>
        /// Mirrors IsDocumentId for the remittance advice document; a null entity gives "Y".
        /// </summary>
        public string IsRemitanceAdvice
        {
            get
            {
                // The same whitespace rule applies: a RemittanceAdviceDocumentId of " " gives "Y".
                if (Entity != null && string.IsNullOrEmpty(Entity?.RemittanceAdviceDocumentId))
                    return string.Empty;
                else
                    return "Y";
            }
        }
        /// <summary>
        /// Visibility text for the remittance advice; a null entity gives "Yes".
        /// </summary>
        public string IsRemitanceAdviceVisible
        {
            get
            {
                if (Entity != null && string.IsNullOrEmpty(Entity?.RemittanceAdviceDocumentId))
                    return "No";
                else
                    return "Yes";
            }
        }

        /// <summary>
        /// Created lazily on first access. Cleanup nulls the field, so a read after Cleanup builds
        /// a new command.
        /// </summary>
        public RelayCommand<string> GetBeneficiaryDetailCommand => _getBeneficiaryDetailCommand
           ?? (_getBeneficiaryDetailCommand = new RelayCommand<string>(GetBeneficiaryDetail));

        /// <summary>
        /// Same lazy pattern as GetBeneficiaryDetailCommand; the command parameter is a Lookup that
        /// is handed on to NavigateToAccountsTransaction, which reads its Identifier, Description
        /// and LongDescription.
        /// </summary>
        public RelayCommand<Lookup> NavigateToAccountTransactionCommand => _navigateToAccountTransactionCommand
   ?? (_navigateToAccountTransactionCommand = new RelayCommand<Lookup>(NavigateToAccountsTransaction));

        #endregion Properties
        #region Fields

        /// <summary>
        /// Callback that receives this row; it is set by the three-argument constructor or the
        /// SelectionChanged property and is invoked only through OnSelectionChanged.
        /// </summary>
        private Action<CrewPaymentRunDetailViewModel> _selectionChanged;
        /// <summary>
        /// Callout that loads the voucher's accounts on demand; only the three-argument constructor
        /// creates it, so rows built with the two-argument constructor have none.
        /// </summary>
        private CalloutViewModel<CrewPaymentRunDetailViewModel, List<Lookup>> _accountDetails;
        /// <summary>
        /// Replaced on each successful beneficiary lookup, and cleaned up both before a new request
        /// and in Cleanup.
        /// </summary>
        private CrewAllotmentBankDetailsViewModel _beneficiaryDetails;
        private bool _isSelected;
        /// <summary>
        /// Backing field for the ledger navigation permission read once in the three-argument
        /// constructor.
        /// </summary>
        private bool _isNavigateToVesselGeneralLedger;
        private RelayCommand<string> _getBeneficiaryDetailCommand;
        private RelayCommand<Lookup> _navigateToAccountTransactionCommand;
        #endregion
        #region Constructor

        /// <summary>
        /// The three flags go to BaseEntityWrapper, which sets their meaning. This constructor does
        /// not set the callback, the callout or the permission, so those keep their field defaults
        /// unless something else assigns them.
        /// </summary>
        public CrewPaymentRunDetailViewModel(CrewPaymentRunDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so Entity and the base state exist before
        /// the callout and the permission are set up.
        /// </summary>
        public CrewPaymentRunDetailViewModel(INavigationContext navigationContext, CrewPaymentRunDetail entity, Action<CrewPaymentRunDetailViewModel> SelectionChanged) : this(entity, navigationContext)
        {
            // Assigned to the field, not to the SelectionChanged property, so no PropertyChanged
            // is raised while the object is still being built.
            _selectionChanged = SelectionChanged;
            // The callout loads the voucher's accounts on demand through GetLineDetailsList.
            AccountDetails = new CalloutViewModel<CrewPaymentRunDetailViewModel, List<Lookup>>(navigationContext, GetLineDetailsList);
            // Reads the user's permission once at construction, so a later change in rights is not
            // picked up by this row.
            IsNavigateToVesselGeneralLedger = VMService.ModuleService.GetSecurityKey("AccountsPayable", "C585D9C3-5ADE-42DE-B8CE-9672B4C03217").Permission;
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Loads the accounts behind this line's voucher for the callout. It returns null, not an
        /// empty list, when the row, company id or voucher number is missing.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(CrewPaymentRunDetailViewModel param, CancellationToken token)
        {
            // Stays null when the guard below fails, and the callout receives that null as its
            // result.
            List<Lookup> result = null;
            // param.Entity is dereferenced without a check, so the row must wrap an entity.
            if (param != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyId)
                && !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                // The callout's token is passed through, so a cancelled callout can stop the
                // service call.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyId, param.Entity.VoucherNumber, token);
                // Stamps each account with the voucher number, because
                // NavigateToAccountsTransaction reads it back from LongDescription.
                result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
            }
            return result;

        }
        /// <summary>
        /// Opens the vessel ledger transaction for the account picked in the callout. Nothing
        /// happens for a null lookup or an empty identifier.
        /// </summary>
        private void NavigateToAccountsTransaction(Lookup selectedInvoiceDetails)
        {
            // A Lookup without an account identifier has nothing to open, so the call returns
            // without navigating.
            if (selectedInvoiceDetails != null && selectedInvoiceDetails.Identifier != null && !string.IsNullOrEmpty(selectedInvoiceDetails.Identifier))
            {
                // VoucherNumber comes from the lookup's LongDescription, set in
                // GetLineDetailsList, and not from Entity. IsFromAP marks the call as coming from
                // payables.
                var navigationParameterList = new Dictionary<string, object>
                            {
                                { "AccountNumber", selectedInvoiceDetails.Identifier},
                                { "CoyId", Entity.AccountingCompanyId },
                                { "VoucherNumber", selectedInvoiceDetails.LongDescription },
                                { "IsFromAP", true },
                                { "Description", selectedInvoiceDetails.Description},
                                { "PostedDate", Entity.DatePosted },
                            };

                // The keys in the dictionary must match the names the ledger navigation reads;
                // Entity is dereferenced here without a null check.
                VMService.ModuleNavigationService.Ledger.TransactionVesselAccountLedgerNavigation(navigationParameterList);

            }
        }

        /// <summary>
        /// Notifies the owner through the stored callback; rows that have no callback skip the
        /// call.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (_selectionChanged != null)
            {
                _selectionChanged(this);
            }
        }

        /// <summary>
        /// async void: cancellation and any other failure from the service are caught here, so
        /// RemoveIsBusy always runs.
        /// </summary>
        private async void GetBeneficiaryDetail(string ptaId)
        {
            // A null, empty or whitespace id returns at once, before any busy state is added or
            // earlier details are cleaned up.
            if (!string.IsNullOrWhiteSpace(ptaId))
            {
                // Paired with the RemoveIsBusy below, which runs whether the call succeeds, is
                // cancelled or fails.
                AddIsBusy();
                // Tears down the earlier details before the new request. The old view model stays
                // assigned until a new result replaces it.
                if (_beneficiaryDetails != null)
                {
                    _beneficiaryDetails.Cleanup();
                }
                // Cancels any request still running, so a fast second click cannot let an older
                // reply overwrite a newer one.
                ReleaseCurrentCancelationToken();
                // The new token belongs to this request only; a later call to GetBeneficiaryDetail
                // releases it and cancels this request.
                CancellationToken token = CreateCurrentCancelationToken();
                // Stays null if the call was cancelled or threw, so the assignment below is
                // skipped and BeneficiaryDetails keeps its earlier, already cleaned-up value.
                CrewAllotmentBankDetails result = null;
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(ptaId, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception ex)
                {
                    // Failures are written to the trace only; the user is not shown an error, and
                    // no details appear.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
                // Busy is cleared before the result is applied, on both the success path and the
                // cancel path.
                RemoveIsBusy();
                // Only a non-null result replaces BeneficiaryDetails, and that setter raises the
                // change so the view rebinds.
                if (result != null)
                {
                    // false is passed as the third argument; its meaning is set by
                    // CrewAllotmentBankDetailsViewModel.
                    BeneficiaryDetails = new CrewAllotmentBankDetailsViewModel(result, NavigationContext, false);
                }
            }
        }
        #endregion Private Methods
        /// <summary>
        /// Cleans up child view models before dropping them, then clears the commands and the
        /// selection callback so the row releases its references. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its field is nulled, so the child can release its
            // own resources while it is still reachable.
            if (_accountDetails != null)
            {
                _accountDetails.Cleanup();
                _accountDetails = null;
            }
            if (_beneficiaryDetails != null)
            {
                _beneficiaryDetails.Cleanup();
                _beneficiaryDetails = null;
            }
            // Both command getters are lazy, so reading either command after Cleanup builds a new
            // instance around the same handler.
            _navigateToAccountTransactionCommand = null;
            _getBeneficiaryDetailCommand = null;
            _selectionChanged = null;
            // Runs last, after this class has released its own children, commands and callback.
            base.Cleanup();
        }

        /// <summary>
        /// Exposes the selection callback for binding; assigning it replaces the one set by the
        /// constructor.
        /// </summary>
        public Action<CrewPaymentRunDetailViewModel> SelectionChanged
        {
            get { return _selectionChanged; }
            set
            {
                // No equality check and no dirty mark: these properties hold view state, not
                // entity data, so setting them never marks the row dirty.
                _selectionChanged = value;
                RaisePropertyChanged(() => SelectionChanged);
            }
        }

        /// <summary>
        /// Null on rows built with the two-argument constructor, since only the three-argument
        /// constructor creates the callout.
        /// </summary>
        public CalloutViewModel<CrewPaymentRunDetailViewModel, List<Lookup>> AccountDetails
        {
            get { return _accountDetails; }
            set
            {
                // The setter only stores and notifies; Cleanup cleans up whichever callout is
                // current when it runs.
                _accountDetails = value;
                RaisePropertyChanged(() => AccountDetails);
            }
        }

        /// <summary>
        /// Set from GetBeneficiaryDetail once a result arrives; it holds the bank details for the
        /// last successful lookup.
        /// </summary>
        public CrewAllotmentBankDetailsViewModel BeneficiaryDetails
        {
            get { return _beneficiaryDetails; }
            set
            {
                // The setter only stores and notifies; GetBeneficiaryDetail and Cleanup are the
                // places that call Cleanup on the old details.
                _beneficiaryDetails = value;
                RaisePropertyChanged(() => BeneficiaryDetails);
            }
        }

        /// <summary>
        /// Holds the Permission flag of the AccountsPayable security key read in the three-argument
        /// constructor.
        /// </summary>
        public bool IsNavigateToVesselGeneralLedger
        {
            get { return _isNavigateToVesselGeneralLedger; }
            set
            {
                // Raising the change lets a binding update if the permission is assigned after
                // construction.
                _isNavigateToVesselGeneralLedger = value;
                RaisePropertyChanged(() => IsNavigateToVesselGeneralLedger);
            }
        }
    }
}
