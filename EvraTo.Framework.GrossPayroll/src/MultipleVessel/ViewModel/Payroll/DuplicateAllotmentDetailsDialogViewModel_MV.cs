/*
 * Shows a dialog listing crew allotments that were flagged as duplicates for a pay period, and
 * lets the user either overwrite the existing allotments or ignore the duplicates. Refresh
 * receives a dictionary from the caller holding the client id, the period dates, the allotment
 * results and two callbacks. It fills the list, masks account numbers, sets the note text and then
 * loads the client header from the payroll service. Each of the two commands runs one stored
 * callback and closes the dialog, so Refresh must run first for a callback to fire. Cleanup
 * releases the list and drops the lazily built commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Linq;


namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    
    class DuplicateAllotmentDetailsDialogViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Run by ImportAllotment (the CONTINUE path); taken from the "OnClosed" entry of the
        /// Refresh dictionary and null until Refresh has run.
        /// </summary>
        private Action _onContinueDuplicateAllotmentPopup;
        /// <summary>
        /// Run by RemoveDuplicateAllotments (the IGNORE path); taken from the "OnCloseAction" entry
        /// of the Refresh dictionary.
        /// </summary>
        private Action _onCancelDuplicateAllotmentPopup;
        private DateTime _payPeriodStartDate;
        private DateTime _payPeriodEndDate;
        private string _payFrequency;
        private string _clientName;
        private string _accountingCompany;
        private string _vesselCurrency;
        /// <summary>
        /// Nullable for binding, but GetHeaderDetails only stores true or false here, turning a
        /// null from the service into false.
        /// </summary>
        private bool? _isVesselOnboard;
        /// <summary>
        /// Rebuilt on every Refresh from the validation responses, and each beneficiary account
        /// number is masked after the row view models are created.
        /// </summary>
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentList;

        private string _noteMessage;
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set
            {
                Set(() => this.PayPeriodStartDate, ref _payPeriodStartDate, value);
            }
        }

        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set
            {
                Set(() => this.PayPeriodEndDate, ref _payPeriodEndDate, value);
            }
        }

        public string PayFrequency
        {
            get { return _payFrequency; }
            set
            {
                Set(() => this.PayFrequency, ref _payFrequency, value);
            }
        }

        public string ClientName
        {
            get { return _clientName; }
            set
            {
                Set(() => this.ClientName, ref _clientName, value);
            }
        }

        public string AccountingCompany
        {
            get { return _accountingCompany; }
            set
            {
                Set(() => this.AccountingCompany, ref _accountingCompany, value);
            }
        }

        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set
            {
                Set(() => this.VesselCurrency, ref _vesselCurrency, value);
            }
        }

        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set
            {
                Set(() => this.IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }

        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentList
        {
            get { return _crewAllotmentList; }
            set
            {
                Set(() => this.CrewAllotmentList, ref _crewAllotmentList, value);
            }
        }

        public string NoteMessage
        {
            get { return _noteMessage; }
            set
            {
                Set(() => this.NoteMessage, ref _noteMessage, value);
            }
        }
              


        RelayCommand _importAllotmentCommand;
        public RelayCommand ImportAllotmentCommand
        {
            get
            {
                // Created on first read and cached; Cleanup nulls the field, so a later read
                // builds a new command.
                return _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotment));
            }
        }

        RelayCommand _removeDuplicateAllotmentsCommand;
        public RelayCommand RemoveDuplicateAllotmentsCommand
        {
            get
            {
                return _removeDuplicateAllotmentsCommand ?? (_removeDuplicateAllotmentsCommand = new RelayCommand(RemoveDuplicateAllotments));
            }
        }

        #region Constructor


        public DuplicateAllotmentDetailsDialogViewModel_MV()
            : base("Duplicate Allotments", "Duplicate Allotments", null)
        {

        }

        #endregion

        /// <summary>
        /// Fills the header fields from the client set-up that the payroll service returns for
        /// clientId. A blank id skips the call. A cancelled call or a null reply returns early and
        /// leaves the previous header values in place. The busy indicator is released in finally,
        /// so it is cleared on cancellation or error too.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                AddIsBusy();
                try
                {
                    var request = new PayrollClientHeaderRequest { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (clientEntity == null)
                {
                    return;
                }
                this.PayFrequency = clientEntity.FrequencyDescription;
                this.ClientName = clientEntity.ClientName;
                // Joins id and name when an id exists; for example, id "AC1" and name "North" give
                // "AC1 - North". An empty or null id gives just the name.
                this.AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? (clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName) : clientEntity.AccountingCompanyName;
                this.VesselCurrency = clientEntity.VesselCurrencyId;
                this.IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
            }
        }


        /// <summary>
        /// CONTINUE action: invokes the continue callback, if Refresh supplied one, and only then
        /// calls CloseAfterSave.
        /// </summary>
        private void ImportAllotment()
        {
            if (_onContinueDuplicateAllotmentPopup != null)
            {
                _onContinueDuplicateAllotmentPopup();
            }
            base.CloseAfterSave();
        }

        /// <summary>
        /// IGNORE action: invokes the cancel callback, if present, and then closes the dialog the
        /// same way.
        /// </summary>
        public void RemoveDuplicateAllotments()
        {
            if (_onCancelDuplicateAllotmentPopup != null)
            {
                _onCancelDuplicateAllotmentPopup();
            }
            base.CloseAfterSave();
        }

        /// <summary>
        /// Acts only on a Dictionary&lt;string, object&gt;; any other parameter leaves the dialog
        /// empty. The dates and callbacks use direct casts, so a missing key throws
        /// KeyNotFoundException and a wrong type throws InvalidCastException. The string and list
        /// entries use as, so a type mismatch turns them into null.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {
                    string clientId = inputParameter["ClientId"] as string;
                    this.PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    this.PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    string payId = inputParameter["PayId"] as string;
                    _onCancelDuplicateAllotmentPopup = (Action)inputParameter["OnCloseAction"];
                    _onContinueDuplicateAllotmentPopup = (Action)inputParameter["OnClosed"];
                    List<AllotmentValidationResponse> invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<AllotmentValidationResponse>;
                    // A new collection replaces the old one even when the incoming list is null or
                    // empty, so no rows from an earlier Refresh remain.
                    this.CrewAllotmentList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
                    {
                        invalidAllotmentDetails.ForEach(allotment =>
                        {
                            this.CrewAllotmentList.Add(new AllotmentValidationResponseViewModel(allotment, this.NavigationContext, false));
                        });
                        foreach (AllotmentValidationResponseViewModel allotmentDetail in this.CrewAllotmentList)
                        {
                            // Keeps the last four characters and replaces every earlier one with
                            // '*'; for example, "123456789" (9 characters) becomes "*****6789".
                            // Blank values and values of four characters or fewer are left as they
                            // are.
                            if (!string.IsNullOrWhiteSpace(allotmentDetail.BeneficiaryAccountNumber) && allotmentDetail.BeneficiaryAccountNumber.Length > 4)
                            {
                                string getLastFourDigit = allotmentDetail.BeneficiaryAccountNumber.Substring(allotmentDetail.BeneficiaryAccountNumber.Length - 4, 4);
                                allotmentDetail.BeneficiaryAccountNumber = new string('*', allotmentDetail.BeneficiaryAccountNumber.Length - getLastFourDigit.Length) + getLastFourDigit;
                            }
                        }
                    }                    
                    this.NoteMessage = "Click on CONTINUE button to overwrite the value of existing allotments. If you wish to ignore overwriting the value for duplicate allotments then kindly click on IGNORE.";
                    // The header is loaded last, so the list and note are already set when the
                    // service call starts. Because this method is async void, the caller of
                    // Refresh does not wait for the header.
                    await this.GetHeaderDetails(clientId);
                }
            }
        }

        /// <summary>
        /// Cleans up and releases the list and nulls both command fields before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewAllotmentList != null)
            {
                _crewAllotmentList.Cleanup();
                _crewAllotmentList = null;
            }
            _importAllotmentCommand = null;
            _removeDuplicateAllotmentsCommand = null;
            base.Cleanup();
        }
    }
}
