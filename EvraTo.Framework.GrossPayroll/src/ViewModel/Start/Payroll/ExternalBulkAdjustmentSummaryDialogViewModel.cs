/*
 * Summarises transactions from an external bulk adjustment and hands the valid ones back to the
 * caller. Refresh copies display values, the transaction list, the column set and a callback out
 * of a parameter dictionary, then re-evaluates the import command. ImportCommand is enabled only
 * while at least one transaction is valid, and running it passes just those transactions to the
 * callback and closes the dialog. Cleanup releases the pay period, each column and each
 * transaction before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ExternalBulkAdjustmentSummaryDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor and Destructor

        public ExternalBulkAdjustmentSummaryDialogViewModel() : base("External Bulk Adjustment Summary", "External Bulk Adjustment Summary"
                                                                    , null)
        {

        }

        #endregion

        #region Fields

        private string _clientName;
        private PayrollPeriodHeaderViewModel _payPeriod;
        private string _currency;

        private List<ExternalBulkAdjustmentTransactionDetailsViewModel> _transactionDetails;
        private SpecialisedObservableCollection<GenericColumn> _dyanmicColumns;

        /// <summary>
        /// Caller-supplied callback taken from the "Action" parameter; while it is null, Import
        /// does nothing.
        /// </summary>
        public Action<List<ExternalBulkAdjustmentTransactionDetailsViewModel>> _onImport;

        private RelayCommand _importCommand;

        #endregion

        #region Properties

        public string ClientName { get => _clientName; set => Set(() => ClientName, ref _clientName, value); }
        public PayrollPeriodHeaderViewModel PayPeriod { get => _payPeriod; set => Set(() => PayPeriod, ref _payPeriod, value); }
        public string Currency { get => _currency; set => Set(() => Currency, ref _currency, value); }
        public List<ExternalBulkAdjustmentTransactionDetailsViewModel> TransactionDetails { get => _transactionDetails; set => Set(() => TransactionDetails, ref _transactionDetails, value); }
        public SpecialisedObservableCollection<GenericColumn> DynamicColumns { get => _dyanmicColumns; set => Set(() => DynamicColumns, ref _dyanmicColumns, value); }
        #endregion

        #region Commands

        public RelayCommand ImportCommand
        {
            get
            {
                // CanImport is the can-execute check, so the button follows the validity of the
                // loaded transactions.
                return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));
            }
        }
        #endregion

        #region Methods and Function

        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object> _parameter)
            {
                ExtractParameter(_parameter);
            }

            // Runs after the parameters are copied so the import command's enabled state reflects
            // the new transaction list.
            RaiseCommandChanges();
            base.Refresh(parameter);

        }
        public override void RaiseCommandChanges()
        {
            if (_importCommand != null)
            {
                _importCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private void Import()
        {
            if (CanImport() && _onImport != null)
            {
                // Builds a new list holding only the valid transactions: of five transactions with
                // three valid, the callback gets those three.
                _onImport.Invoke(TransactionDetails.Where(txn => txn.IsTransactionValid).ToList());
                CloseAfterSave();
            }
        }
        private bool CanImport()
        {
            // False for a null list, an empty list or a list in which no transaction is valid.
            return TransactionDetails != null && TransactionDetails.Any(txn => txn.IsTransactionValid);
        }

        /// <summary>
        /// Each key is optional: a missing key keeps the previous value, and a value of the wrong
        /// type becomes null through the as-casts.
        /// </summary>
        private void ExtractParameter(Dictionary<string, object> inputParameter)
        {
            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }

            if (inputParameter.ContainsKey("PayPeriod"))
            {
                PayPeriod = inputParameter["PayPeriod"] as PayrollPeriodHeaderViewModel;
            }

            if (inputParameter.ContainsKey("Currency"))
            {
                Currency = inputParameter["Currency"] as string;
            }

            if (inputParameter.ContainsKey("TransactionDetails"))
            {
                TransactionDetails = inputParameter["TransactionDetails"] as List<ExternalBulkAdjustmentTransactionDetailsViewModel>;
            }

            if (inputParameter.ContainsKey("DynamicColumns"))
            {
                DynamicColumns = inputParameter["DynamicColumns"] as SpecialisedObservableCollection<GenericColumn>;
            }

            if (inputParameter.ContainsKey("Action"))
            {
                _onImport = inputParameter["Action"] as Action<List<ExternalBulkAdjustmentTransactionDetailsViewModel>>;
            }
        }

        /// <summary>
        /// The pay period, columns and transactions are the instances the caller put in the
        /// parameter dictionary, so this cleanup also affects the caller's objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_payPeriod != null)
            {
                _payPeriod.Cleanup();
                _payPeriod = null;
            }

            if (_dyanmicColumns != null)
            {
                // Each column is cleaned up before the collection itself is cleaned up, emptied
                // and dropped.
                _dyanmicColumns.ForEach(col => col.Cleanup());
                _dyanmicColumns.Cleanup();
                _dyanmicColumns.Clear();
                _dyanmicColumns = null;
            }

            if(_transactionDetails != null)
            {
                _transactionDetails.ForEach(transaction => transaction.Cleanup());
                _transactionDetails.Clear();
                _transactionDetails = null;
            }
            _importCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
