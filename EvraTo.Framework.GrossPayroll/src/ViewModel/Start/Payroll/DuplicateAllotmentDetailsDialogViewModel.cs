/*
 * Shows a dialog listing allotments flagged as duplicates and lets the user either include or
 * exclude them, handing the choice back through two callbacks supplied by the caller. Refresh
 * reads a dictionary parameter, stores the pay period dates and the callbacks, and wraps each
 * flagged allotment in a row view model. In each row, all but the last four characters of the
 * beneficiary account number are masked. Refresh then sets the note text and loads client header
 * details from the payroll service. Both commands run their callback, if one is set, and then
 * close the dialog.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    internal class DuplicateAllotmentDetailsDialogViewModel : BaseNavigationViewModel
    {

        #region -- Member --

        /// <summary>
        /// Run when the user chooses to include duplicates; it is filled from the "OnClosed" entry
        /// of the Refresh parameter and stays null until Refresh sets it.
        /// </summary>
        private Action _onContinueDuplicateAllotmentPopup = null;

        /// <summary>
        /// Run when the user chooses to exclude duplicates; it is filled from the "OnCloseAction"
        /// entry of the Refresh parameter.
        /// </summary>
        private Action _onCancelDuplicateAllotmentPopup = null;

        #endregion

        #region -- Property --

        private DateTime _payPeriodStartDate;
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }
        private DateTime _payPeriodEndDate;
        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); }
        }
        private string _payFrequency;
        public string PayFrequency
        {
            get { return _payFrequency; }
            set { Set(() => PayFrequency, ref _payFrequency, value); }
        }
        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }
        private string _accountingCompany;
        public string AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }
        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }
        /// <summary>
        /// Stays null until header details load; GetHeaderDetails turns a null service value into
        /// false.
        /// </summary>
        private bool? _isVesselOnboard;
        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
        }
        /// <summary>
        /// Replaced by a new collection on each Refresh, so rows from an earlier call are dropped;
        /// Cleanup releases it.
        /// </summary>
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentList;
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentList
        {
            get { return _crewAllotmentList; }
            set { Set(() => CrewAllotmentList, ref _crewAllotmentList, value); }
        }

        private string _noteMessage;
        public string NoteMessage
        {
            get { return _noteMessage; }
            set { Set(() => NoteMessage, ref _noteMessage, value); }
        }

        private RelayCommand _importAllotmentCommand;
        public RelayCommand ImportAllotmentCommand
        {
            // Created on first read and reused afterwards; Cleanup clears the field, so a later
            // read would build a new command.
            get { return _importAllotmentCommand = _importAllotmentCommand ?? new RelayCommand(ImportAllotment); }
        }
        private RelayCommand _removeDuplicateAllotmentsCommand;
        public RelayCommand RemoveDuplicateAllotmentsCommand
        {
            get { return _removeDuplicateAllotmentsCommand = _removeDuplicateAllotmentsCommand ?? new RelayCommand(RemoveDuplicateAllotments); }
        }
        #endregion

        #region -- Constructor --

        public DuplicateAllotmentDetailsDialogViewModel() : base("Duplicate Allotments", "Duplicate Allotments")
        {
        }

        #endregion

        /// <summary>
        /// Loads the client header for the given id and copies it into the header properties, and a
        /// blank id does nothing. The busy indicator is raised before the call and always lowered
        /// in finally. A cancelled request is swallowed, which leaves clientEntity null, so the
        /// properties keep their earlier values.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                AddIsBusy();
                try
                {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest() { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (clientEntity == null)
                {
                    return;
                }
                PayFrequency = clientEntity.FrequencyDescription;
                ClientName = clientEntity.ClientName;
                // With id "AC1" and name "Main" this yields "AC1 - Main"; an empty or null id
                // yields just the name.
                AccountingCompany = (!string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName);
                VesselCurrency = clientEntity.VesselCurrencyId;
                IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
            }
        }

        /// <summary>
        /// Continue Import Allotment with Duplicate
        /// </summary>
        private void ImportAllotment()
        {
            if (_onContinueDuplicateAllotmentPopup != null)
            {
                _onContinueDuplicateAllotmentPopup();
            }
            // The callback runs before CloseAfterSave; with no callback set, the dialog still
            // closes.
            CloseAfterSave();
        }

        /// <summary>
        /// Cancel Allotment with Duplicate
        /// </summary>
        public void RemoveDuplicateAllotments()
        {
            if (_onCancelDuplicateAllotmentPopup != null)
            {
                _onCancelDuplicateAllotmentPopup();
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Being async void, callers cannot await it, so the header load can finish after Refresh
        /// has returned to them. A parameter that is not a string-to-object dictionary is ignored.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {

                    // The indexer throws if a key is missing, and the DateTime casts throw if the
                    // value is null or of another type. A non-string id becomes null through the
                    // as cast, and GetHeaderDetails then skips it.
                    var clientId = inputParameter["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    var payId = inputParameter["PayId"] as string;
                    // The cancel callback comes from "OnCloseAction" and the continue callback
                    // from "OnClosed"; a null value stays null, and a value that is not an Action
                    // throws.
                    _onCancelDuplicateAllotmentPopup = (Action)inputParameter["OnCloseAction"];
                    _onContinueDuplicateAllotmentPopup = (Action)inputParameter["OnClosed"];

                    var invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<EvraTo.Contracts.Custom.GrossPayroll.AllotmentValidationResponse>;
                    CrewAllotmentList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                    // A missing or empty list leaves CrewAllotmentList empty, but the note is
                    // still shown and the header still loads.
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
                    {
                        invalidAllotmentDetails.ForEach(allotment => CrewAllotmentList.Add(new AllotmentValidationResponseViewModel(allotment, NavigationContext, false)));

                        foreach (var crewAllotmentItem in CrewAllotmentList)
                        {
                            // Masks all but the last four characters: "123456789" has length 9, so
                            // 5 asterisks plus "6789" give "*****6789". Blank numbers, and numbers
                            // of four characters or fewer, are left as they are.
                            if (!string.IsNullOrWhiteSpace(crewAllotmentItem.BenAccountNumber) && crewAllotmentItem.BenAccountNumber.Length > 4)
                            {
                                var getLastFourDigit = crewAllotmentItem.BenAccountNumber.Substring(crewAllotmentItem.BenAccountNumber.Length - 4, 4);
                                crewAllotmentItem.BenAccountNumber = new string('*', (crewAllotmentItem.BenAccountNumber.Length - getLastFourDigit.Length)) + getLastFourDigit;
                            }
                        }
                    }
                    NoteMessage = "Click on \"Include Duplicates\" to import the duplicate allotment transactions, and create new transactions for them. If you wish to exclude the duplicated allotments from Import action please use \"Exclude Duplicates\".";
                    // Awaited last, so the rows and the note are already set while the header
                    // request is in flight.
                    await GetHeaderDetails(clientId);
                }
            }
        }

        /// <summary>
        /// Cleans up and drops the row collection and clears the cached commands before the base
        /// cleanup.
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
