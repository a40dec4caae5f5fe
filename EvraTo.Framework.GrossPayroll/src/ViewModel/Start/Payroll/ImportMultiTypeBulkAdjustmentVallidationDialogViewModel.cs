/*
 * This view model backs a dialog listing bulk adjustment validation results for a payroll period,
 * from which the user can continue through ImportCommand. Refresh unpacks a parameter dictionary
 * into header fields, wraps each ImportBulkAdjustmentMultiTypeResponse in a row view model, and
 * stores the caller's continuation action. It then maps the payroll status to a description, a KPI
 * colour and a short code. ImportCommand runs the stored action if there is one and closes the
 * dialog. Cleanup cleans up the rows before releasing the command and the action.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Collections.Generic;
using System.Linq;
using System;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ImportMultiTypeBulkAdjustmentVallidationDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Continuation taken from the "Action" key and invoked without arguments when the user
        /// imports.
        /// </summary>
        private Action _importExecuted { get; set; }

        /// <summary>
        /// Stays null when the key is missing or holds anything other than a PayrollStatus. In that
        /// case the status description, colour and code are not set.
        /// </summary>
        private PayrollStatus? _payrollStatus;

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

        private KPI _statusColour;
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }

        private string _statusShortCode;
        public string StatusShortCode
        {
            get { return this._statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }

        private string _statusDescription;
        public string StatusDescription
        {
            get { return this._statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }
        
        private List<ImportBulkAdjustmentMultiTypeResponseViewModel> _validationCrewDetailList;
        public List<ImportBulkAdjustmentMultiTypeResponseViewModel> ValidationCrewDetailList
        {
            get { return _validationCrewDetailList; }
            set { Set(() => ValidationCrewDetailList, ref _validationCrewDetailList, value); }
        }

        private RelayCommand _importCommand { get; set; }
        public RelayCommand ImportCommand
        {
            get
            {
                // Created without a can-execute check, so import is always enabled.
                return _importCommand ?? (_importCommand = new RelayCommand(Import));
            }
        }
        #region Constructors

        public ImportMultiTypeBulkAdjustmentVallidationDialogViewModel()
            : base("Bulk Adjustment Validation Errors", "Bulk Adjustment Validation Errors", null)
        {
        }

        #endregion

        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
                // Must follow ExtractParameters, because it reads the _payrollStatus set there.
                SetPayrollStatus();
            }
        }

        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {            
            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }

            if (inputParameter.ContainsKey("PayrollStatus"))
            {
                // The "as PayrollStatus?" cast yields null for any other boxed type, including a
                // plain integer.
                _payrollStatus = inputParameter["PayrollStatus"] as PayrollStatus?;
            }

            if (inputParameter.ContainsKey("PayPeriodDescription"))
            {
                PayrollPeriod = inputParameter["PayPeriodDescription"] as string;
            }

            if (inputParameter.ContainsKey("Currency"))
            {
                Currency = inputParameter["Currency"] as string;
            }

            if (inputParameter.ContainsKey("TransactionDetails"))
            {
                // The value must be a List of ImportBulkAdjustmentMultiTypeResponse. Anything else
                // makes the "as" cast null, and Select then throws ArgumentNullException.
                ValidationCrewDetailList = new List<ImportBulkAdjustmentMultiTypeResponseViewModel>(
                    (inputParameter["TransactionDetails"] as List<ImportBulkAdjustmentMultiTypeResponse>)
                    .Select(x => new ImportBulkAdjustmentMultiTypeResponseViewModel(x, NavigationContext)));
            }

            if (inputParameter.ContainsKey("Action"))
            {
                _importExecuted = inputParameter["Action"] as System.Action;
            }
        }

        /// <summary>
        /// The dialog closes whether or not an action was supplied.
        /// </summary>
        private void Import()
        {
            if (_importExecuted != null)
            {
                _importExecuted();
            }
            CloseAfterSave();
        }

        private void SetPayrollStatus()
        {
            // With no status, the description, colour and short code keep their previous values.
            if (_payrollStatus.HasValue && _payrollStatus.HasValue)
            {
                this.StatusDescription = EnumsHelper.GetDescription(_payrollStatus.Value);

                // ReviewParticipants and Reviewed share one colour and code. A status not listed
                // here still gets its description above, but its colour and short code stay
                // unchanged.
                switch (_payrollStatus.Value)
                {
                    case PayrollStatus.Open:
                        this.StatusColour = KPI.Green;
                        this.StatusShortCode = "OP";
                        break;
                    case PayrollStatus.SentForReview:
                        this.StatusColour = KPI.Orange;
                        this.StatusShortCode = "SM";
                        break;
                    case PayrollStatus.ReviewParticipants:
                    case PayrollStatus.Reviewed:
                        this.StatusColour = KPI.PendingClosure;
                        this.StatusShortCode = "PP";
                        break;
                    case PayrollStatus.Reject:
                        this.StatusColour = KPI.Red;
                        this.StatusShortCode = "PS";
                        break;
                    case PayrollStatus.Completed:
                        this.StatusColour = KPI.Blue;
                        this.StatusShortCode = "PC";
                        break;
                    case PayrollStatus.Extracted:
                        this.StatusColour = KPI.Purple;
                        this.StatusShortCode = "PG";
                        break;
                    case PayrollStatus.Paid:
                        this.StatusColour = KPI.Violet;
                        this.StatusShortCode = "PA";
                        break;                    
                }
            }
        }

        /// <summary>
        /// Each row view model is cleaned up before the list is cleared. This works on the backing
        /// field, so ValidationCrewDetailList raises no change notification.
        /// </summary>
        public override void Cleanup()
        {
            if (_validationCrewDetailList != null)
            {
                _validationCrewDetailList.ForEach(x => x.Cleanup());
                _validationCrewDetailList.Clear();
                _validationCrewDetailList = null;
            }

            if (_importCommand != null)
            {
                _importCommand = null;
            }

            if (_importExecuted != null)
            {
                _importExecuted = null;
            }

            base.Cleanup();
        }
    }
}
