/*
 * Lets the user pick an office and queue the invoice comparator report as PDF or Excel, with PDF
 * as the starting choice. Initialise runs two loads side by side on one cancellation token. One is
 * the group currency, checked against the currency lookup list with "USD" as fallback. The other
 * is the office list, built from a fleet request with an "All Office" entry first. PrintCommand is
 * enabled once an office is selected, and PrintReportAsync then fetches the definition chosen by
 * IsExcel, fills the office and currency parameters, starts the request and broadcasts its id on
 * the default messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using System.Windows;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.Reports
{
    /// <summary>
    /// Class InvoiceComparatorReportViewModel.
    /// </summary>
    public class InvoiceComparatorReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The OfficeList.
        /// </summary>
        private List<LookupViewModel> _officeList;

        /// <summary>
        /// The Selected Office.
        /// </summary>
        private LookupViewModel _selectedOffice;

        /// <summary>
        /// Holds the currency code sent to the report's grpCurrency parameter. It stays null until
        /// GetGroupCurrency stores a value, so a print started before then sends null.
        /// </summary>
        private string _groupCurrency;

        /// <summary>
        /// The IsPDF.
        /// </summary>
        private bool _isPDF = true;

        /// <summary>
        /// The IsExcel.
        /// </summary>
        private bool _isExcel;

        /// <summary>
        /// The report request identifier.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// The Print Command.
        /// </summary>
        private RelayCommand _printCommand;

        /// <summary>
        /// Gets set list.
        /// </summary>
        public List<LookupViewModel> OfficeList
        {
            get
            {
                return _officeList;
            }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedOffice.
        /// </summary>
        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                // Set returns true only on an actual change, and then the command re-queries
                // CanPrint, enabling Print once an office is chosen.
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    // The command is created lazily by PrintCommand, so before its first read
                    // there is nothing to notify.
                    if (_printCommand != null)
                    {
                        _printCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets IsPDF.
        /// </summary>
        public bool IsPDF
        {
            get
            {
                return _isPDF;
            }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        /// <summary>
        /// Gets or sets IsExcel.
        /// </summary>
        public bool IsExcel
        {
            get
            {
                return _isExcel;
            }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceComparatorReportViewModel" /> class.
        /// </summary>
        public InvoiceComparatorReportViewModel() : base("Invoice Comparator Report", "Invoice Comparator Report", null)
        {
        }

        #region Commands

        /// <summary>
        /// Gets or sets PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // The command is built on first read and reused; Cleanup nulls the field, so a
                // later read builds a new one.
                return this._printCommand ?? (_printCommand = new RelayCommand(this.Print, this.CanPrint));
            }
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override async void Initialise()
        {
            // One token is created here and handed to both loads, so a single cancellation covers
            // them.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            // Both loads start before either is awaited, so they run concurrently. Initialise is
            // async void, so it returns to its caller at this first await and gives back no task.
            await Task.WhenAll(
                GetGroupCurrency(token),
                GetOfficeList(token)
                );
        }

        #endregion

        #region Private Method

        private async Task GetGroupCurrency(CancellationToken token)
        {
            // Only cancellation is caught; in that case _groupCurrency keeps its earlier value.
            try
            {
                List<Lookup> currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                // The configured group currency is used only when the lookup list is non-empty,
                // the setting is not blank, and some lookup's Identifier equals it exactly. For
                // example, a setting of "EUR" is kept if an entry has Identifier "EUR". A setting
                // with no matching entry, a blank setting or an empty list falls back to "USD".
                if (currencies != null && currencies.Any() && VMService.ModuleService.GlobalSettings != null && !String.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) && currencies.Where(x => x.Identifier == VMService.ModuleService.GlobalSettings.GroupCurrency).Any())
                {
                    _groupCurrency = VMService.ModuleService.GlobalSettings.GroupCurrency;
                }
                else
                {
                    _groupCurrency = "USD";
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// The Method theq SendRequestMessenger.
        /// </summary>
        private void SendRequestMessenger()
        {
            CustomQueueRequest request = new CustomQueueRequest();
            // The request id ties this message to the report just queued, and the success and
            // failure texts travel with it.
            request.RequestId = _reportRequestId;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "The invoice comparator report has been downloaded successfully.";
            request.FailureMessage = "The invoice comparator report has failed.";

            // The message is sent on MvvmLight's default messenger as an Add change tagged with
            // this screen's navigation context id. Receivers registered for
            // EntityChangedMessage<CustomQueueRequest> pick it up.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Add, NavigationContext.ID));
        }

        /// <summary>
        /// Event Handler for ReportCreated.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="reportResponse">CustomQueueResponse.</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null)
            {
                // Only the response whose id matches the last request this screen made raises an
                // alert; PrintReportAsync has already released its busy mark.
                if (string.Equals(reportResponse.ResponseId, _reportRequestId))
                {
                    if (reportResponse.IsSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "The invoice comparator report has been downloaded successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.ERROR, "The invoice comparator report has failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Method GetOfficeList.
        /// </summary>
        /// <returns>Async task.</returns>
        private async Task GetOfficeList(CancellationToken token)
        {
            // The busy mark is released in the finally block, so it clears on success, on
            // cancellation and on any other exception.
            this.AddIsBusy();

            List<Lookup> officeList = new List<Lookup>();
            // "All Office" goes first so it heads the list even when the fleet call is cancelled.
            // Only its Description is set.
            officeList.Add(new Lookup() { Description = "All Office" });
            try
            {
                // Offices come from a fleet lookup sent with fixed FleetTypeId and DepartmentId
                // values, and the results follow the "All Office" entry in the order returned.
                officeList.AddRange(await VMService.DataService.VesselServiceCoreAPI.GetFleetsByTypeAndDept(new GetFleetsByTypeAndDeptRequest() { FleetTypeId = "O", DepartmentId = "TECH" }, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An exception other than cancellation leaves the method after the finally block, so
            // OfficeList is not assigned in that case. After a cancellation, the list holds just
            // the "All Office" entry.
            if (officeList != null)
            {
                OfficeList = new List<LookupViewModel>(officeList.Select(x => new LookupViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Method CanPrint.
        /// </summary>
        /// <returns>bool value.</returns>
        private bool CanPrint()
        {
            // Any selected entry, including "All Office", enables printing.
            return SelectedOffice != null;
        }

        /// <summary>
        /// Method Print.
        /// </summary>
        private void Print()
        {
            // The command returns immediately while the task reports its own outcome through
            // alerts.
            _ = this.PrintReportAsync();
        }

        /// <summary>
        /// Method PrintReport.
        /// </summary>
        public async Task PrintReportAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // The id is cleared first so the finally block judges this attempt only by whether a
            // new id arrived.
            _reportRequestId = null;
            try
            {
                // IsExcel alone picks the report definition; IsPDF is not read here. With IsExcel
                // false, as at start, the non-Excel key is fetched.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? ReportMaster.INVOICE_COMPARATOR_EXCEL_REPORT.GetKeyValue() : ReportMaster.EXCEPTION_REPORT.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The format follows the same flag: IsExcel true gives EXCEL and false gives
                    // PDF.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.EXCEL : ReportExportTypes.PDF;

                    foreach (var parameters in reportRequest.ReportParameters)
                    {
                        // Names are matched by case-sensitive substring, so every parameter
                        // containing "@sOfficeId" gets the selected office's identifier.
                        if (parameters.ParameterName.Contains("@sOfficeId"))
                        {
                            parameters.ValueToSet = new List<object>() { SelectedOffice.Identifier };
                        }
                        if (parameters.ParameterName.Contains("grpCurrency"))
                        {
                            // The currency is read at print time, so it is whatever
                            // GetGroupCurrency has stored by then.
                            parameters.ValueToSet = new List<object>() { _groupCurrency };
                        }
                    }

                    // This id is what the finally block tests and what SendRequestMessenger
                    // broadcasts.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.ERROR, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Cancellation, a missing definition and an empty id all leave the id blank and
                // end in this error alert. A missing definition therefore shows two alerts.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.ERROR, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    // The queue message is sent before the success alert, and only for a non-blank
                    // id.
                    SendRequestMessenger();

                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// On Cleanup the viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OfficeList != null)
            {
                // Each office view model is cleaned up before the list is emptied and dropped.
                this.OfficeList.ForEach(x => x.Cleanup());
                this.OfficeList.Clear();
                this.OfficeList = null;
            }

            if (this.SelectedOffice != null)
            {
                // SelectedOffice is cleared through its setter while _printCommand still exists,
                // so the command is notified one last time before it is dropped.
                this.SelectedOffice.Cleanup();
                this.SelectedOffice = null;
            }

            this._printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
