/*
 * Shows the audit logs of the entity AR invoice header this tab is given, and lets the user export
 * or print them. The first Refresh builds an EntityARAuditCollectionViewModel from the header's
 * company ID and voucher number, and each Refresh reloads it. Export turns the grid into an xlsx
 * workbook in memory, hands it to the document service and opens the saved file. Print looks up a
 * report definition, fills its company and voucher parameters, queues it, and broadcasts the
 * request ID through the Messenger. A "RefreshEntityMemo" message reloads the logs, and Cleanup
 * unregisters that handler and drops the collection and the commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    /// <summary>
    /// Represents the Entity Invoice audit logs tab items
    /// </summary>
    public partial class EntityARInvoiceAuditTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        /// <summary>
        /// Holds the ID returned by the latest print request; PrintAsync sets it to null before
        /// each request, so a cancelled call leaves it blank and the error alert is shown.
        /// </summary>
        private string _reportRequestId;
        #region Private Variables

        private EntityARAuditCollectionViewModel _auditLogslist;

        private RelayCommand<VGridView> _clearFilterCommand, _exportCommand;

        private RelayCommand _printCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Audit logs for selected Entity Invoice
        /// </summary>
        public EntityARAuditCollectionViewModel AuditLogsList
        {
            get { return _auditLogslist; }
            // MvvmLight's Set raises the change notification only when the new reference differs
            // from the stored one.
            set { base.Set<EntityARAuditCollectionViewModel>(ref _auditLogslist, value, "AuditLogsList"); }
        }

        /// <summary>
        /// Gets the clear filter command
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            // Built on first use. Refresh raises CanExecuteChanged only if the command already
            // exists, so the enabled state follows the loaded rows.
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        /// <summary>
        /// Gets or sets the export command
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); }
        }

        /// <summary>
        /// Gets the Print command
        /// </summary>
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #endregion

        #region Constructors and Destructors      

        /// <summary>
        /// Initializes the <see cref="EntityARInvoiceAuditTabViewModel">Entity Invoice Audit Logs</see>
        /// for Design Purpose only
        /// </summary>
        public EntityARInvoiceAuditTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            // Design-time path only: it fills two sample rows so the designer has something to
            // show, and it does not register for memo messages.
            if (this.IsInDesignMode)
            {
                AuditLogsList = new EntityARAuditCollectionViewModel(this.NavigationContext, "MK03", "210001V1");               

                this.AuditLogsList.Add(new InvoiceAuditLogDetailViewModel()
                {
                    Action = "Currency Change from GBP to USD",
                    Event = "Change to",
                    LogDate = DateTime.Now.AddDays(-4),
                    LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-4)),
                    UpdatedBy = "Jane Doe",
                    UpdatorRole = "Accountant"
                });

                this.AuditLogsList.Add(new InvoiceAuditLogDetailViewModel()
                {
                    Action = "Approved from Pending state",
                    Event = "Approved",
                    LogDate = DateTime.Now.AddDays(-3),
                    LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),
                    UpdatedBy = "John Smith",
                    UpdatorRole = "Senior Accountant"
                });
            }
        }

        /// <summary>
        /// Initializes the <see cref="EntityARInvoiceAuditTabViewModel">Entity Invoice Audit Logs</see> 
        /// </summary>
        /// <param name="context">Navigation Context</param>
        public EntityARInvoiceAuditTabViewModel(INavigationContext context) : base(context, "LOGS", false)
        {
            // Any string sent with the "RefreshEntityMemo" token triggers a reload, whatever its
            // content. Cleanup must unregister with the same token and handler.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", MemoCreated);
        }
        #endregion

        #region Private Methods
        
        /// <summary>
        /// Export Entity Invoice Audit Logs Tab Data
        /// </summary>
        /// <param name="gridView">Data grid whose data is to be exported</param>
        private async void Export(VGridView gridView)
        {
            // The workbook is built from the grid, so export is allowed only when no load is
            // running and every page of the auto-paged collection has arrived; otherwise the file
            // would hold only part of the logs.
            if (AuditLogsList != null && !AuditLogsList.IsBusy && AuditLogsList.IsAllPagesLoaded)
            {
                await ExportAsync(gridView);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        /// <summary>
        /// Exports the report based on current filters
        /// </summary>
        /// <param name="dataGrid">Data grid whose data is to be exported</param>
        /// <returns>Export of report</returns>
        private async Task ExportAsync(VGridView dataGrid)
        {
            string fileName = "Entity Invoice Audit Logs Report";
            // For example, company "C1" and voucher "V9" give the sheet header "C1-Voucher No.
            // V9-Audit Logs".
            string header = Parameter.AccountingCompanyID + "-Voucher No. " + Parameter.VoucherNumber + "-Audit Logs";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // After Export the stream position is at its end; rewinding lets the download read the
            // whole workbook instead of nothing.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name gets the provider's first supported extension, such as ".xlsx",
            // appended.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy flag covers only the download call and is cleared even if that call throws.
            this.AddIsBusy();
            string path = null;
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Path stays null when the download threw or returned nothing; in that case there is
            // no success alert and no file is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
                // Starts a process for the saved file's path, so the workbook opens right after
                // the success alert.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// The grid argument is not used; clearing is enabled only while the collection holds at
        /// least one row.
        /// </summary>
        private bool CanClearFilters(VGridView dataGrid) => AuditLogsList != null && AuditLogsList.Any();

        /// <summary>
        /// A memo was added to an invoice: the audit logs, which record it, are loaded again.
        /// </summary>
        private async void MemoCreated(string message)
        {
            if (AuditLogsList != null)
            {
                // Reloads the collection from the server. If no header has been loaded yet, there
                // is no collection and the message is ignored.
                await AuditLogsList.RefreshAsync();
            }
        }

        /// <summary>
        /// Clears the filter in the <paramref name="dataGrid"/> if there is a filter else no behaviour
        /// </summary>
        /// <param name="dataGrid">Data grid whose filter is to be removed</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so that clearing each column does not refilter once
                // per column; they resume once, after every column is cleared.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }        

        /// <summary>
        /// Refreshes the Entity Invoice Audit logs tab data
        /// </summary>
        /// <param name="parameter">Selected entity invoice header</param>
        public async override void Refresh(EntityInvoiceHeader parameter)
        {
            // A null header skips loading, but the clear-filter state is still refreshed below.
            if (parameter != null)
            {
                if (AuditLogsList == null)
                {
                    // The collection is built only once; later calls reuse it with the company and
                    // voucher it was built with.
                    AuditLogsList = new EntityARAuditCollectionViewModel(this.NavigationContext, parameter.AccountingCompanyID, parameter.VoucherNumber);

                }

                await AuditLogsList.RefreshAsync();
            }

            if (_clearFilterCommand != null)
            { this.ClearFilterCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Prints the Entity AR sales invoice logs report
        /// </summary>
        private async Task PrintAsync()
        {
            ReportLight reportRequest = null;

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // If this lookup is cancelled, reportRequest stays null and the "No details found"
                // alert is shown.
                reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FinanceEntityARSalesInvoiceLogsReport), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.PDF;

                // Names are matched with Contains, so every parameter whose name includes "@CoyId"
                // or "@VoucherNo" gets its value as a one-element list.
                foreach (var parameter in reportRequest.ReportParameters)
                {
                    if (parameter.ParameterName.Contains("@CoyId"))
                    {
                        parameter.ValueToSet = new List<object>() { Parameter.AccountingCompanyID };
                    }
                    if (parameter.ParameterName.Contains("@VoucherNo"))
                    {
                        parameter.ValueToSet = new List<object>() { Parameter.VoucherNumber };
                    }
                }

                // A second busy period and a new cancellation token cover only the queue request,
                // separate from the lookup above.
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var token1 = this.CreateCurrentCancelationToken();
                _reportRequestId = null;

           

                try
                {
                    // A cancelled or empty response leaves the ID blank, which leads to the error
                    // alert below.
                    _reportRequestId = await this.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    // Success is announced before the broadcast; downloading and opening the
                    // report is left to whoever handles the message.
                    SendRequestMessenger(_reportRequestId);

                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
            }
        }

        /// <summary>
        /// Sends the ready document messenger to create report view
        /// </summary>
        /// <param name="reportRequestId">Report request id</param>
        private void SendRequestMessenger(string reportRequestId)
        {
            // Asks the receiver to open the file and show a message when the download finishes.
            CustomQueueRequest message = new CustomQueueRequest()
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            };

            // The message is sent as a new entity and tagged with this tab's navigation context
            // ID.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(message, ChangeTypes.New, this.NavigationContext.ID));
        }

        ///<inheritdocs/>
        public override void Cleanup()
        {
            // The collection is emptied before the reference is dropped, and setting the property
            // to null raises its change notification.
            if (AuditLogsList != null)
            {
                AuditLogsList.Clear();
                AuditLogsList = null;
            }

            // The commands are nulled so their getters would build new ones if they are used
            // again.
            _exportCommand = null;
            _clearFilterCommand = null;
            _printCommand = null;
            // Without this the Messenger would keep calling MemoCreated on this tab after cleanup.
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", MemoCreated);
            base.Cleanup();
        }

        #endregion

        private void Print()
        {
            // RelayCommand takes a synchronous action, so the print task is started and not
            // awaited; the busy flags inside PrintAsync show its progress.
            var task = PrintAsync();
        }
    }
}
