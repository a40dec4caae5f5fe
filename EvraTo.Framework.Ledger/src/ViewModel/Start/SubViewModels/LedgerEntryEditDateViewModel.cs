/*
 * Lets the user pick a posting date within a window and hands it back through a callback. Refresh
 * reads the ledger cut-off date, the callback, the reversal flag and the calling view from a
 * dictionary. It then sets the earliest selectable day and the title, and presets a date when the
 * dialog was opened to copy a voucher or undo a journal entry. Every assignment to TransactionDate
 * is validated: a rejected date shows an alert and clears the value, and a reversal date is moved
 * to its month end. Save stays disabled until a date is set, then passes it to the callback and
 * closes.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class LedgerEntryEditDateViewModel : BaseNavigationViewModel
    {
        public Action<DateTime> DateSavedAction = null;

        private MainGridMenu? _callingView;
        private DateTime? _glCutOffDate;
        private DateTime? transactionDate;
        private DateTime _selectableStartDate;
        private  bool _isReversal;

        public DateTime? TransactionDate
        {
            get { return transactionDate; }
            set
            {
                // A rejected or null value clears the date, which disables Save through CanSave.
                if (value.HasValue && ValidateDate(value.Value)) 
                    {
                    if (this.IsReversal)
                    {
                        // The day moves to the last day of the same month and the time of day is
                        // dropped, so the 14th of a 30-day month becomes the 30th.
                        value = new DateTime(value.Value.Year, value.Value.Month, DateTime.DaysInMonth(value.Value.Year, value.Value.Month));
                    }
                    Set(() => TransactionDate, ref transactionDate, value); 
                    
                    }
                else
                {

                    Set(() => TransactionDate, ref transactionDate, null);
                }
                // Runs for both accepted and rejected values, so Save's enabled state always
                // follows the date just set.
                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }
        public string DateTimeLabelText
        {
            get { return _callingView == MainGridMenu.UndoJournalEntry ? "Posting Date" : "Date"; }
        }
        public DateTime SelectableStartDate
        {
            get => _selectableStartDate;
            set { Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }
        public DateTime SelectableEndDate
        {
            // Uses the same 18-month limit as ValidateDate, counted from today.
            get => DateTime.Now.AddMonths(18).Date;
        }
        public bool IsReversal
        {
            get => _isReversal;
            set => Set(() => IsReversal, ref _isReversal, value);
        }

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        public LedgerEntryEditDateViewModel() : base("", "")
        {
            if (this.IsInDesignMode)
            {
                this.TransactionDate = DateTime.Now;
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var data = parameter as Dictionary<string, object>;

                // The cut-off date is stored before any date is preset below, so the preset is
                // checked against it in ValidateDate.
                _glCutOffDate = data[Constants.accountingCompanyLedgerCutoffDate] as DateTime?;
                // Starts one day after the cut-off because a date on or before it is rejected;
                // with no cut-off the range starts today.
                this.SelectableStartDate = _glCutOffDate.HasValue? _glCutOffDate.Value.AddDays(1) : DateTime.Now.Date;
                DateSavedAction = data[Constants.dateSavedAction] as Action<DateTime>;
                // The indexer needs the "IsReversal" key to be present, and a null value converts
                // to false; the flag is set before the presets so they are also moved to month
                // end.
                IsReversal = Convert.ToBoolean( data["IsReversal"]);
                _callingView = data[Constants.callingView] as MainGridMenu?;
                if (_callingView == MainGridMenu.CopyVoucher)
                {
                    // A copy keeps the current time of day, while the undo preset below uses the
                    // date only.
                    this.TransactionDate = DateTime.Now;
                }
                if (_callingView == MainGridMenu.UndoJournalEntry)
                {
                    this.TransactionDate = DateTime.Now.Date;
                }

                this.Title = _callingView == MainGridMenu.CopyVoucher ? "New Date" : (_callingView == MainGridMenu.UndoJournalEntry ? "Undo voucher - Edit Date" : "Edit Date");
            }
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        public void Save()
        {
            if (this.DateSavedAction != null)
            {
                // Relies on CanSave, which enables the command only while TransactionDate has a
                // value.
                DateSavedAction(this.TransactionDate.Value);
            }
            this.CloseAfterSave();
        }

        public bool CanSave()
        {
            if (TransactionDate.HasValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Rejects dates more than 18 months after now and dates on or before the cut-off; with a
        /// cut-off on the 31st, the 31st fails and the next day passes.
        /// </summary>
        private bool ValidateDate(DateTime date)
        {
            if (date > DateTime.Now.AddMonths(18))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, Messages.MaximumFromDate18MonthsMessage);
                return false;
            }
            else if (_glCutOffDate != null && date <= _glCutOffDate)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, Messages.LedgerCutOffDateMessage);
                return false;
            }
            return true;
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
