/*
 * Lets the user pick options for a consolidated customer statement report and then queues the
 * report for generation. RefreshAsync takes a search request from a parameter dictionary and sets
 * the default options. The toggle commands then switch between PDF and Excel output and between
 * base and original currency. Save starts Print, which fetches the report definition, fills its
 * named parameters from the stored request and the chosen options, submits it and keeps the
 * returned request ID. ReportCreated is subscribed in the constructor and removed in Cleanup; it
 * matches queue responses against that ID and shows success or failure.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    public class CustomerStatementReportConsolidatedDialogViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Holds the ID returned when the report is queued. ReportCreated compares each incoming
        /// response to it, so only this dialog's latest request raises an alert.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Holds the search request supplied by RefreshAsync and stays null until then. While it is
        /// null, Save is disabled and both toggle handlers do nothing.
        /// </summary>
        private SalesGroupedInvoiceConsolidatedSearchRequest _dataRequest;
        private bool _isBankDetailsVisible;
        private bool _isCommentsColumnVisible;
        private bool _isCustomerColumnVisible;
        private bool _isDaysAgedColumnVisible;
        private bool _isEnableIsExportInBaseCur;
        private bool _isExportAsPdf;
        private bool _isExportInBaseCur;
        private bool _isInvoiceTextColumnVisible;
        private bool _isInvoiceTextEnable;
        private RelayCommand<string> _currencyTypeToggleCommand;
        private RelayCommand<string> _reportTypeToggleCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Bank Details Information 
        /// </summary>
        public bool IsBankDetailsVisible
        {
            get { return _isBankDetailsVisible; }
            // Set stores the value and raises PropertyChanged only when the value differs, so
            // bound controls refresh. The other flag properties below work the same way.
            set { Set(() => IsBankDetailsVisible, ref _isBankDetailsVisible, value); }
        }

        /// <summary>
        /// Comments Column 
        /// </summary>
        public bool IsCommentsColumnVisible
        {
            get { return _isCommentsColumnVisible; }
            set { Set(() => IsCommentsColumnVisible, ref _isCommentsColumnVisible, value); }
        }

        /// <summary>
        /// Customer Column 
        /// </summary>
        public bool IsCustomerColumnVisible
        {
            get { return _isCustomerColumnVisible; }
            set { Set(() => IsCustomerColumnVisible, ref _isCustomerColumnVisible, value); }
        }


        /// <summary>
        /// Gets or sets whether the 'Days Aged' column is visible.
        /// </summary>
        public bool IsDaysAgedColumnVisible
        {
            get { return _isDaysAgedColumnVisible; }
            set { Set(() => IsDaysAgedColumnVisible, ref _isDaysAgedColumnVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether the base currency export option is enabled on the UI.
        /// </summary>
        public bool IsEnableIsExportInBaseCur
        {
            // ConfigureVisibilityAndState turns this on only when every customer row shares one
            // currency code. Otherwise the base currency choice is forced on and this stays off.
            get { return _isEnableIsExportInBaseCur; }
            set { Set(() => IsEnableIsExportInBaseCur, ref _isEnableIsExportInBaseCur, value); }
        }

        /// <summary>
        /// Gets or sets whether the report is exported as PDF.
        /// </summary>
        public bool IsExportAsPdf
        {
            get { return _isExportAsPdf; }
            set { Set(() => IsExportAsPdf, ref _isExportAsPdf, value); }
        }

        /// <summary>
        /// Gets or sets whether the report is to be exported in base currency.
        /// </summary>
        public bool IsExportInBaseCur
        {
            get { return _isExportInBaseCur; }
            set { Set(() => IsExportInBaseCur, ref _isExportInBaseCur, value); }
        }

        /// <summary>
        /// Invoice description/text column 
        /// </summary>
        public bool IsInvoiceTextColumnVisible
        {
            get { return _isInvoiceTextColumnVisible; }
            set { Set(() => IsInvoiceTextColumnVisible, ref _isInvoiceTextColumnVisible, value); }
        }

        /// <summary>
        /// Description/Text 
        /// </summary>
        public bool IsInvoiceTextEnable
        {
            get { return _isInvoiceTextEnable; }
            set { Set(() => IsInvoiceTextEnable, ref _isInvoiceTextEnable, value); }
        }

        /// <summary>
        /// Toggle Commands Configuration
        /// </summary>
        public RelayCommand<string> CurrencyTypeToggleCommand
        {
            // The command is created on first access and then cached. The string parameter is
            // converted to an integer: "1" selects base currency and any other number selects the
            // original currency. A null parameter converts to 0 and takes the else branch, and
            // non-numeric text throws.
            get { return _currencyTypeToggleCommand ?? (_currencyTypeToggleCommand = new RelayCommand<string>(CurrencyTypeToggled)); }
        }

        public RelayCommand<string> ReportTypeToggleCommand
        {
            // Works like the currency command: "1" selects the PDF layout and any other number
            // selects Excel.
            get { return _reportTypeToggleCommand ?? (_reportTypeToggleCommand = new RelayCommand<string>(ReportTypeToggled)); }
        }

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave allows execution only once a request is loaded. RaiseCommandChanges
                // re-checks it after each refresh.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        public CustomerStatementReportConsolidatedDialogViewModel() : base("Select Report Type", "Select Report Type", null)
        {
            // The handler stays subscribed for the dialog's lifetime. Cleanup removes it, and
            // until then the notification service keeps a reference to this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;

            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the content of the Current VM. Takes the search request from the passed parameter and configures the report options.
        /// </summary>
        /// <param name="parameter"> Any extra information required before data refresh.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Only a dictionary parameter replaces the stored request. A missing
                // "GroupInvoiceRequest" key throws KeyNotFoundException, and a value of another
                // type makes the as cast set _dataRequest to null.
                if (parameter is Dictionary<string, object>)
                {
                    var inputParameter = parameter as Dictionary<string, object>;
                    _dataRequest = inputParameter["GroupInvoiceRequest"] as SalesGroupedInvoiceConsolidatedSearchRequest;
                }
            }

            // With no request, the option flags keep their previous values. The command refresh
            // still runs so that Save reflects the current state.
            if (_dataRequest != null)
            {
                ConfigureVisibilityAndState();
            }
            RaiseCommandChanges();
        }

        private void ConfigureVisibilityAndState()
        {
            // Resets to the Excel layout with bank details and every column shown, discarding
            // earlier toggles.
            IsExportAsPdf = false;
            IsBankDetailsVisible = true;
            IsCommentsColumnVisible = true;
            IsDaysAgedColumnVisible = true;
            IsInvoiceTextColumnVisible = true;
            IsCustomerColumnVisible = true;

            // The number of distinct currency codes decides the currency option. For rows coded
            // USD and USD the count is 1, so the user may choose; for USD and EUR the count is 2,
            // so base currency is forced on and locked. An empty list gives a count of 0, and a
            // null list skips the check; both cases take the forced branch.
            if (_dataRequest.CustomerCurrList != null && _dataRequest.CustomerCurrList.Select(y => y.LookupCode).Distinct().ToList().Count == 1)
            {
                IsExportInBaseCur = false;
                IsEnableIsExportInBaseCur = true;
            }
            else
            {
                IsExportInBaseCur = true;
                IsEnableIsExportInBaseCur = false;
            }

            IsInvoiceTextEnable = true;
        }

        private void ReportTypeToggled(string type)
        {
            if (_dataRequest != null)
            {
                // Value 1 selects PDF and applies a fixed column set that hides comments and
                // invoice text. Any other value switches back to Excel and leaves the column flags
                // as they were.
                if (Convert.ToInt32(type) == 1)
                {
                    IsExportAsPdf = true;
                    IsBankDetailsVisible = true;
                    IsCommentsColumnVisible = false;
                    IsDaysAgedColumnVisible = true;
                    IsInvoiceTextColumnVisible = false;
                    IsCustomerColumnVisible = true;
                    IsInvoiceTextEnable = true;
                }
                else
                {
                    IsExportAsPdf = false;
                    IsInvoiceTextEnable = true;
                }
            }
        }

        private void CurrencyTypeToggled(string type)
        {
            if (_dataRequest != null)
            {
                if (Convert.ToInt32(type) == 1)
                {
                    IsExportInBaseCur = true;
                }
                else
                {
                    IsExportInBaseCur = false;
                }
            }
        }

        private int StatusInvoiceViewCategoryToInt(SalesInvoiceStatusViewCategory statusCategory)
        {
            int result = 1;
            switch (statusCategory)
            {
                case SalesInvoiceStatusViewCategory.AllValues: result = 1; break;
                case SalesInvoiceStatusViewCategory.UnPaid: result = 2; break;
                case SalesInvoiceStatusViewCategory.PostDated: result = 3; break;
                case SalesInvoiceStatusViewCategory.PartiallyReceived: result = 4; break;
                case SalesInvoiceStatusViewCategory.Overdue: result = 5; break;
            }
            return result;
        }

        private bool CanSave()
        {
            return _dataRequest != null;
        }

        public void Save()
        {
            // Starts Print without awaiting it, so Save returns once Print reaches its first
            // await.
            var taskResult = Print();
        }

        private async Task Print()
        {
            ReportLight reportRequest = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This token is used for both the definition lookup and the later queuing call.
            var token = CreateCurrentCancelationToken();
            try
            {
                // Chooses the report definition by its file name key for the PDF or Excel variant.
                // A cancelled lookup leaves reportRequest null, which ends in the "No details
                // found" alert.
                if (IsExportAsPdf)
                {
                    reportRequest =
                        await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                            EnumsHelper.GetKeyValue(ReportMaster.CustomerStatementConsolidatedPDF), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                        EnumsHelper.GetKeyValue(ReportMaster.CustomerStatementConsolidatedExcel), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placing RemoveIsBusy in finally pairs it with AddIsBusy, so the busy indicator
                // clears even when the lookup throws.
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {


                StringBuilder requestedCustomersXml = new StringBuilder();
                // Builds one CustomerStatement element per customer/currency pair, with values in
                // CDATA so that identifiers containing markup characters stay intact. A null
                // CustomerCurrList gives an empty group.
                var xmlResult = new XElement("CustomerStatementGroup",
                                    _dataRequest.CustomerCurrList == null ? null :
                                    (from cust in _dataRequest.CustomerCurrList
                                    select new XElement("CustomerStatement",
                                         new XElement("CustomerId", new XCData(cust.Identifier)),
                                         new XElement("CurId", new XCData(cust.LookupCode))
                                     ))
                                    );

                if (xmlResult != null)
                {
                    requestedCustomersXml.Append(xmlResult.ToString());
                }
                // The output format comes from the same flag that chose the definition, so the
                // format and the definition agree.
                reportRequest.ReportFormat = IsExportAsPdf ? ReportExportTypes.Pdf : ReportExportTypes.Excel;

                // Each parameter name is checked against every token by substring. A name that
                // contains more than one token ends up with the value of the last matching check.
                // Parameters that match no token keep their existing ValueToSet.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@sCoyId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.AccountingCompanyId };
                    }

                    if (reportParameter.ParameterName.Contains("@XML_CustomerCurrList"))
                    {
                        reportParameter.ValueToSet = new List<object>() { requestedCustomersXml.ToString() };
                    }

                    if (reportParameter.ParameterName.Contains("@sAccountId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.AccountCode };
                    }

                    if (reportParameter.ParameterName.Contains("@sAsAtDate"))
                    {
                        // Keeps only the date part of AsAtDate, so 14:30 on a given day becomes
                        // midnight of that day. A null date is passed as null.
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.AsAtDate == null ? (DateTime?)null : new DateTime(_dataRequest.AsAtDate.Value.Year, _dataRequest.AsAtDate.Value.Month, _dataRequest.AsAtDate.Value.Day) };
                    }

                    if (reportParameter.ParameterName.Contains("@sToDate"))
                    {
                        // The from and to date bounds are always sent as null.
                        reportParameter.ValueToSet = new List<object>() { null };
                    }

                    if (reportParameter.ParameterName.Contains("@sFromDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { null };
                    }

                    if (reportParameter.ParameterName.Contains("@sStatus"))
                    {
                        reportParameter.ValueToSet = new List<object>() { StatusInvoiceViewCategoryToInt(_dataRequest.StatusCategory) };
                    }

                    if (reportParameter.ParameterName.Contains("@sGroupByManagement"))
                    {
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.GroupByManagementOffice };
                    }

                    if (reportParameter.ParameterName.Contains("@sReceiptCur"))
                    {
                        // Here and in the text filters below, an empty string is turned into null,
                        // so the report gets null rather than "" for an unset value.
                        reportParameter.ValueToSet = new List<object>() { string.IsNullOrEmpty(_dataRequest.ReceiptCurrencyId) ? null : _dataRequest.ReceiptCurrencyId };
                    }

                    if (reportParameter.ParameterName.Contains("@sRecepitBankAcc"))
                    {
                        reportParameter.ValueToSet = new List<object>() { string.IsNullOrEmpty(_dataRequest.ReceiptBankAccount) ? null : _dataRequest.ReceiptBankAccount };
                    }
                    if (reportParameter.ParameterName.Contains("@sDisplayBeneficiary"))
                    {
                        // Passes the company's travel-type flag as a boolean.
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.CoyIsTravelType ? true : false };
                    }
                    if (reportParameter.ParameterName.Contains("@sStatementGroupId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { string.IsNullOrEmpty(_dataRequest.StatementGroupId) ? null : _dataRequest.StatementGroupId };
                    }
                    if (reportParameter.ParameterName.Contains("@sCurrency"))
                    {
                        reportParameter.ValueToSet = new List<object>() { string.IsNullOrEmpty(_dataRequest.CurrencyId) ? null : _dataRequest.CurrencyId };
                    }

                    if (reportParameter.ParameterName.Contains("@dFromAmount"))
                    {
                        // An amount bound that is not set is passed as null.
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.InvAmountFrom == null ? null : _dataRequest.InvAmountFrom };
                    }

                    if (reportParameter.ParameterName.Contains("@dToAmount"))
                    {
                        reportParameter.ValueToSet = new List<object>() { _dataRequest.InvAmountTo == null ? null : _dataRequest.InvAmountTo };
                    }
                    if (reportParameter.ParameterName.Contains("@sInvoice"))
                    {
                        reportParameter.ValueToSet = new List<object>() { string.IsNullOrEmpty(_dataRequest.InvoiceNumber) ? null : _dataRequest.InvoiceNumber };
                    }
                    // Unlike the other checks, this token has no @ prefix. It carries the base
                    // currency choice made in the dialog.
                    if (reportParameter.ParameterName.Contains("IsShowAmountInBaseCur"))
                    {
                        reportParameter.ValueToSet = new List<object>() { IsExportInBaseCur };
                    }
                }

                AddIsBusy();
                try
                {
                    // The returned ID is stored in the field so that ReportCreated can match the
                    // later queue response.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null, empty or whitespace ID is treated as failure and shown as an error.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
        }

        private void SendRequestMessenger(string reportRequestId)
        {
            var request = new CustomQueueRequest
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
 
            };
        }

        #region Report Generation Actions

        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Every queue response from the notification service arrives here, and responses with
            // another ID are ignored.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId)
            {
                // Success also needs the file at FilePath to exist, so a success flag with a
                // missing file is reported as a failure.
                if (reportGenerationMessage.IsSuccess && File.Exists(reportGenerationMessage.FilePath))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report generated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to generate report.");
                }
            }
        }
        #endregion

        public override void RaiseCommandChanges()
        {
            // Re-checks CanSave so the save button follows whether a request is loaded, then lets
            // the base class refresh its own commands.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Drops the cached commands and the request, then unsubscribes from queue responses.
            // Reading a command property afterwards creates a new command, but with _dataRequest
            // null, Save stays disabled until RefreshAsync supplies a request again.
            _currencyTypeToggleCommand = null;
            _reportTypeToggleCommand = null;
            _saveCommand = null;
            _dataRequest = null;
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            base.Cleanup();
        }

        #endregion
    }
}
