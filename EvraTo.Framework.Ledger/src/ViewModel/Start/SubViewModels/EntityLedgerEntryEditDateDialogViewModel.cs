/*
 * Collects a new posting date, a reason and optional supporting documents for reversing a ledger
 * voucher, then returns them to the caller through a callback. Refresh reads the navigation
 * parameters, which set the cutoff date, selectable range, callback, voucher line count and
 * journal type, and registers the validation rules. The TransactionDate setter rejects dates
 * outside the allowed window and moves summary-line journals to month end. Documents come back
 * from the document view through the Messenger token and are kept in _newVoucherDocList. Save
 * validates, invokes DateSavedAction and closes, and Cleanup unregisters the message handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Data;


namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class EntityLedgerEntryEditDateDialogViewModel : BaseNavigationViewModel
    {
        #region Public Properties

        /// <summary>
        /// Supplied by Refresh from the navigation parameters; Save calls it with the posting date,
        /// the reason, and the document list or null.
        /// </summary>
        public Action<DateTime, string, object> DateSavedAction;

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Reference to calling view, using MainGridMenu enum
        /// </summary>
        private MainGridMenu? _callingView;

        /// <summary>
        /// No of voucher lines
        /// </summary>
        private int _voucherLinesCount;

        /// <summary>
        /// GL Cutoff Date for the company, passed as parameter when opening the data
        /// </summary>
        private DateTime? _glCutOffDate;

        /// <summary>
        /// Null whenever the last assigned value was null or failed ValidateDate.
        /// </summary>
        private DateTime? transactionDate;
        private DateTime _selectableStartDate;
        private string _reason;
        /// <summary>
        /// Created by AddVoucherDocument or adopted from the messenger reply; Cleanup sets it back
        /// to null.
        /// </summary>
        private SpecialisedObservableCollection<LedgerCloudDocumentWrapper> _newVoucherDocList;
        /// <summary>
        /// Set in Refresh for balance forward and unrealised currency summary journal types, and it
        /// makes the TransactionDate setter snap to the last day of the month.
        /// </summary>
        private bool _isReversalJournal;

        #endregion Private Fields        

        #region Constructors

        public EntityLedgerEntryEditDateDialogViewModel()
            : base("", "", null)
        {
            // Cleanup unregisters with the same token, so the handler stops receiving replies once
            // the dialog is torn down.
            Messenger.Default.Register<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this, "ReverseHeaderDocumentToken", SetDocumentForReverseVoucher);
            if (IsInDesignMode)
            {
                TransactionDate = DateTime.Now;
            }
        }

        #endregion Constructors        

        #region Public Properties       

        /// <summary>
        /// Transaction date for journal
        /// </summary>
        public DateTime? TransactionDate
        {
            get
            {
                return transactionDate;
            }
            set
            {

                // A rejected or null value clears the date rather than keeping the previous one,
                // so the "Posting date is missing" rule then blocks Save; ValidateDate has already
                // shown the alert. The check runs on the entered day, before any month-end
                // snapping.
                if (value.HasValue && ValidateDate(value.Value))
                {
                    if(IsReversalJournal)
                    {
                        // DaysInMonth gives the last day, so any day in a 30-day month becomes the
                        // 30th and any day in February becomes the 28th or 29th.
                        value = new DateTime(value.Value.Year, value.Value.Month, DateTime.DaysInMonth(value.Value.Year, value.Value.Month));
                    }
                    Set(() => TransactionDate, ref transactionDate, value);
                }
                else
                {
                    Set(() => TransactionDate, ref transactionDate, default(DateTime?));
                } 
                // Marks dirty on every assignment, cleared ones included, which is what lets
                // CanSave return true; RaiseCommandChanges makes the buttons re-query it.
                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Controlled by GL cutoff date for the accounting company, starts one day after it
        /// </summary>
        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        /// <summary>
        /// allow future date to certain extent
        /// </summary>
        public DateTime SelectableEndDate
        {
            // Computed on each read, so the window moves with the clock; Date drops the time,
            // while ValidateDate compares against the same bound including the current time of
            // day.
            get { return DateTime.Now.AddMonths(18).Date; }
        }

        public string Reason
        {
            get { return _reason; }
            set
            {
                // Set returns true only when the value actually changed, so unlike TransactionDate
                // an identical assignment does not mark the dialog dirty.
                if (Set(() => Reason, ref _reason, value))
                {
                    AddIsDirty();
                }
            }
        }

        public bool IsReversalJournal
        {
            get { return _isReversalJournal; }
            set { Set(() => IsReversalJournal, ref _isReversalJournal, value); }
        }      

        #endregion Public Properties

        #region Command Declaration

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave only checks the dirty flag; the date and reason rules are checked later,
                // inside Save.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => Save(), () => CanSave()));
            }
        }

        private RelayCommand _addVoucherDocumentCommand;

        public RelayCommand AddVoucherDocumentCommand
        {
            get
            {
                return _addVoucherDocumentCommand ?? (_addVoucherDocumentCommand = new RelayCommand(() => AddVoucherDocument()));
            }
        }

        #endregion Command Declaration

        #region Methods

        /// <summary>
        /// Refreshes the view either when it is first time load or on navigation to it.
        ///  </summary>
        /// <param name="parameter">The argument is the dictionary of navigation parameters.</param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                // These indexer lookups expect the cutoff, callback, calling view and
                // "JournalType" keys to be present, while NoOfLines is checked first and may be
                // absent, which leaves the line count at zero.
                _glCutOffDate = parameters[Constants.accountingCompanyLedgerCutoffDate] as DateTime?;
                // A cutoff on the last day of a month makes the first day of the next month the
                // earliest selectable date; with no cutoff, today is the earliest.
                SelectableStartDate = _glCutOffDate.HasValue ? _glCutOffDate.Value.AddDays(1) : DateTime.Now.Date;
                DateSavedAction = parameters[Constants.dateSavedAction] as Action<DateTime, string, object>;

                if (parameters.ContainsKey(Constants.NoOfLines))
                {
                    _voucherLinesCount = (int)parameters[Constants.NoOfLines];
                }

                AddValidationRules();
                _callingView = parameters[Constants.callingView] as MainGridMenu?;

                // The journal type arrives as an object and is compared as a string against the
                // keys EnumsHelper produces for the two summary-line types.
                string journalType = parameters["JournalType"].ToString();
                if (journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.BalanceForwardSummaryLine) || journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CurrencyGLUnrealisedSummaryLine))
                {
                    IsReversalJournal = true;
                }

                // Runs after IsReversalJournal is set, so the default of today goes through
                // validation and, for summary journals, snaps to month end; it also marks the
                // dialog dirty.
                if (_callingView == MainGridMenu.UndoJournalEntry)
                {
                    TransactionDate = DateTime.Now.Date;
                }
                Title = "Reverse voucher - Edit Date";
            }
        }

        public override void RaiseCommandChanges()
        {
            // The commands are created lazily on first access, so either field may still be null
            // here.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_addVoucherDocumentCommand != null)
            {
                _addVoucherDocumentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public void Save()
        {
            // Runs the rules from AddValidationRules; because a null date fails them,
            // TransactionDate.Value below is only reached with a value.
            if (Validate())
            {
                if (DateSavedAction != null)
                {
                    // An empty document list is passed as null, so the callback sees null whenever
                    // no documents were added.
                    DateSavedAction(TransactionDate.Value, Reason, _newVoucherDocList != null && _newVoucherDocList.Any() ? _newVoucherDocList : null);
                }
                CloseAfterSave();
            }
        }

        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private bool ValidateDate(DateTime date)
        {
            // Each failure shows its own error alert before returning false, so callers only need
            // to act on the result.
            if (date > DateTime.Now.AddMonths(18))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.MaximumFromDate18MonthsMessage);
                return false;
            }

            // The comparison uses <=, so the cutoff day itself is rejected and the first valid day
            // is the one after it.
            if (_glCutOffDate.HasValue && date <= _glCutOffDate)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.LedgerCutOffDateMessage);
                return false;
            }

            return true;
        }

        public void AddValidationRules()
        {
            AddPropertyValidation(() => Reason, () =>
            {
                return string.IsNullOrWhiteSpace(Reason) ? "Reason for reverse is missing" : string.Empty;
            });

            AddPropertyValidation(() => TransactionDate, () =>
            {
                return TransactionDate == null ? "Posting date is missing" : string.Empty;
            });
        }
              
        private void AddVoucherDocument()
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
            }

            // The limit allows adding documents for up to 500 lines; a count of 501 or more shows
            // the error and opens nothing.
            if (_voucherLinesCount > 500)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "As the voucher lines are more than 500 can not add new documents. Undo the voucher then attach supporting document to the new voucher.");
            }
            else
            {
                // The document view copies this collection into its own list and replies with
                // that list on "ReverseHeaderDocumentToken", handled by SetDocumentForReverseVoucher.
                VMService.ModuleNavigationService.Ledger.AddVoucherHeaderDocumentView(NavigationContext, _newVoucherDocList, AccountingCompanyType.AllCompanies, MainGridMenu.ReverseJournalEntry);
            }            
        }
        private void SetDocumentForReverseVoucher(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docList)
        {
            // The first reply is adopted as is; later replies replace the contents in place, so
            // the same collection instance is kept for Save.
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = docList;
            }
            else
            {
                _newVoucherDocList.Clear();
                _newVoucherDocList.AddRange(docList);
            }
        }
        #endregion Methods

        public override void Cleanup()
        {
            _saveCommand = null;
            _addVoucherDocumentCommand = null;
            if (_newVoucherDocList != null)
            {
                // The list is cleaned up and released here, and the message registration is
                // removed below, before the base cleanup runs.
                _newVoucherDocList.Cleanup();
                _newVoucherDocList = null;
            }

            Messenger.Default.Unregister<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this, "ReverseHeaderDocumentToken", SetDocumentForReverseVoucher);
         
            base.Cleanup();
        }
    }
}
