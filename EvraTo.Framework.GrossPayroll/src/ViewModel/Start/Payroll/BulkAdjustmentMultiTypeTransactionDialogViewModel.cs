/*
 * Previews the rows of a multi-type bulk adjustment import and hands the rows the user keeps back
 * to the caller. Refresh reads an optional-key dictionary holding client name, payroll status,
 * period text, the import request, currency and a callback, then maps the status to a colour and
 * short code. The request's detail rows are wrapped as view models in a collection that Initialise
 * creates and marks as selected on load. Import overwrites the request's detail list with the
 * selected rows' entities, passes the same request object to the callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class BulkAdjustmentMultiTypeTransactionDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _clientName;
        private string _payrollPeriod;

        /// <summary>
        /// Created in Initialise and subscribed to for selection changes; ExtractParameters adds to
        /// it, so it must exist before Refresh receives parameters.
        /// </summary>
        private SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponseViewModel> _transactionDetails;

        /// <summary>
        /// The same request object the caller supplied; Import changes its detail list in place
        /// before passing it back.
        /// </summary>
        private EvraTo.Contracts.Custom.GrossPayroll.ImportBulkAdjustmentMultiTypeRequest _importRequest;
        /// <summary>
        /// Caller-supplied callback that receives the filtered request; without it Import does
        /// nothing.
        /// </summary>
        private Action<EvraTo.Contracts.Custom.GrossPayroll.ImportBulkAdjustmentMultiTypeRequest> _onImport;

        /// <summary>
        /// Null when the status key is absent or its value is not a PayrollStatus, in which case
        /// the status fields keep their previous values.
        /// </summary>
        private PayrollStatus? _payrollStatus;
        private KPI _statusColour;
        private string _statusShortCode;
        private string _statusDescription;
        private string _curId;
        #endregion

        #region Properties
        public string ClientName
        {
            get => _clientName;
            set => Set(() => ClientName, ref _clientName, value);
        }

        public string PayrollPeriod
        {
            get => _payrollPeriod;
            set => Set(() => PayrollPeriod, ref _payrollPeriod, value);
        }

        public SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponseViewModel> TransactionDetails
        {
            get => this._transactionDetails;
            set => Set(() => TransactionDetails, ref this._transactionDetails, value);
        }

        public KPI StatusColour
        {
            get => this._statusColour;
            set => Set(() => StatusColour, ref this._statusColour, value);
        }

        public string StatusShortCode
        {
            get => this._statusShortCode;
            set => Set(() => StatusShortCode, ref this._statusShortCode, value);
        }

        public string StatusDescription
        {
            get => this._statusDescription;
            set => Set(() => StatusDescription, ref this._statusDescription, value);
        }
        public string CurId
        {
            get => this._curId;
            set => Set(() => CurId, ref this._curId, value);
        }
        #endregion

        #region Commands
        private RelayCommand _importCommand;
        /// <summary>
        /// Created on first access with CanImport as its enable check, and re-evaluated through
        /// RaiseCommandChanges when the selection changes.
        /// </summary>
        public RelayCommand ImportCommand => this._importCommand ?? (this._importCommand = new RelayCommand(Import, CanImport));
        #endregion

        public BulkAdjustmentMultiTypeTransactionDialogViewModel()
            : base("Bulk Adjustment Preview Transactions", "Bulk Adjustment Preview Transactions")
        {
        }

        #region Initialisers
        protected override void Refresh(object parameter)
        {
            // The pattern match covers the null case as well; parameters are applied before
            // base.Refresh runs.
            if (parameter != null && parameter is Dictionary<string, object> parametersToExtract)
            {
                this.ExtractParameters(parametersToExtract);
                this.SetPayrollStatus();
            }

            base.Refresh(parameter);
        }

        protected override void Initialise()
        {
            this.TransactionDetails = new SpecialisedObservableCollection<ImportBulkAdjustmentMultiTypeResponseViewModel>(base.NavigationContext);
            // Any change of selection re-queries command state so buttons bound to the commands
            // update.
            this.TransactionDetails.OnSelectedItemsChanged += TransactionDetailsListSelectedItemChanged;

            base.Initialise();
        }

        /// <summary>
        /// Each key is optional; a missing key leaves the earlier value in place, and a wrong-typed
        /// value becomes null through the as casts.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> parametersToExtract)
        {
            if (parametersToExtract.ContainsKey("ClientName"))
            {
                this.ClientName = parametersToExtract["ClientName"] as string;
            }

            if (parametersToExtract.ContainsKey("PayrollStatus"))
            {
                // Casting with as to the nullable enum turns a boxed PayrollStatus into a value
                // and anything else into null.
                this._payrollStatus = parametersToExtract["PayrollStatus"] as PayrollStatus?;
            }

            if (parametersToExtract.ContainsKey("PayPeriodDescription"))
            {
                this.PayrollPeriod = parametersToExtract["PayPeriodDescription"] as string;
            }

            if (parametersToExtract.ContainsKey("TransactionDetails"))
            {
                this._importRequest = parametersToExtract["TransactionDetails"] as ImportBulkAdjustmentMultiTypeRequest;

                // A null request, a null detail list or an empty one adds no rows.
                if (this._importRequest != null && this._importRequest.CrewAdjustmentDetailList != null && this._importRequest.CrewAdjustmentDetailList.Any())
                {
                    this.TransactionDetails.AddRange(this._importRequest.CrewAdjustmentDetailList.Select(x => new ImportBulkAdjustmentMultiTypeResponseViewModel(x, this.NavigationContext, false)).ToList());
                    // The whole collection is passed as the items to mark, so every loaded row
                    // starts out selected and Import sends all of them unless the user deselects
                    // some.
                    this.TransactionDetails.MarkSelectedItems(this.TransactionDetails);
                }
            }

            if (parametersToExtract.ContainsKey("CurId"))
            {
                this.CurId = parametersToExtract["CurId"] as string;
            }

            if (parametersToExtract.ContainsKey("Action"))
            {
                this._onImport = parametersToExtract["Action"] as Action<EvraTo.Contracts.Custom.GrossPayroll.ImportBulkAdjustmentMultiTypeRequest>;
            }
        }

        private void SetPayrollStatus()
        {
            // Without a status nothing is set here, so the description, colour and short code stay
            // as they were.
            if (this._payrollStatus.HasValue && this._payrollStatus.HasValue == true)
            {
                this.StatusDescription = this._payrollStatus.Value.GetDescription();
                // Statuses with no case keep the previous colour and short code while the
                // description still updates; FxConfirmed and FxRequest share the pending colour
                // and "PP", and PaymentSend, for example, gives KPI.PaymentSend with "PA".
                switch (this._payrollStatus.Value)
                {
                    case PayrollStatus.Open:
                        this.StatusColour = KPI.Success;
                        this.StatusShortCode = "OP";
                        break;
                    case PayrollStatus.SeaMarkette:
                        this.StatusColour = KPI.Warning;
                        this.StatusShortCode = "SM";
                        break;
                    case PayrollStatus.FxConfirmed:
                    case PayrollStatus.FxRequest:
                        this.StatusColour = KPI.Pending;
                        this.StatusShortCode = "PP";
                        break;
                    case PayrollStatus.PaymentCalculated:
                        this.StatusColour = KPI.PaymentCalculated;
                        this.StatusShortCode = "PS";
                        break;
                    case PayrollStatus.PaymentConfirm:
                        this.StatusColour = KPI.Fail;
                        this.StatusShortCode = "PC";
                        break;
                    case PayrollStatus.PaymentGenerated:
                        this.StatusColour = KPI.Completed;
                        this.StatusShortCode = "PG";
                        break;
                    case PayrollStatus.PaymentSend:
                        this.StatusColour = KPI.PaymentSend;
                        this.StatusShortCode = "PA";
                        break;
                }
            }
        }

        #endregion

        #region Commanded Functions

        private void TransactionDetailsListSelectedItemChanged()
        {
            this.RaiseCommandChanges();
        }
        private bool CanImport()
        {
            return true;
        }

        private void Import()
        {
            // Runs only when both a request and a callback came in through Refresh; otherwise the
            // dialog stays open.
            if (CanImport() && this._importRequest != null && this._onImport != null)
            {
                // Only the selected rows' underlying entities go back, replacing the original list
                // on the caller's request object.
                this._importRequest.CrewAdjustmentDetailList = this.TransactionDetails.SelectedItems.Select(x => x.Entity).ToList();
                this._onImport(this._importRequest);
                // Closes after the callback returns, so the callback's work is done before the
                // dialog goes away.
                this.CloseAfterSave();
            }
        }

        #endregion

        #region Dispose
        public override void Cleanup()
        {
            if (this.TransactionDetails != null)
            {
                // Unsubscribes before cleanup so the collection no longer holds a handler pointing
                // at this view model.
                this.TransactionDetails.OnSelectedItemsChanged -= TransactionDetailsListSelectedItemChanged;

                TransactionDetails.Cleanup();
                TransactionDetails = null;
            }

            this._importCommand = null;

            if (this._onImport != null)
            {
                this._onImport = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
