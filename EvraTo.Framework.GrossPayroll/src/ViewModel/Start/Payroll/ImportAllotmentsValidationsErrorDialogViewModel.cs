/*
 * Hosts the allotment import validation dialog, with four tab view models (fixed, extra, add
 * extra, payment card) inside one TabCollectionViewModel. Initialise builds the tabs with the
 * fixed tab selected. Refresh reads a dictionary of client id, period dates and invalid
 * allotments, selects the tab for the lowest sheet type found, awaits the client header from the
 * payroll service, and then hands the list to the tab collection. ImportAllotment broadcasts a
 * string message through the MvvmLight messenger and closes the dialog. Cleanup disposes the tab
 * collection, each tab and the held list.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll {
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class ImportAllotmentsValidationsErrorDialogViewModel : BaseNavigationViewModel {
        #region Fields

        private ImportAddExtraAllotmentsValidationsDialogViewModel _addExtraAllotmentTab;

        private ImportExtraAllotmentsValidationsDialogViewModel _extraAllotmentTab;

        private ImportFixedAllotmentsValidationsDialogViewModel _fixedAllotmentTab;

        private ImportPaymentCardValidationsDialogViewModel _paymentCardTab;

        private List<AllotmentValidationResponse> _crewList;

        private DateTime _payPeriodStartDate;

        private DateTime _payPeriodEndDate;

        private string _payFrequency;

        private string _clientName;

        private string _accountingCompany;

        private string _vesselCurrency;

        /// <summary>
        /// Nullable, but GetHeaderDetails always stores a definite value through GetValueOrDefault,
        /// so a missing flag shows as false; it stays null only if no header was loaded.
        /// </summary>
        private bool? _isVesselOnboard;

        private TabCollectionViewModel _items;

        private RelayCommand _importAllotmentCommand;

        #endregion

        #region Properties

        public DateTime PayPeriodStartDate {
            get {
                return this._payPeriodStartDate;
            }
            set {
                Set(() => this.PayPeriodStartDate, ref this._payPeriodStartDate, value);
            }
        }

        public DateTime PayPeriodEndDate {
            get {
                return this._payPeriodEndDate;
            }
            set {
                Set(() => this.PayPeriodEndDate, ref this._payPeriodEndDate, value);
            }
        }

        public string PayFrequency {
            get {
                return _payFrequency;
            }

            set {
                Set(() => this.PayFrequency, ref _payFrequency, value);
            }
        }

        public string ClientName {
            get {
                return _clientName;
            }

            set {
                Set(() => this.ClientName, ref _clientName, value);
            }
        }

        public string AccountingCompany {
            get {
                return _accountingCompany;
            }

            set {
                Set(() => this.AccountingCompany, ref _accountingCompany, value);
            }
        }

        public string VesselCurrency {
            get {
                return _vesselCurrency;
            }

            set {
                Set(() => this.VesselCurrency, ref _vesselCurrency, value);
            }
        }

        public bool? IsVesselOnboard {
            get {
                return _isVesselOnboard;
            }

            set {
                Set(() => this.IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }

        public TabCollectionViewModel Items {
            get {
                return _items;
            }

            set {
                Set(() => this.Items, ref _items, value);
            }
        }

        /// <summary>
        /// Built without a CanExecute delegate, so the command is always enabled whatever errors
        /// the tabs show.
        /// </summary>
        public RelayCommand ImportAllotmentCommand => _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotment));

        #endregion

        #region Constructors & Destructor

        public ImportAllotmentsValidationsErrorDialogViewModel() : base("Validation Error", "Validation Errors") {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the same tab set as Initialise, then refreshes it with _crewList. The array order
        /// here is the order the tabs are given to TabCollectionViewModel.
        /// </summary>
        private void CreateItems() {
            if (this.Items != null) {
                this.Items.Cleanup();
                this.Items = null;
            }

            this._addExtraAllotmentTab = new ImportAddExtraAllotmentsValidationsDialogViewModel(this.NavigationContext);
            this._extraAllotmentTab = new ImportExtraAllotmentsValidationsDialogViewModel(this.NavigationContext);
            this._fixedAllotmentTab = new ImportFixedAllotmentsValidationsDialogViewModel(this.NavigationContext) {
                IsSelected = true
            };
            this._paymentCardTab = new ImportPaymentCardValidationsDialogViewModel(this.NavigationContext);

            this.Items = new TabCollectionViewModel(this.NavigationContext, new TabItemViewModel[] { this._fixedAllotmentTab, this._extraAllotmentTab, this._addExtraAllotmentTab, this._paymentCardTab });

            this.Items.Refresh(_crewList);
        }

        /// <summary>
        /// A blank client id skips the call and the busy marker entirely. The call uses the current
        /// cancellation token without creating a new one, and a cancelled call leaves the header
        /// properties unchanged.
        /// </summary>
        private async Task GetHeaderDetails(string clientId) {
            if (!string.IsNullOrWhiteSpace(clientId)) {
                ClientSetUpResponse clientEntity = null;
                this.AddIsBusy();

                try {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest {
                        ClientId = clientId
                    };
                    clientEntity = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) {
                }
                finally {
                    this.RemoveIsBusy();
                }

                if (clientEntity != null) {
                    this.PayFrequency = clientEntity.FrequencyDescription;
                    this.ClientName = clientEntity.ClientName;
                    // Example: id "AC1" and name "North" give "AC1 - North"; with a null or empty
                    // id only the name is shown.
                    this.AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? $"{clientEntity.AccountingCompanyId} - {clientEntity.AccountingCompanyName}" : clientEntity.AccountingCompanyName;
                    this.VesselCurrency = clientEntity.VesselCurrencyId;
                    this.IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// The same string is both the payload and the token, so only recipients registered for
        /// string messages with that token receive it; MvvmLight delivers synchronously, so they
        /// run before the dialog closes.
        /// </summary>
        private void ImportAllotment() {
            Messenger.Default.Send<string>("ImportAllotmentToken", "ImportAllotmentToken");
            this.CloseAfterSave();
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Refresh sets IsSelected on these tab fields, so they need to exist before it runs; the
        /// fixed tab starts as the selected one.
        /// </summary>
        protected override void Initialise() {
            if (this.Items != null) {
                this.Items.Cleanup();
                this.Items = null;
            }

            this._addExtraAllotmentTab = new ImportAddExtraAllotmentsValidationsDialogViewModel(this.NavigationContext);
            this._extraAllotmentTab = new ImportExtraAllotmentsValidationsDialogViewModel(this.NavigationContext);
            this._fixedAllotmentTab = new ImportFixedAllotmentsValidationsDialogViewModel(this.NavigationContext) {
                IsSelected = true
            };
            this._paymentCardTab = new ImportPaymentCardValidationsDialogViewModel(this.NavigationContext);

            this.Items = new TabCollectionViewModel(this.NavigationContext, new TabItemViewModel[] { this._fixedAllotmentTab, this._extraAllotmentTab, this._addExtraAllotmentTab, this._paymentCardTab });

            base.Initialise();
        }

        /// <summary>
        /// Precondition: the dictionary must hold all five keys, because the indexer throws
        /// KeyNotFoundException for a missing key, and the date casts throw unless the values are
        /// DateTime. ClientId and PayId use `as`, so a value of the wrong type becomes null
        /// instead.
        /// </summary>
        protected override async void Refresh(object parameter) {
            if (parameter != null && parameter is Dictionary<string, object>) {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null) {
                    string clientId = inputParameter["ClientId"] as string;
                    this.PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    this.PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    string payId = inputParameter["PayId"] as string;

                    List<AllotmentValidationResponse> invalidAllotmentDetails = inputParameter["InvalidAllotmentDetails"] as List<AllotmentValidationResponse>;
                    if (invalidAllotmentDetails != null && invalidAllotmentDetails.Any()) {
                        // Sorting by SheetType picks the sheet with the smallest enum value among
                        // the invalid rows, and that tab is selected; FirstOrDefault cannot return
                        // null here because Any was checked.
                        AllotmentSheetsEnum highLevel = invalidAllotmentDetails.OrderBy(invalidAllotment => invalidAllotment.SheetType).FirstOrDefault().SheetType;
                        switch (highLevel) {
                            case AllotmentSheetsEnum.FixedAllotment:
                                this._fixedAllotmentTab.IsSelected = true;
                                break;
                            case AllotmentSheetsEnum.ExtraAllotment:
                                this._extraAllotmentTab.IsSelected = true;
                                break;
                            case AllotmentSheetsEnum.AddExtra:
                                this._addExtraAllotmentTab.IsSelected = true;
                                break;
                            case AllotmentSheetsEnum.PaymentCard:
                                this._paymentCardTab.IsSelected = true;
                                break;
                            default:
                                break;
                        }
                    }

                    // Awaiting the header before Items.Refresh means the tabs receive the list
                    // only after the header call finishes or is cancelled; WhenAll over a single
                    // task behaves like awaiting that task.
                    await Task.WhenAll(this.GetHeaderDetails(clientId));

                    // Runs even when the list is null or empty; the Add Extra tab, for one, leaves
                    // its rows unchanged when given null.
                    this.Items.Refresh(invalidAllotmentDetails);
                }
            }
        }

        /// <summary>
        /// Items is cleaned up first, then each tab separately, even though the same tabs were
        /// handed to Items when it was built.
        /// </summary>
        public override void Cleanup() {
            if (this.Items != null) {
                this.Items.Cleanup();
                this.Items = null;
            }
            if (this._addExtraAllotmentTab != null) {
                this._addExtraAllotmentTab.Cleanup();
                this._addExtraAllotmentTab = null;
            }
            if (this._extraAllotmentTab != null) {
                this._extraAllotmentTab.Cleanup();
                this._extraAllotmentTab = null;
            }
            if (this._fixedAllotmentTab != null) {
                this._fixedAllotmentTab.Cleanup();
                this._fixedAllotmentTab = null;
            }
            if (this._paymentCardTab != null) {
                this._paymentCardTab.Cleanup();
                this._paymentCardTab = null;
            }
            if (this._crewList != null) {
                this._crewList.Clear();
                this._crewList = null;
            }
            this._importAllotmentCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
