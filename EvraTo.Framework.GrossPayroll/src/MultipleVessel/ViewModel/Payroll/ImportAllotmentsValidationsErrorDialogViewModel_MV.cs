/*
 * Backs a dialog that shows allotment validation errors in three tabs (fixed, extra, add extra)
 * under a payroll client header. Initialise disposes any previous tab collection and builds new
 * tab view models, with the fixed tab selected. Refresh then reads a parameter dictionary, loads
 * the client header from the payroll service, and only after that passes the invalid allotment
 * list to the tab collection. The import command broadcasts a token message and closes the dialog.
 * Cleanup releases the tab collection, each tab, the crew list and the command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ImportAllotmentsValidationsErrorDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Properties

        #region tabs 

        /// <summary>
        /// The tabs are also kept in fields, so Cleanup can release each one separately from the
        /// collection that holds them.
        /// </summary>
        private ImportAddExtraAllotmentsValidationsDialogViewModel_MV _addExtraAllotmentTab;
        private ImportExtraAllotmentsValidationsDialogViewModel_MV _extraAllotmentTab;
        private ImportFixedAllotmentsValidationsDialogViewModel_MV _fixedAllotmentTab;
        #endregion

        #region Crew
        private List<AllotmentValidationResponse> _crewList;
        #endregion

        #region Header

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
        /// Stays null until a header loads; GetHeaderDetails then always sets true or false.
        /// </summary>
        private bool? _isVesselOnboard;
        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
        }

        #endregion

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private RelayCommand _importAllotmentCommand;
        public RelayCommand ImportAllotmentCommand
        {
            get
            {
                return _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotment));
            }
        }

        #endregion

        #region ImportAllotmentValidationErrorDialogViewModel
        /// <summary>
        /// Passes the dialog's two title strings to the base; all setup is deferred to Initialise
        /// and Refresh.
        /// </summary>
        public ImportAllotmentsValidationsErrorDialogViewModel_MV() : base("Validation Error", "Validation Errors")
        {
      
        }


        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Repeats the rebuild done in Initialise, then refreshes the new collection with _crewList
        /// rather than with a list passed in.
        /// </summary>
        private void CreateItems()
        {
            if ((Items != null))
            {
                Items.Cleanup();
                Items = null;
            }
            _addExtraAllotmentTab = new ImportAddExtraAllotmentsValidationsDialogViewModel_MV(NavigationContext);
            _extraAllotmentTab = new ImportExtraAllotmentsValidationsDialogViewModel_MV(NavigationContext);
            _fixedAllotmentTab = new ImportFixedAllotmentsValidationsDialogViewModel_MV(NavigationContext) { IsSelected = true };
            // Tab order is fixed, extra, add extra, and the fixed tab starts selected.
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {_fixedAllotmentTab,_extraAllotmentTab,_addExtraAllotmentTab});

            Items.Refresh(_crewList);
        }


        /// <summary>
        /// A null, empty or whitespace client id skips the service call, so the header properties
        /// keep their current values.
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
                    // Uses the view model's current cancellation token; if cancelled, clientEntity
                    // stays null and the header is left unchanged.
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (clientEntity != null)
                {
                    PayFrequency = clientEntity.FrequencyDescription;
                    ClientName = clientEntity.ClientName;
                    // With id "AC1" and name "North" this gives "AC1 - North"; with a null or
                    // empty id it gives just the name.
                    AccountingCompany = (!string.IsNullOrEmpty(clientEntity.AccountingCompanyId)) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName;
                    VesselCurrency = clientEntity.VesselCurrencyId;
                    // A null onboard flag from the service is shown as false.
                    IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
                }
            }

        }
        #endregion

        #region Public

        #region Possible Asynchornous Methods


        private void ImportAllotment()
        {
            // Sends a string message on the "ImportAllotmentToken" token, which reaches recipients
            // registered for string messages with that token, and then closes the dialog.
            Messenger.Default.Send("ImportAllotmentToken", "ImportAllotmentToken");
            CloseAfterSave();
        }

        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// The old collection is cleaned up before it is replaced, and the tabs are built before
        /// base.Initialise runs.
        /// </summary>
        protected override void Initialise()
        {
            if ((Items != null))
            {
                Items.Cleanup();
                Items = null;
            }
            _addExtraAllotmentTab = new ImportAddExtraAllotmentsValidationsDialogViewModel_MV(NavigationContext);
            _extraAllotmentTab = new ImportExtraAllotmentsValidationsDialogViewModel_MV(NavigationContext);
            _fixedAllotmentTab = new ImportFixedAllotmentsValidationsDialogViewModel_MV(NavigationContext) { IsSelected = true };

            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { _fixedAllotmentTab, _extraAllotmentTab, _addExtraAllotmentTab});
            base.Initialise();
        }

        /// <summary>
        /// Because this is async void, the caller cannot await it; the tabs are refreshed only
        /// after the header load has finished.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = (parameter as Dictionary<string, object>);

                if (inputParameter != null)
                {
                    // The dictionary indexer throws if any of these keys is missing, and the
                    // DateTime casts throw if the value is null or of another type.
                    var clientId = inputParameter["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    var payId = inputParameter["PayId"] as string;
                    var invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<AllotmentValidationResponse>;
                    // Task.WhenAll over a single task is the same as awaiting GetHeaderDetails
                    // directly.
                    await Task.WhenAll(GetHeaderDetails(clientId));
                    // If Initialise has not built Items, the invalid allotment details are not
                    // shown.
                    Items?.Refresh(invalidAllotmentDetails);
                }
            }
        }

        /// <summary>
        /// The tab collection is cleaned up first, then each tab, then the crew list and command,
        /// with the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (_addExtraAllotmentTab != null)
            {
                _addExtraAllotmentTab.Cleanup();
                _addExtraAllotmentTab = null;
            }
            if (_extraAllotmentTab != null)
            {
                _extraAllotmentTab.Cleanup();
                _extraAllotmentTab = null;
            }
            if (_fixedAllotmentTab != null)
            {
                _fixedAllotmentTab.Cleanup();
                _fixedAllotmentTab = null;
            }
            if (_crewList != null)
            {
                _crewList.Clear();
                _crewList = null;
            }
            _importAllotmentCommand = null;
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
