/*
 * Shows the bulk-adjustment rows that failed import validation, under a header of pay period and
 * client details. Refresh reads a parameter dictionary, loads a pay scale item, wraps each invalid
 * row in a row view model labelled with that item's name, then awaits the client header lookup and
 * calls SetStartMarkDirty on every row. The import command broadcasts a messenger notification and
 * closes the view. Cleanup releases the rows and drops the cached command so a later access builds
 * a new one.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ImportBulkAdjustmentVallidationViewModel : BaseNavigationViewModel
    {

        #region Fields

        private DateTime _payPeriodStartDate;
        private DateTime _payPeriodEndDate;
        private string _payFrequency;
        private string _clientName;
        private string _accountingCompany;
        private string _vesselCurrency;
        private bool? _isVesselOnboard;
        /// <summary>
        /// Rebuilt from scratch on every Refresh and set to null by Cleanup, so bindings can see
        /// null before the first Refresh or after cleanup.
        /// </summary>
        private SpecialisedObservableCollection<BulkAdjustmentExcelDetailsViewModel> _crewAdjustmentValidationList;
        private string _noteMessage;
        private RelayCommand _importAdjustmentCommand;
        #endregion

        #region Properties
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }

        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); }
        }

        public string PayFrequency
        {
            get { return _payFrequency; }
            set { Set(() => PayFrequency, ref _payFrequency, value); }
        }

        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        public string AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }

        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
        }

        public SpecialisedObservableCollection<BulkAdjustmentExcelDetailsViewModel> CrewAdjustmentValidationList
        {
            get { return _crewAdjustmentValidationList; }
            set { Set(() => CrewAdjustmentValidationList, ref _crewAdjustmentValidationList, value); }
        }

        public string NoteMessage
        {
            get { return _noteMessage; }
            set { Set(() => NoteMessage, ref _noteMessage, value); }
        }

        public RelayCommand ImportAdjustmentCommand
        {
            // Built on first access and cached; Cleanup clears the field, so the next read creates
            // a fresh command.
            get { return _importAdjustmentCommand ?? (_importAdjustmentCommand = new RelayCommand(ImportBulkAdjustments)); }
        }
        #endregion

        #region ctor
        public ImportBulkAdjustmentVallidationViewModel() : base("Validation Errors", "Validation Errors", null)
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// The dictionary must hold the keys "ClientId", "PayRollPeriodStartDate",
        /// "PayRollPeriodEndDate", "PayId", "PsnId" and "InvalidAdjustmentDetails": the indexer
        /// throws KeyNotFoundException for a missing key, and the DateTime casts throw if the value
        /// is null or another type.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter is not null && inputParameter != null)
                {
                    var clientId = inputParameter["ClientId"] as string;
                    this.PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    this.PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];

                    var payId = inputParameter["PayId"] as string;
                    var psnId = inputParameter["PsnId"] as string;

                    // The pay scale item is looked up by the "PsnId" value, and its Name becomes
                    // the AdjustmentType of every row added below.
                    var payScaleItemDetail = await this.VMService.DataService.GrossPayrollServiceCoreAPI
                        .GetPayscaleItemDetailById(psnId, this.GetCurrentCancellationToken());
                    PayScaleItemDetail payScaleItem = null;
                    payScaleItem = payScaleItemDetail;


                    List<BulkAdjustmentExcelDetails> invalidAllotmentDetails = inputParameter["InvalidAdjustmentDetails"] as List<BulkAdjustmentExcelDetails>;
                    // Always a new empty collection, so a null or empty "InvalidAdjustmentDetails"
                    // entry leaves an empty grid rather than rows from a previous Refresh.
                    CrewAdjustmentValidationList = new SpecialisedObservableCollection<BulkAdjustmentExcelDetailsViewModel>();
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
                    {
                        invalidAllotmentDetails.ForEach(allotment =>
                        {
                            // The false argument and the shared NavigationContext are passed
                            // unchanged to each row view model; AdjustmentType is set through the
                            // object initializer after construction.
                            CrewAdjustmentValidationList.Add(new BulkAdjustmentExcelDetailsViewModel(allotment, NavigationContext, false)
                            {
                                AdjustmentType = payScaleItem.Name
                            });
                        });
                    }
                    NoteMessage = "There were errors while importing the adjustment(s) for the following crew(s), therefore, adjustment(s) for these crew(s) will not be imported.";
                    // WhenAll over a single task simply awaits it, so the header fields are filled
                    // only after all rows have been added.
                    await Task.WhenAll(GetHeaderDetails(clientId));
                    // Runs over a snapshot of the rows taken after the header load, so every row
                    // built above gets the call.
                    CrewAdjustmentValidationList.ToList().ForEach(av => av.SetStartMarkDirty());
                }
            }
        }

        /// <summary>
        /// Does nothing for a null, empty or whitespace client id. Otherwise it fetches the client
        /// header and copies its fields onto the bound properties.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;

                // The busy counter is released in finally, so the indicator clears whether the
                // call succeeds, is cancelled or throws.
                this.AddIsBusy();
                try
                {
                    var request = new PayrollClientHeaderRequest { ClientId = clientId };
                    clientEntity = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
                // A cancelled request is swallowed and leaves clientEntity null, so the header
                // properties keep whatever values they held before.
                if (clientEntity == null)
                {
                    return;
                }
                this.PayFrequency = clientEntity.FrequencyDescription;
                this.ClientName = clientEntity.ClientName;
                // Example: id "X1" and name "Main" give "X1 - Main"; a null or empty id gives just
                // "Main".
                this.AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName;
                this.VesselCurrency = clientEntity.VesselCurrencyId;
                // A null IsVesselOnboard from the service becomes false, so after a successful
                // load the property holds true or false, never null.
                this.IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
            }
        }

        private void ImportBulkAdjustments()
        {
            // Sends the string as the message and also uses it as the token, so only recipients
            // registered for string messages with this exact token receive it. The view closes
            // straight after sending.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ImportAdjustmentToken", "ImportAdjustmentToken");
            CloseAfterSave();
        }

        #endregion
        /// <summary>
        /// Rows are cleaned before the list reference is dropped, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.CrewAdjustmentValidationList is not null)
            {
                this.CrewAdjustmentValidationList.CleanupItems();
                this.CrewAdjustmentValidationList = null;
            }
            _importAdjustmentCommand = null;
            base.Cleanup();
        }
    }
}
