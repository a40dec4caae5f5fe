/*
 * Shows a summary of confirmed payment modes before payroll periods are closed, and runs the
 * caller's close action on Save. Refresh takes a ClosePayrollSummaryNavigationParameter, copies
 * vessel, company, currency, pay period and the close callback, and wraps each crew summary row in
 * a view model. From the rows it derives an error flag, the vessel payment card and, from the pay
 * period, a display range of dates. Save calls the stored close action if present and closes the
 * dialog either way.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ClosePayrollSummaryDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Supplied by the caller through the navigation parameter and run by Save; the dialog does
        /// not close periods itself.
        /// </summary>
        private Action _closePayrollPeriods;

        private string _vessName;
        private string _accountingCompany;

        /// <summary>
        /// Unlike the other values, overwritten on every Refresh that gets a parameter, because a
        /// bool has no null to fall back on.
        /// </summary>
        private bool _fetchAdditionalDetails;

        private KPI _statusColour;
        private PayrollPeriodHeaderViewModel _payperiod;
        private SpecialisedObservableCollection<ValidateConfirmedPaymentModesResponseViewModel> _confirmedPaymentModesDetails;

        private string _period;
        /// <summary>
        /// True when at least one summary row reports an error.
        /// </summary>
        private bool _isError;

        private string _vesselCurrency;
        private string _vesselPaymentCard;
        #endregion

        #region Properties
        public string VessName
        {
            get => this._vessName;
            set => Set(() => VessName, ref this._vessName, value);
        }
        public string AccountingCompany
        {
            get => this._accountingCompany;
            set => Set(() => AccountingCompany, ref this._accountingCompany, value);
        }
        public bool FetchAdditionalDetails
        {
            get => _fetchAdditionalDetails;
            set => Set(() => FetchAdditionalDetails, ref _fetchAdditionalDetails, value);
        }
        public KPI StatusColour
        {
            get => this._statusColour;
            set => Set(() => StatusColour, ref this._statusColour, value);
        }
        public PayrollPeriodHeaderViewModel PayPeriod
        {
            get => this._payperiod;
            set => Set(() => PayPeriod, ref this._payperiod, value);
        }
        public SpecialisedObservableCollection<ValidateConfirmedPaymentModesResponseViewModel> ConfirmedPaymentModesDetails
        {
            get => this._confirmedPaymentModesDetails;
            set => Set(() => ConfirmedPaymentModesDetails, ref this._confirmedPaymentModesDetails, value);
        }
        public string Period
        {
            get => this._period;
            set => Set(() => Period, ref this._period, value);
        }
        public bool IsError
        {
            get => this._isError;
            set => Set(() => IsError, ref this._isError, value);
        }
        public string VesselCurrency
        {
            get => this._vesselCurrency;
            set => Set(() => VesselCurrency, ref this._vesselCurrency, value);

        }
        public string VesselPaymentCard
        {
            get => this._vesselPaymentCard;
            set => Set(() => VesselPaymentCard, ref this._vesselPaymentCard, value);
        }

        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => this._saveCommand ?? (this._saveCommand = new RelayCommand(Save));
        #endregion

        public ClosePayrollSummaryDetailsDialogViewModel()
            : base("Close Payroll Summary", "Close Payroll Summary")
        {
        }

        #region Initialisers
        protected override void Initialise()
        {
            // Created here so Refresh can add to it without a null check.
            this.ConfirmedPaymentModesDetails = new SpecialisedObservableCollection<ValidateConfirmedPaymentModesResponseViewModel>();
            base.Initialise();
        }
        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves all fields as they were and only runs base.Refresh.
            if (parameter != null && parameter is Data.ClosePayrollSummaryNavigationParameter)
            {
                List<ValidateConfirmedPaymentModesResponse> crewSummaryDetails = null;
                Data.ClosePayrollSummaryNavigationParameter data = parameter as Data.ClosePayrollSummaryNavigationParameter;

                if (data != null)
                {
                    // Each ?? keeps the earlier value when the parameter leaves a field null, so a
                    // partial parameter updates only what it carries.
                    this.VessName = data.VesselName ?? this.VessName;
                    this.AccountingCompany = data.AccountingCompany ?? this.AccountingCompany;
                    // The local starts null, so this simply takes the parameter's list or stays
                    // null.
                    crewSummaryDetails = data.CrewSummaryDetails ?? crewSummaryDetails;
                    this.PayPeriod = data.PayPeriodListSelectedItem ?? this.PayPeriod;
                    this.VesselCurrency = data.VesselCurrency ?? this.VesselCurrency;
                    this._closePayrollPeriods = data.ClosePayrollPeriods ?? this._closePayrollPeriods;
                    this.FetchAdditionalDetails = data.FetchAdditionalDetails;
                }

                // A null or empty list leaves the error flag, payment card and rows unchanged.
                if (crewSummaryDetails != null && crewSummaryDetails.Any())
                {
                    this.IsError = crewSummaryDetails.Any(r => r.IsError);

                    // Only the first row's payment card is shown; the Any check above guarantees
                    // FirstOrDefault returns a row here.
                    this.VesselPaymentCard = crewSummaryDetails.FirstOrDefault().VesselPaymentCard;
                    // Rows are appended to whatever the collection already holds.
                    this.ConfirmedPaymentModesDetails.AddRange(crewSummaryDetails.Select(x => new ValidateConfirmedPaymentModesResponseViewModel(x, this.NavigationContext)).ToList());
                }

                if (this.PayPeriod != null)
                {
                    // Format gives day, abbreviated month name and four-digit year, joined with "
                    // - "; the month name follows the current culture.
                    this.Period = this.PayPeriod.PayPeriodStartDate.ToString("dd MMM yyyy") + " - " + this.PayPeriod.PayPeriodEndDate.ToString("dd MMM yyyy");
                }
            }

            base.Refresh(parameter);
        }

        #endregion

        #region Commanded Functions

        /// <summary>
        /// With no close action stored, Save only closes the dialog.
        /// </summary>
        protected void Save()
        {
            if (this._closePayrollPeriods != null)
            {
                this._closePayrollPeriods();
            }

            Close();
        }
        #endregion

        #region Dispose
        public override void Cleanup()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand = null;
            }

            if (this.ConfirmedPaymentModesDetails != null)
            {
                this.ConfirmedPaymentModesDetails.Clear();
                this.ConfirmedPaymentModesDetails = null;
            }

            // The pay period view model came from the caller, yet this dialog cleans it up, so the
            // caller should not keep using that instance after the dialog is disposed.
            if (this._payperiod != null)
            {
                this._payperiod.Cleanup();
                this._payperiod = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
