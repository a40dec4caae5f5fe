/*
 * Shows the allotments that failed export validation and lets the user go on to send them. Refresh
 * reads a parameter dictionary and wraps each validation response for display. It picks a note by
 * whether any allotment has a non-warning error and, when the caller asks for it, loads the client
 * header through the gross payroll service to fill pay frequency, client name, accounting company,
 * vessel currency and the onboard flag. SendAllotmentCommand broadcasts a string message through
 * the default Messenger and closes the dialog, while GetClientDetailsCommand loads the same header
 * into a separate ClientDetails view model that has its own busy state.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    class ExoprtAllotmentsValidationsErrorDialogViewModel: BaseNavigationViewModel
    {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExoprtAllotmentsValidationsErrorDialogViewModel()
           : base("Validation Errors", "Validation Errors", null)
        {

        }
        #endregion

        #region Properties 
        private DateTime _payPeriodStartDate;
        public DateTime PayPeriodStartDate { get { return _payPeriodStartDate; } set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); } }

        private DateTime _payPeriodEndDate;
        public DateTime PayPeriodEndDate { get { return _payPeriodEndDate; } set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); } }

        private string _payFrequency;
        public string PayFrequency { get { return _payFrequency; } set { Set(() => PayFrequency, ref _payFrequency, value); } }

        private string _clientName;
        public string ClientName { get { return _clientName; } set { Set(() => ClientName, ref _clientName, value); } }

        private string _accountingCompany;
        public string AccountingCompany { get { return _accountingCompany; } set { Set(() => AccountingCompany, ref _accountingCompany, value); } }

        private string _vesselCurrency;
        public string VesselCurrency { get { return _vesselCurrency; } set { Set(() => VesselCurrency, ref _vesselCurrency, value); } }

        /// <summary>
        /// Nullable only until a header load: GetHeaderDetails always stores true or false, turning
        /// a missing onboard value into false.
        /// </summary>
        private bool? _isVesselOnboard;
        public bool? IsVesselOnboard { get { return _isVesselOnboard; } set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); } }

        /// <summary>
        /// Replaced with a new collection on every Refresh, so entries from an earlier parameter
        /// set never carry over.
        /// </summary>
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentValidationList { get { return _crewAllotmentValidationList; } set { Set(() => CrewAllotmentValidationList, ref _crewAllotmentValidationList, value); } }
        
        private string _noteMessage;
        public string NoteMessage { get { return _noteMessage; } set { Set(() => NoteMessage, ref _noteMessage, value); } }

        /// <summary>
        /// Taken from the "IsCalledFromTracker" parameter; when true, Refresh awaits
        /// GetHeaderDetails to fill the header fields.
        /// </summary>
        private bool _fetchClientDetails;
        public bool FetchClientDetails { get { return _fetchClientDetails; } set { Set(() => FetchClientDetails, ref _fetchClientDetails, value); } }

        /// <summary>
        /// GetClientDetails assigns this twice: first an empty placeholder that carries the busy
        /// flag during the call, then a populated view model once a header arrives.
        /// </summary>
        private ClientSetUpResponseViewModel _clientDetails;
        public ClientSetUpResponseViewModel ClientDetails { get { return _clientDetails; } set { Set(() => ClientDetails, ref _clientDetails, value); } }
        #region Commands

        private RelayCommand _sendAllotmentCommand;
        public RelayCommand SendAllotmentCommand
        {
            get
            {
                // Built on first access; Cleanup nulls the field, so a later access would build a
                // new command.
                return _sendAllotmentCommand ?? (_sendAllotmentCommand = new RelayCommand(SendAllotment));
            }
        }

        private RelayCommand<string> _getClientDetailsCommand;
        /// <summary>
        /// Command to fetch Client Details
        /// </summary>
        public RelayCommand<string> GetClientDetailsCommand
        {
            get
            {
                return _getClientDetailsCommand ?? (_getClientDetailsCommand = new RelayCommand<string>(GetClientDetails));
            }
        }
        #endregion
        /// <summary>
        /// True when at least one allotment has a validation error not marked as a warning; it only
        /// chooses NoteMessage and is not exposed to the view.
        /// </summary>
        private bool _hasErrors;


        #endregion


        #region Methods

        /// <summary>
        /// Command handler for a client id; a null or blank id does nothing. On cancellation the
        /// exception is swallowed, clientEntity stays null and ClientDetails is left as the empty
        /// placeholder.
        /// </summary>
        private async void GetClientDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                // A placeholder is assigned before the call so the busy indicator has an object to
                // attach to while the request runs.
                ClientDetails = new ClientSetUpResponseViewModel() { };
                ClientDetails.AddIsBusy();

                try
                {
                    var request = new PayrollClientHeaderRequest() { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Busy state is cleared on the placeholder in every outcome; on success the
                    // placeholder is replaced just after.
                    ClientDetails.RemoveIsBusy();
                }

                if (clientEntity != null)
                {
                    ClientDetails = new ClientSetUpResponseViewModel(clientEntity, NavigationContext, false);
                    // Prefixes the company id when there is one: id "AC1" with name "Main" becomes
                    // "AC1 - Main"; an empty id leaves the name as it is.
                    ClientDetails.AccountingCompanyName = !string.IsNullOrEmpty(ClientDetails.AccountingCompanyId) ?
                        ClientDetails.AccountingCompanyId + " - " + ClientDetails.AccountingCompanyName :
                        ClientDetails.AccountingCompanyName;
                }
            }
        }

        /// <summary>
        /// Returns a Task so Refresh can await it, and marks this view model busy rather than
        /// ClientDetails; a blank id or a cancelled call leaves the header fields unchanged.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                AddIsBusy();

                try
                {
                    var request = new PayrollClientHeaderRequest() { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (clientEntity != null)
                {
                    PayFrequency = clientEntity.FrequencyDescription;
                    ClientName = clientEntity.ClientName;
                    // Same id-prefix format as ClientDetails.AccountingCompanyName in
                    // GetClientDetails.
                    AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ?
                        clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName :
                        clientEntity.AccountingCompanyName;
                    VesselCurrency = clientEntity.VesselCurrencyId;
                    IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
                }
            }
        }

        private void SendAllotment()
        {
            // Sends the string "SendAllotmentToken" with the same value as token, so only
            // recipients registered for string messages under that token receive it; the dialog
            // then closes.
            Messenger.Default.Send("SendAllotmentToken", "SendAllotmentToken");
            CloseAfterSave();
        }

        /// <summary>
        /// Acts only on a Dictionary&lt;string, object&gt; parameter; any other value leaves every
        /// property as it was.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if(parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter is Dictionary<string,object> _payRollInputParameter && _payRollInputParameter != null)
                {
                    string clientId = null;
                    string payId = null;

                    // Optional keys leave the matching property at its previous value; clientId
                    // and payId start null each call.
                    if (_payRollInputParameter.ContainsKey("IsCalledFromTracker"))
                    {
                            FetchClientDetails = (bool)_payRollInputParameter["IsCalledFromTracker"];
                    }

                    if (_payRollInputParameter.ContainsKey("ClientId"))
                    {
                        clientId = _payRollInputParameter["ClientId"] as string;
                    }
                    if (_payRollInputParameter.ContainsKey("PayRollPeriodStartDate"))
                    {
                        // Direct casts, so the date entries must hold boxed DateTime values.
                        PayPeriodStartDate = (DateTime)_payRollInputParameter["PayRollPeriodStartDate"];
                    }
                    if (_payRollInputParameter.ContainsKey("PayRollPeriodEndDate"))
                    {
                        PayPeriodEndDate = (DateTime)_payRollInputParameter["PayRollPeriodEndDate"];
                    }
                    if (_payRollInputParameter.ContainsKey("PayId"))
                    {
                        payId = _payRollInputParameter["PayId"] as string;
                    }

                    // The dictionary must hold this key; a value of another type gives null and
                    // the display list stays empty.
                    var invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<AllotmentValidationResponse>;

                    CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
                    {
                        invalidAllotmentDetails.ForEach(allotment =>
                        {
                            CrewAllotmentValidationList.Add(new AllotmentValidationResponseViewModel(allotment, NavigationContext));
                        });

                    }

                    // Example: with two allotments, one having only warnings and one having an
                    // error whose IsWarning is false, this yields true.
                    _hasErrors = invalidAllotmentDetails
                                   .Any(x =>
                                   x.ValidationErrors
                                   .Any(y => !y.IsWarning)
                                   );
                    if (_hasErrors)
                    {
                        NoteMessage = "There are few missing information found in the following allotments, the details will not be exported to excel. However, the records with warning will still be exported.";
                    }
                    else
                    {
                        NoteMessage = "There are missing information found in the following allotments. However, you can still send the file to the master.";
                    }

                    if (FetchClientDetails)
                    {
                        // Awaits the single header load, so Refresh finishes only after the header
                        // fields are set.
                        await Task.WhenAll
                        (
                            GetHeaderDetails(clientId)
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up and nulls the collection and the client details, then drops both commands
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(_crewAllotmentValidationList != null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }
            if(_clientDetails != null)
            {
                _clientDetails.Cleanup();
                _clientDetails = null;
            }
            _sendAllotmentCommand = null;
            _getClientDetailsCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
