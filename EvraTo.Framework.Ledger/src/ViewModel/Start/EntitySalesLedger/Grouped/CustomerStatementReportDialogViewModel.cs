/*
 * Runs a dialog that gathers customer statement report options for a group invoice search and
 * submits a request to generate the report. RefreshAsync takes the search request from a
 * navigation parameter dictionary, creates a new parameter view model and sets default
 * column-visibility and currency flags on it. The two toggle commands then change those flags as
 * the user picks the report format and currency. Save sends the stored request and the parameter
 * entity to the accounts service; when an id comes back, it broadcasts two messenger messages and
 * closes the dialog. Save can run only after RefreshAsync has stored a request and the parameter
 * object exposes an Entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DSC = EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    /// <summary>
    /// Holds the search request and the report parameter object between RefreshAsync and Save, and
    /// uses the toggle commands to edit that parameter object.
    /// </summary>
    public class CustomerStatementReportDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Replaced with a new instance each time RefreshAsync runs with a non-null request, so
        /// earlier toggle choices do not carry over.
        /// </summary>
        private CustomerStatementReportParameterViewModel _customerStatementReportParameter;
        /// <summary>
        /// True only when every customer currency in the request shares one lookup code, which is
        /// the only case where a choice between base and customer currency is offered.
        /// </summary>
        private bool _isEnableIsExportInBaseCur;
        private bool _isTravelCompany;
        /// <summary>
        /// Read from the "GroupInvoiceRequest" entry of the navigation parameter, and kept if a
        /// later refresh passes null or a non-dictionary value.
        /// </summary>
        private DSC.SalesLedgerInvoiceSearchRequest _dataRequest;
        private bool _isInvoiceTextEnable;

        private RelayCommand _saveCommand;

        public CustomerStatementReportParameterViewModel CustomerStatementReportParameter
        {
            get
            {
                return _customerStatementReportParameter;
            }
            set
            {
                Set(() => CustomerStatementReportParameter, ref _customerStatementReportParameter, value);
            }
        }

        public bool IsEnableIsExportInBaseCur
        {
            get
            {
                return _isEnableIsExportInBaseCur;
            }
            set
            {
                Set(() => IsEnableIsExportInBaseCur, ref _isEnableIsExportInBaseCur, value);
            }
        }

        public bool IsTravelCompany
        {
            get
            {
                return _isTravelCompany;
            }
            set
            {
                Set(() => IsTravelCompany, ref _isTravelCompany, value);
            }
        }

        public bool IsInvoiceTextEnable
        {
            get
            {
                return _isInvoiceTextEnable;
            }
            set
            {
                Set(() => IsInvoiceTextEnable, ref _isInvoiceTextEnable, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily with CanSave as its guard; RaiseCommandChanges asks it to
                // re-evaluate once RefreshAsync has filled in the request.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand<string> _currencyTypeToggleCommand;
        public RelayCommand<string> CurrencyTypeToggleCommand
        {
            get
            {
                return _currencyTypeToggleCommand ?? (_currencyTypeToggleCommand = new RelayCommand<string>(CurrencyTypeToggled));
            }
        }

        private RelayCommand<string> _reportTypeToggleCommand;

        public RelayCommand<string> ReportTypeToggleCommand
        {
            get
            {
                return _reportTypeToggleCommand ?? (_reportTypeToggleCommand = new RelayCommand<string>(ReportTypeToggled));
            }
        }

        /// <summary>
        /// At run time the parameter object stays null until RefreshAsync, so both toggles do
        /// nothing and Save is disabled until then; the design-mode branch only supplies sample
        /// values for the designer.
        /// </summary>
        public CustomerStatementReportDialogViewModel() : base("Select Report Type", "Select Report Type", null)
        {
            if (IsInDesignMode)
            {
                CustomerStatementReportParameter = new CustomerStatementReportParameterViewModel(this.NavigationContext);
                CustomerStatementReportParameter.IsExportAsPdf = false;
                CustomerStatementReportParameter.IsExportInBaseCur = true;
                CustomerStatementReportParameter.IsBankDetailsVisible = true;
                CustomerStatementReportParameter.IsCommentsColumnVisible = true;
                CustomerStatementReportParameter.IsDaysAgedColumnVisible = true;
                CustomerStatementReportParameter.IsInvoiceTextColumnVisible = true;
                CustomerStatementReportParameter.IsTravelDateColumnVisible = true;
                CustomerStatementReportParameter.IsCustomerColumnVisible = true;
                CustomerStatementReportParameter.IsApInvoiceStatusVisible = true;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var inputParameter = parameter as Dictionary<string, object>;
                    // A dictionary without this key makes the indexer throw, and a value of
                    // another type becomes null through "as", which skips the setup block below.
                    _dataRequest = inputParameter["GroupInvoiceRequest"] as DSC.SalesLedgerInvoiceSearchRequest;
                }
            }

            if(_dataRequest != null)
            {
                //When user selects Group Invoice option, determine value of IsTravelCompany flag.
                //It will be used to determine if Beneficiary & ClientReference part of Statement, and if true, those columns should be enabled on Report.
                IsTravelCompany = _dataRequest.CoyIsTravelType;

                //Initialize CustomerStatementReportParameter object, and set values for all the flags
                CustomerStatementReportParameter = new CustomerStatementReportParameterViewModel(this.NavigationContext, false);

                // These defaults describe the non-PDF layout with all optional columns shown;
                // ReportTypeToggled hides several of them when PDF is chosen.
                CustomerStatementReportParameter.IsExportAsPdf = false;
                CustomerStatementReportParameter.IsBankDetailsVisible = true;
                CustomerStatementReportParameter.IsCommentsColumnVisible = true;
                CustomerStatementReportParameter.IsDaysAgedColumnVisible = true;
                CustomerStatementReportParameter.IsInvoiceTextColumnVisible = true;
                CustomerStatementReportParameter.IsTravelDateColumnVisible = true;
                CustomerStatementReportParameter.IsCustomerColumnVisible = true;
                CustomerStatementReportParameter.IsApInvoiceStatusVisible = true;

                // For companies that are not travel type these two fields are not set here, so
                // they keep whatever the new parameter object starts with.
                if (IsTravelCompany)
                {
                    CustomerStatementReportParameter.IsBeneficiaryFieldVisible = true;
                    CustomerStatementReportParameter.IsClientReferenceFieldVisible = true;
                }

                // For example, lookup codes GBP and GBP give one distinct code, so export starts
                // in customer currency and the base-currency option is enabled. GBP and EUR give
                // two codes, and a null or empty list gives none; all of these force base currency
                // and disable the option.
                if (_dataRequest?.CustomerCurrList != null && _dataRequest.CustomerCurrList.Select(y => y.LookupCode).Distinct().ToList().Count == 1)
                {
                    CustomerStatementReportParameter.IsExportInBaseCur = false;
                    IsEnableIsExportInBaseCur = true;
                }
                else
                {
                    CustomerStatementReportParameter.IsExportInBaseCur = true; // default export is in base currency
                    IsEnableIsExportInBaseCur = false;
                }

                IsInvoiceTextEnable = true;
            }
            // Runs even when no request was found, so the Save command re-checks CanSave in every
            // case.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The string comes from the view and is parsed with Convert.ToInt32: "1" selects the PDF
        /// layout and any other number selects the non-PDF one. A null string converts to 0, and
        /// text that is not a number throws.
        /// </summary>
        private void ReportTypeToggled(string type)
        {
            if (CustomerStatementReportParameter != null)
            {
                if (Convert.ToInt32(type) == 1)
                {
                    CustomerStatementReportParameter.IsExportAsPdf = true;
                    CustomerStatementReportParameter.IsBankDetailsVisible = true;
                    CustomerStatementReportParameter.IsCommentsColumnVisible = false;
                    CustomerStatementReportParameter.IsDaysAgedColumnVisible = true;
                    CustomerStatementReportParameter.IsInvoiceTextColumnVisible = false;
                    CustomerStatementReportParameter.IsTravelDateColumnVisible = false;
                    CustomerStatementReportParameter.IsCustomerColumnVisible = true;
                    CustomerStatementReportParameter.IsApInvoiceStatusVisible = true;

                    // Only the client reference field is hidden for travel companies, while the
                    // beneficiary field is left as it was. The non-PDF branch below does not
                    // restore any column hidden here; only a new RefreshAsync resets them.
                    if (IsTravelCompany)
                    {
                        CustomerStatementReportParameter.IsClientReferenceFieldVisible = false;
                    }

                    // In the PDF layout the invoice text option stays enabled only for the "MARC"
                    // accounting company; for any other company, or when no request is stored, it
                    // is disabled.
                    if (_dataRequest != null && _dataRequest.AccountingCompanyId == "MARC")
                    {
                        IsInvoiceTextEnable = true;
                    }
                    else
                    {
                        IsInvoiceTextEnable = false;
                    }
                }
                else
                {
                    CustomerStatementReportParameter.IsExportAsPdf = false;
                    IsInvoiceTextEnable = true;
                }
            }
        }

        /// <summary>
        /// "1" selects export in base currency and any other number selects customer currency.
        /// IsEnableIsExportInBaseCur is not checked here.
        /// </summary>
        private void CurrencyTypeToggled(string type)
        {
            if (CustomerStatementReportParameter != null)
            {
                if (Convert.ToInt32(type) == 1)
                {
                    CustomerStatementReportParameter.IsExportInBaseCur = true;
                }
                else
                {
                    CustomerStatementReportParameter.IsExportInBaseCur = false;
                }
            }
        }

        /// <summary>
        /// Needs a stored request from RefreshAsync and a parameter object whose Entity is set; the
        /// Entity is sent as the report request in Save.
        /// </summary>
        private bool CanSave()
        {
            return CustomerStatementReportParameter != null && CustomerStatementReportParameter.Entity != null && _dataRequest != null;
        }

        private async void Save()
        {
            // Any earlier token is released before a new one is created, so each call works with
            // its own cancellation token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                var _reportRequestId = await VMService.DataService.AccountsServiceCoreAPI.GenerateCutomerStatementReport(new CustomerStatementReportCombinedRequest
                {
                    DataRequest = _dataRequest,
                    CustomerStatementReportRequest = CustomerStatementReportParameter.Entity,
                }, cancelToken);

                // A blank or whitespace id counts as failure: a warning is shown and the dialog
                // stays open so the user can try again.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "A request for generating report has been initiated.");
                    //Send message that tells SL that Report has been initiated
                    Messenger.Default.Send(_reportRequestId, "SetReportRequestIdToken");
                    //Send message that report has been initiated
                    SendRequestMessenger(_reportRequestId);

                    // The dialog closes only after both messages have been sent, so listeners
                    // receive the id before the dialog goes away.
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "The request could not be completed. Please try again.");
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Placed after the try block so the busy count drops after success, after an empty id,
            // and after cancellation.
            RemoveIsBusy();
        }

        /// <summary>
        /// Wraps the report id in a queue request that asks for the downloaded file to be opened
        /// and a message to be shown, then broadcasts it as a Save change tagged with this dialog's
        /// navigation context id.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = reportRequestId;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.ShowFileDownloadedMessage = true;
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Save, this.NavigationContext.ID));
        }

        public override void RaiseCommandChanges()
        {
            // The null check covers the case where the view never read SaveCommand, so there is
            // nothing to notify.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter object is cleaned up before the reference is cleared, and base.Cleanup
        /// runs last, after every field of this class is released.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (_customerStatementReportParameter != null)
            {
                _customerStatementReportParameter.Cleanup();
                _customerStatementReportParameter = null;
            }

            if (_dataRequest != null)
            {
                _dataRequest = null;
            }

            if (_currencyTypeToggleCommand != null)
            {
                _currencyTypeToggleCommand = null;
            }

            if (_reportTypeToggleCommand != null)
            {
                _reportTypeToggleCommand = null;
            }

            base.Cleanup();
        }
    }
}
