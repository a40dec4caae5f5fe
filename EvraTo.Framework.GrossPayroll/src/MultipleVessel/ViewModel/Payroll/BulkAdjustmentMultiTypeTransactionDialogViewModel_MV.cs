/*
 * Previews bulk adjustment transactions in a dialog and lets the user choose which to import.
 * Refresh reads a parameter dictionary holding header text, a payroll status, the import request
 * whose detail list fills the grid, and a callback. Selection changes on the grid re-evaluate the
 * import command, which is enabled only while at least one row is selected. Import replaces the
 * request's detail list with the selected rows, passes the request to the callback and closes the
 * dialog. Cleanup detaches the selection handler and releases every held reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class BulkAdjustmentMultiTypeTransactionDialogViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Status received from the caller; SetPayrollStatus turns it into the header's colour,
        /// short code and description.
        /// </summary>
        private PayrollStatus? _payrollStatus;
        /// <summary>
        /// Request passed in by the caller; its detail list seeds the grid and is later overwritten
        /// with the selected rows before being handed back.
        /// </summary>
        private ImportBulkAdjustmentMultiTypeRequest _importRequest;
        /// <summary>
        /// Callback supplied by the caller; without it Import does nothing.
        /// </summary>
        private Action<ImportBulkAdjustmentMultiTypeRequest> _onImport;
        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }
        private string _payrollPeriod;
        public string PayrollPeriod
        {
            get { return _payrollPeriod; }
            set { Set(() => PayrollPeriod, ref _payrollPeriod, value); }
        }
        private string _currency;
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }
        private SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponse> _transactionDetails;
        public SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponse> TransactionDetails
        {
            get { return _transactionDetails; }
            set { Set(() => TransactionDetails, ref _transactionDetails, value); }
        }
        private KPI _statusColour;
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }
        private string _statusShortCode;
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }
        private string _statusDescription;
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }
        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get
            {
                // Created lazily on first access, so RaiseCommandChanges must allow for it being
                // null before the view binds or after Cleanup.
                return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));
            }
        }
        public BulkAdjustmentMultiTypeTransactionDialogViewModel_MV() : base("Bulk Adjustment Preview Transactions", "Bulk Adjustment Preview Transactions") { }

        protected override void Initialise()
        {
            // The collection is built here, before any Refresh, because ExtractParameters adds
            // rows to it without checking for null.
            TransactionDetails = new SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponse>(NavigationContext);
            TransactionDetails.OnSelectedItemsChanged += TransactionDetailsListSelectedItemChanged;
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> is understood; any other parameter skips
            // extraction and status mapping but still reaches base.Refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
                SetPayrollStatus();
            }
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

        #region Methods

        /// <summary>
        /// Every key is optional; a missing key leaves the earlier value in place, and a value of
        /// the wrong type becomes null through the as casts.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> parametersToExtract)
        {
            if (parametersToExtract.ContainsKey("ClientName"))
            {
                ClientName = parametersToExtract["ClientName"] as string;
            }
            if (parametersToExtract.ContainsKey("PayrollStatus"))
            {
                // The as cast yields null unless the value is a boxed PayrollStatus, in which case
                // SetPayrollStatus leaves the header status untouched.
                _payrollStatus = parametersToExtract["PayrollStatus"] as PayrollStatus?;
            }
            if (parametersToExtract.ContainsKey("PayPeriodDescription"))
            {
                PayrollPeriod = parametersToExtract["PayPeriodDescription"] as string;
            }
            if (parametersToExtract.ContainsKey("Currency"))
            {
                Currency = parametersToExtract["Currency"] as string;
            }
            if (parametersToExtract.ContainsKey("TransactionDetails"))
            {
                _importRequest = parametersToExtract["TransactionDetails"] as ImportBulkAdjustmentMultiTypeRequest;
                // A null or empty list adds no rows, so CanImport stays false and the import
                // button stays disabled.
                if (_importRequest != null && _importRequest.CrewAdjustmentDetailList != null && _importRequest.CrewAdjustmentDetailList.Any())
                {
                    // AddRange appends to whatever the collection already holds rather than
                    // replacing it.
                    TransactionDetails.AddRange(_importRequest.CrewAdjustmentDetailList);
                    // The whole collection is passed to MarkSelectedItems right after loading, so
                    // the rows loaded here are marked as selected from the start.
                    TransactionDetails.MarkSelectedItems(TransactionDetails);
                }
            }
            if (parametersToExtract.ContainsKey("Action"))
            {
                _onImport = parametersToExtract["Action"] as Action<ImportBulkAdjustmentMultiTypeRequest>;
            }
        }

        /// <summary>
        /// Each listed status sets a colour and a two-letter code; Reviewed and Approved share
        /// light yellow and "PP". A status with no case still updates the description but keeps the
        /// previous colour and code.
        /// </summary>
        private void SetPayrollStatus()
        {
            if (_payrollStatus.HasValue)
            {
                if (_payrollStatus != null)
                {
                    StatusDescription = ((PayrollStatus)_payrollStatus).GetDescription();
                    switch ((PayrollStatus)_payrollStatus)
                    {
                        case PayrollStatus.Opened:
                            StatusColour = KPI.Red;
                            StatusShortCode = "OP";
                            break;
                        case PayrollStatus.Submitted:
                            StatusColour = KPI.Orange;
                            StatusShortCode = "SM";
                            break;
                        case PayrollStatus.Reviewed:
                        case PayrollStatus.Approved:
                            StatusColour = KPI.lightYellow;
                            StatusShortCode = "PP";
                            break;
                        case PayrollStatus.Reopened:
                            StatusColour = KPI.Yellow;
                            StatusShortCode = "PS";
                            break;
                        case PayrollStatus.Closed:
                            StatusColour = KPI.Brown;
                            StatusShortCode = "PC";
                            break;
                        case PayrollStatus.Generated:
                            StatusColour = KPI.Blue;
                            StatusShortCode = "PG";
                            break;
                        case PayrollStatus.Paid:
                            StatusColour = KPI.Green;
                            StatusShortCode = "PA";
                            break;
                    }
                }
            }
        }
        #endregion

        #region Notifications

        /// <summary>
        /// Invoked by the collection whenever its selection changes, so the import button's enabled
        /// state follows the selection.
        /// </summary>
        private void TransactionDetailsListSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Commands

        private bool CanImport()
        {
            // For example, five rows with none selected gives false; selecting any one row makes
            // it true.
            return TransactionDetails != null && TransactionDetails.SelectedItems != null && TransactionDetails.SelectedItems.Any();
        }

        private void Import()
        {
            // Besides a selection, both the request and the callback must be present; if either is
            // missing the call does nothing and the dialog stays open.
            if (CanImport() && _importRequest != null && _onImport != null)
            {
                // ToList builds a new list of just the chosen rows, so with five rows loaded and
                // two selected the callback receives a request with two details.
                _importRequest.CrewAdjustmentDetailList = TransactionDetails.SelectedItems.ToList();
                _onImport(_importRequest);
                // Closing happens only after the callback returns, so any exception it throws
                // leaves the dialog open.
                CloseAfterSave();
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (_payrollStatus.HasValue)
            {
                _payrollStatus = null;
            }
            if (_importRequest != null)
            {
                if (_importRequest.CrewAdjustmentDetailList != null)
                {
                    // The list is cleared in place, which empties it for anything else still
                    // holding the same list object.
                    _importRequest.CrewAdjustmentDetailList.Clear();
                    _importRequest.CrewAdjustmentDetailList = null;
                }
                _importRequest = null;
            }
            if (_onImport != null)
            {
                _onImport = null;
            }
            if (TransactionDetails != null)
            {
                // Unsubscribing before the collection is dropped stops it from keeping a reference
                // to this view model through the handler.
                TransactionDetails.OnSelectedItemsChanged -= TransactionDetailsListSelectedItemChanged;
                TransactionDetails.Clear();
                TransactionDetails = null;
            }
            // The ImportCommand getter would build a new command if it were read again after this.
            _importCommand = null;
            base.Cleanup();
        }
    }
}
