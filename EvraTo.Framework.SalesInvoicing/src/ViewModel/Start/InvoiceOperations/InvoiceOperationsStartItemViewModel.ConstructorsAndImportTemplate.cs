/*
 * Code-behind partial for the sales invoice start screen: it builds the view model, wires
 * messenger and queue-notification handlers, and provides grid, menu, template and navigation
 * helpers. The runtime constructor builds the optional-column wrappers, then registers listeners
 * that refresh the list, memos or document counts when other screens broadcast. Queue responses
 * refresh the list for queue-related statuses and, when a batch id can be parsed, load the batch
 * result and open a summary dialog. Selecting optional columns copies them into the search request
 * and then searches or fetches extra data. Navigation requests replace the search request with one
 * built from the incoming invoice request.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Utilities.Extensions;
using EvraTo.Contracts.Custom.Accounts;
using System.Threading;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Framework.Resource.Controls;
using System.IO;
using EvraTo.Framework.Common.Model;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        #region Constructors & Destructor

        /// <summary>
        /// Design-time constructor; every step is inside the IsInDesignMode check, so at run time
        /// this overload leaves the list and search request unset.
        /// </summary>
        public InvoiceOperationsStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntitySalesInvoiceListAdditionalColumnsEnum>().Select(x => new EntitySalesInvoiceListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());

                Initialise();

                this.InitialiseContextMenu();
                SalesInvoiceList = new SalesInvoiceCollectionViewModel(NavigationContext, null, null);
                SalesInvoiceSearchRequest = new EntitySalesInvoiceSearchRequestMainViewModel(NavigationContext, Search, false);
            }
        }
        /// <summary>
        /// Runtime constructor; the wrapper list gets one entry per
        /// EntitySalesInvoiceListAdditionalColumnsEnum value, all unselected.
        /// </summary>
        public InvoiceOperationsStartItemViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntitySalesInvoiceListAdditionalColumnsEnum>().Select(x => new EntitySalesInvoiceListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
            // SetSelectedColumnsNumber only acts if SalesInvoiceSearchRequest is already non-null,
            // and the request is only assigned further down.
            SetSelectedColumnsNumber();
            SideDetailsView = new SubViewModels.InvoiceSideDetailsViewModel(context, false);
            // MVVM Light tokens route messages: a send with no token reaches the untokened
            // registration, while one sent with NavigationContext.ID reaches only the view models
            // in that context.
            Messenger.Default.Register<Common.Module.ViewModelBase.SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigation", (obj) => RefreshAsPerNavigation(obj));
            Messenger.Default.Register<SalesInvoiceHeaderWrapperViewModel>(this, (wrapper) => RefreshAfterSaveInvoice(wrapper));
            Messenger.Default.Register<SalesInvoiceHeaderWrapperViewModel>(this, "Refresh invoice list without changing search parameter", (wrapper) => RefreshInvoiceList(wrapper));
            Messenger.Default.Register<SalesInvoiceDetail>(this, "Refresh Document Count On UI Token", detail => RefreshDocumentCountOnUI(detail));
            Messenger.Default.Register<SalesInvoiceHeaderWrapperViewModel>(this, NavigationContext.ID, (wrapper) => RefreshAfterSaveInvoice(wrapper));
            // Both memo tokens lead to RefreshAfterMemoCreated, so either broadcast refreshes the
            // memo data.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", (invoiceID) => RefreshAfterMemoCreated(invoiceID));
            Messenger.Default.Register<string>(this, "Refresh Sales Invoice Memo Tab Token", (attachmentId) => RefreshAfterMemoCreated(attachmentId));
            SalesInvoiceSearchRequest = new EntitySalesInvoiceSearchRequestMainViewModel(NavigationContext, Search, false);
            // This handler runs for every queue response the notification service raises, whatever
            // its origin.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnQueueResponseReceived;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Enables the clear-filters command only once a grid reference has been captured.
        /// </summary>
        private bool CanClearFilters()
        {
            return (_dataGrid != null);
        }


        private void ClearFilters()
        {
            if (_dataGrid != null && _dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications lets the grid apply the cleared filters once on resume
                // instead of refiltering after each column.
                _dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in _dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                _dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Async void event handler: only OperationCanceledException is caught around the service
        /// call, and the busy counter is released in finally.
        /// </summary>
        private async void OnQueueResponseReceived(object sender, CustomQueueResponse queueResponse)
        {
            // The list is reloaded only while the search shows queued or missing-data invoices,
            // the statuses a queue response can change.
            if (SalesInvoiceSearchRequest != null && (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.PreviewAndQueue || SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.InvoicedButMissingData))
            {
                RefreshInvoiceList(null);
            }

            // AdditionalInformation acts only as a gate; the batch and company ids are read from
            // ResponseId.
            if (queueResponse != null && queueResponse.AdditionalInformation != null && !string.IsNullOrEmpty(queueResponse.AdditionalInformation.ToString()))
            {
                string batchID = string.Empty;
                string coyId = string.Empty;
                // Splitting on single quotes with empty entries removed must give exactly five
                // parts; for example "Batch 'B1' for 'C7' done" gives "Batch ", "B1", " for ",
                // "C7", " done", so batchID is "B1" and coyId is "C7".
                string[] splitEntries = queueResponse.ResponseId.Split(new string[] { "'" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitEntries.Count() == 5)
                {
                    batchID = splitEntries[1].Trim();
                    coyId = splitEntries[3].Trim();
                }
                if (!string.IsNullOrWhiteSpace(batchID))
                {

                    Common.Module.ViewModelBase.InvoiceTaskBatchResponseViewModel vm = new Common.Module.ViewModelBase.InvoiceTaskBatchResponseViewModel(NavigationContext);
                    // Releasing the old token before taking a new one keeps each lookup tied to a
                    // fresh cancellation token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();
                    TaskBatchSearchRequest batchSearchRequest = new TaskBatchSearchRequest();

                    batchSearchRequest.AccountingCompanyId = coyId;
                    batchSearchRequest.TaskBatchRequestId = batchID;
                    List<InvoiceTaskBatchResponse> result = new List<InvoiceTaskBatchResponse>();

                    try
                    {
                        AddIsBusy();
                        result = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceTaskBatchByCoyId(batchSearchRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // If the call was cancelled, result stays the empty list, so Entity becomes
                    // null and the dialog still opens.
                    vm.Entity = result.FirstOrDefault();
                    this.RaisePropertyChanged(() => vm.InvoiceSuccessStatus);
                    this.VMService.ModuleNavigationService.SalesInvoicing.IssueInvoiceSummaryDialog(NavigationContext, vm);
                }
            }
        }
        private void GoTORateScheduler()
        {
            this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToConfigureRateScheduleView(null);
        }
        /// <summary>
        /// Returns one large menu item when the user holds the security key, otherwise an empty
        /// list rather than null.
        /// </summary>
        private List<MenuItem> GetRateSchdeulerAction()
        {
            if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "DAC01C61-C254-4DA6-BAA7-2FE2442745AC").Permission)
            {
                return new List<MenuItem>() {
                    new MenuItem{Label="Configure Rate Schedule",ToolTip="Configure Rate Schedule",Command=this.RateSchdeulerCommand,
                        Icon="ConfigureRateScheduleGeometry", DisplaySize = DisplaySize.Large} };
            }
            else
                return new List<MenuItem>() { };
        }
        /// <summary>
        /// Saves a one-column xlsx import template chosen through a save dialog and then opens it.
        /// </summary>
        private void DownloadImportTemplate()
        {
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "Import File Template";
            // The first format argument is empty, so with an extension of ".xlsx" the filter reads
            // " Excel Files|*.xlsx".
            dialog.Filter = string.Format("{0} Excel Files|*{1}", string.Empty, provider.SupportedExtensions.First());
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    using (Stream output = dialog.OpenFile())
                    {
                        Workbook workbook = new Workbook();
                        Worksheet worksheet = workbook.Worksheets.Add();
                        // Turning history off keeps the template build from recording undo steps.
                        workbook.History.IsEnabled = false;
                        AddHeaderRow(workbook, worksheet);
                        provider.Export(workbook, output);
                    }
                }
                catch (Exception ex)
                {
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
                    // Returning here skips the final open step, so a failed export is never
                    // launched.
                    return;
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip Process.Start.
                dialog.FileName = string.Empty;
            }
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                // Passes the saved file's path to Process.Start to open it.
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes the header row: row 0 is 32 pt, about 42.67 px, and each header cell uses the
        /// style registered under "GridHeaderRowStyle".
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet)
        {
            List<string> columns = new List<string>() { "Supplier Customer Id" };
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));
            CellStyle columnStyle = null;
            // The style is added by name to this workbook and then filled in, so cells can refer
            // to it by that name.
            columnStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            columnStyle = SpreadsheetHelper.SetGridHeaderRowStyle(columnStyle);
            SetFormatForColumn(worksheet, columns.Count());
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                worksheet.Cells[0, columnIndex].SetValue(columns[columnIndex]);
                worksheet.Cells[0, columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }
        /// <summary>
        /// Formats the first columnCount columns: Arial, wrapped, locked, font 8 pt (about 10.67
        /// px) and width 60 pt (80 px).
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            ThemableFontFamily fontfamilyArial = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                worksheet.Columns[columnIndex].SetFontFamily(fontfamilyArial);
                worksheet.Columns[columnIndex].SetIsWrapped(true);
                worksheet.Columns[columnIndex].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[columnIndex].SetIsLocked(true);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
            }
        }
        /// <summary>
        /// To convert Point to Pixel
        /// </summary>
        /// <param name="point">Expect double value to convert point</param>
        /// <returns>Retun value in pixel</returns>
        private static double PointToPixelConverter(double point)
        {
            // At 96 pixels and 72 points per inch a point is 0.75 px, so 60 pt gives 60 / 0.75 =
            // 80 px.
            return point / 0.75;
        }

        private void OnBatchProcessing()
        {
            if (this.Parameter != null)
            {
                // Reads the accounting company's name and id from Parameter, cast to the company
                // preview view model, for the batch processing dialog.
                this.VMService.ModuleNavigationService.SalesInvoicing.BatchProcessingDialog(this.NavigationContext, (this.Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyName, (this.Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId);
            }
        }

        /// <summary>
        /// Copies the selected optional columns into the search request, then fetches extra column
        /// data or reruns the search.
        /// </summary>
        public void SetSelectedColumnsNumber()
        {
            if (SalesInvoiceSearchRequest != null && AdditionalColumnsWrapper != null)
            {
                if (SalesInvoiceSearchRequest.AdditionalColumnsWrapper == null)
                {
                    SalesInvoiceSearchRequest.AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper>();
                }
                // SelectedItemCount holds how many wrappers are ticked; for example, two ticked
                // columns give 2 and take the AddRange branch.
                this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();
                if (this.AdditionalColumnsWrapper.SelectedItemCount > 0)
                {
                    var selectedColumns = this.AdditionalColumnsWrapper.Where(x => x.IsSelected == true);
                    // AddRange appends to the request's existing collection; only the
                    // zero-selection branch clears it.
                    SalesInvoiceSearchRequest.AdditionalColumnsWrapper.AddRange(selectedColumns);
                }
                else
                {
                    SalesInvoiceSearchRequest.AdditionalColumnsWrapper.Clear();
                }
                // For the missing-data status the request fetches the extra column data itself
                // instead of running a full Search.
                if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.InvoicedButMissingData)
                {
                    SalesInvoiceSearchRequest.SetFetchAdditionalColumnData();
                }
                else
                {
                    Search();
                }
            }
        }
        /// <summary>
        /// Ignores a navigation request for the invoice already targeted, so repeated broadcasts
        /// don't rebuild the search.
        /// </summary>
        private void RefreshAsPerNavigation(Common.Module.ViewModelBase.SalesInvoiceRequestViewModel invoiceRequest)
        {
            if (invoiceRequest != null && invoiceRequest.InvoiceId != _invoiceIdToBeSelected)
            {
                _invoiceIdToBeSelected = invoiceRequest.InvoiceId;
                // A fresh request replaces any earlier criteria before the incoming company, dates
                // and status are applied.
                this.SalesInvoiceSearchRequest = new EntitySalesInvoiceSearchRequestMainViewModel(NavigationContext, Search, false);
                this.SalesInvoiceSearchRequest.AccountingCompanyId = invoiceRequest.AccountingCompanyId;
                // If the current ToDate falls before the requested start, ToDate becomes one year
                // after FromInvoiceDate minus a day, a window starting on the first of a month
                // ends on the last day of the month before; otherwise only FromDate is moved.
                if (this.SalesInvoiceSearchRequest != null && invoiceRequest != null && this.SalesInvoiceSearchRequest.ToDate < invoiceRequest.FromInvoiceDate)
                    this.SalesInvoiceSearchRequest.ToDate = invoiceRequest.FromInvoiceDate?.AddYears(1).AddDays(-1);
                else
                    _salesInvoiceSearchRequest.FromDate = invoiceRequest.FromInvoiceDate;
                // Status and its description are set together so the status picker shows the text
                // that matches the value.
                _salesInvoiceSearchRequest.Status = invoiceRequest.Status;
                _salesInvoiceSearchRequest.SelectedInvoiceStatusDescription = EnumsHelper.GetDescription(invoiceRequest.Status);
                // Status actions are rebuilt first so the check marks below apply to the current
                // menu items.
                this.GetStatusActions();
                if (this.InvoicingActions != null && this.InvoicingActions.Items != null && this.InvoicingActions.Items.Any())
                {
                    // Unticks every action whose label differs from the status description, then
                    // ticks the matching one.
                    this.InvoicingActions.Items.Where(x => x.Label != EnumsHelper.GetDescription(invoiceRequest.Status)).ToList().ForEach(x => x.IsChecked = false);
                    this.InvoicingActions.Items.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(invoiceRequest.Status)).IsChecked = true;
                }
                // Raised last so bindings pick up the new request once every field has been set.
                this.RaisePropertyChanged(() => SalesInvoiceSearchRequest);
            }

        }
        #endregion
    }
}
