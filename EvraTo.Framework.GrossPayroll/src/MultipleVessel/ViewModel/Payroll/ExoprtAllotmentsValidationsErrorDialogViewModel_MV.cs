/*
 * Backs a dialog that lists allotments which failed export validation and lets the user go on and
 * send them. Refresh reads a dictionary parameter, sets the pay period dates, wraps each invalid
 * allotment in an AllotmentValidationResponseViewModel and picks a note based on whether any
 * allotment has a real error rather than only warnings. It then loads the client header from the
 * gross payroll service to fill the frequency, client, accounting company, currency and onboard
 * fields. SendAllotmentCommand broadcasts a string message on the MVVM Light default messenger and
 * closes the dialog, so the sending itself is left to whichever recipient listens for that token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// View model for the View ExoprtAllotmentsValidationsErrorDialog.
    /// </summary>
    internal class ExoprtAllotmentsValidationsErrorDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Variable/Property

        private DateTime _payPeriodStartDate;

        /// <summary>
        /// Gets or sets Pay Period Start Date.
        /// </summary>
        public DateTime PayPeriodStartDate
        {
            get
            {
                return _payPeriodStartDate;
            }
            set
            {
                // MVVM Light's Set raises PropertyChanged only when the new value differs from the
                // stored one; the same pattern is used by every bindable property here.
                Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value);
            }
        }

        private DateTime _payPeriodEndDate;

        /// <summary>
        /// Gets or sets Pay Period End Date.
        /// </summary>
        public DateTime PayPeriodEndDate
        {
            get
            {
                return _payPeriodEndDate;
            }
            set
            {
                Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value);
            }
        }

        private string _payFrequency;

        /// <summary>
        /// Gets or sets Payroll Frequency.
        /// </summary>
        public string PayFrequency
        {
            get
            {
                return _payFrequency;
            }
            set
            {
                Set(() => PayFrequency, ref _payFrequency, value);
            }
        }

        private string _clientName;

        /// <summary>
        /// Gets or sets ClientName.
        /// </summary>
        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private string _accountingCompany;

        /// <summary>
        /// Gets or sets Client Account Company.
        /// </summary>
        public string AccountingCompany
        {
            get
            {
                return _accountingCompany;
            }
            set
            {
                Set(() => AccountingCompany, ref _accountingCompany, value);
            }
        }

        private string _vesselCurrency;

        /// <summary>
        /// Gets or sets VesselCurrency.
        /// </summary>
        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }

        /// <summary>
        /// Stays null until a client header has been loaded; after that GetHeaderDetails always
        /// stores true or false.
        /// </summary>
        private bool? _isVesselOnboard;

        /// <summary>
        /// Gets or sets a value indicating whether Is Vessel Onboard.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get
            {
                return _isVesselOnboard;
            }
            set
            {
                Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }

        /// <summary>
        /// Refresh assigns a new collection on each call instead of clearing this one, so bindings
        /// get a change notification for the whole list.
        /// </summary>
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;

        /// <summary>
        /// Gets or sets Crew Allotments.
        /// </summary>
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentValidationList
        {
            get
            {
                return _crewAllotmentValidationList;
            }
            set
            {
                Set(() => CrewAllotmentValidationList, ref _crewAllotmentValidationList, value);
            }
        }

        private string _noteMessage;

        /// <summary>
        /// Gets or sets NoteMessage.
        /// </summary>
        public string NoteMessage
        {
            get
            {
                return _noteMessage;
            }
            set
            {
                Set(() => NoteMessage, ref _noteMessage, value);
            }
        }

        /// <summary>
        /// Set in Refresh to true when at least one allotment carries a validation error that is
        /// not a warning; it is read there to choose NoteMessage.
        /// </summary>
        private bool _hasErrors;

        private RelayCommand _sendAllotmentCommand;

        /// <summary>
        /// Gets if Allotment needs to be Exported.
        /// </summary>
        public RelayCommand SendAllotmentCommand
        {
            get
            {
                // Created lazily on first access and created again after Cleanup nulls it; no
                // CanExecute is given, so the command is always enabled.
                return _sendAllotmentCommand ?? (_sendAllotmentCommand = new RelayCommand(SendAllotment));
            }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExoprtAllotmentsValidationsErrorDialogViewModel_MV"/> class.
        /// </summary>
        public ExoprtAllotmentsValidationsErrorDialogViewModel_MV() : base("Validation Errors", "Validation Errors")
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Gets header details of Payroll.
        /// </summary>
        /// <param name="clientId">The parameter contains clientId.</param>
        /// <returns>Task</returns>
        private async Task GetHeaderDetails(string clientId)
        {
            // A null or whitespace client id skips the service call, leaving the header fields
            // with whatever values they already hold.
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                // Paired with RemoveIsBusy in the finally block so the busy indicator is cleared
                // after success, cancellation or an exception.
                AddIsBusy();
                try
                {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest { ClientId = clientId };
                    // If the call is cancelled, the exception is swallowed and clientEntity stays
                    // null, so the method returns below without touching the header fields; other
                    // exceptions propagate after the finally block runs.
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // do nothing for cancellation requests
                }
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
                // An id of "01" with the name "North" gives "01 - North"; a null or empty id shows
                // only the name.
                if (!string.IsNullOrEmpty(clientEntity.AccountingCompanyId))
                {
                    AccountingCompany = clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName;
                }
                else
                {
                    AccountingCompany = clientEntity.AccountingCompanyName;
                }

                VesselCurrency = clientEntity.VesselCurrencyId;
                // A null onboard flag from the service is shown as false.
                IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
            }
        }

        /// <summary>
        /// Requests sending of the allotments and closes the dialog.
        /// </summary>
        private void SendAllotment()
        {
            // The first argument is the message and the second is the token, so only recipients
            // registered for string messages with this token receive it; the dialog then closes
            // without waiting for them.
            Messenger.Default.Send("SendAllotmentToken", "SendAllotmentToken");
            CloseAfterSave();
        }

        #endregion


        #region BaseNavigationViewModel

        /// <summary>
        /// Refreshes the View with updated data. Use it to bind data to your ViewModel.
        /// </summary>
        /// <param name="parameter">Input Parameter.</param>
        protected override async void Refresh(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> is ignored and the view keeps
            // its previous state.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {
                    string clientId = inputParameter["ClientId"] as string;
                    // The dictionary indexer throws if a key is absent, and these unboxing casts
                    // require the stored values to be DateTime.
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    string payId = inputParameter["PayId"] as string;
                    // The as cast yields null when the value is not a
                    // List<AllotmentValidationResponse>, and in that case no rows are added.
                    List<AllotmentValidationResponse> invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<AllotmentValidationResponse>;
                    CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
                    {
                        invalidAllotmentDetails.ForEach(
                            allotment =>
                            {
                                // Each response is wrapped with this dialog's NavigationContext,
                                // keeping the order of the input list.
                                CrewAllotmentValidationList.Add(new AllotmentValidationResponseViewModel(allotment, NavigationContext));
                            });
                    }

                    // For example, allotment A with one warning and allotment B with a warning and
                    // a non-warning error gives true; if every error is a warning, the result is
                    // false.
                    _hasErrors = invalidAllotmentDetails.Any(x => x.ValidationErrors.Any(y => !y.IsWarning));
                    if (_hasErrors)
                    {
                        // This note is used when at least one error blocks export, and the one
                        // below when only warnings were found.
                        NoteMessage = "There are few missing information found in the following allotments, the details will not be exported to excel. However, the records with warning will still be exported.";
                    }
                    else
                    {
                        NoteMessage = "There are missing information found in the following allotments. However, you can still send the file to the master.";
                    }

                    // The header is loaded after the list and note are set, so the grid is
                    // populated before the service call returns.
                    await Task.WhenAll(GetHeaderDetails(clientId));
                }
            }
        }

        /// <summary>
        /// Ensure resources are disposed.
        /// </summary>
        public override void Cleanup()
        {
            // The child collection's own Cleanup runs before the reference is dropped; the command
            // is nulled so a later access builds a new one, and base.Cleanup runs last.
            if (_crewAllotmentValidationList != null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }

            _sendAllotmentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
