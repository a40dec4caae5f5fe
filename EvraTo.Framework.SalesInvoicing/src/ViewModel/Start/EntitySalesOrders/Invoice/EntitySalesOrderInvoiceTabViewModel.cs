/*
 * Backs the invoice tab of an entity sales order preview: it lists the order's invoices and offers
 * commands to add, view, edit, print, preview and export them. Refresh takes the preview view
 * model, stores its company id and order number, loads the accounting company and the invoice list
 * concurrently, and then builds the context menu. Selection changes in the list re-evaluate the
 * selection-dependent commands through RaiseCommandChanges. A messenger registration on the
 * "RefreshSalesOrderInvoiceTab" token reloads the list when a matching order is broadcast. Cleanup
 * unregisters that handler and drops the collections, the company and most command instances.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Invoice
{
    public class EntitySalesOrderInvoiceTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Private Properties

        /// <summary>
        /// Copied from the preview parameter in Refresh. They guard the invoice load and the Excel
        /// export and form part of the export file name.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        /// <summary>
        /// Set by GetSupplierCompanyDetails and reset to null at the start of each load. Add and
        /// Edit do nothing while it or its Company is null, and Print uses Company.CmpId for the
        /// bank lookup.
        /// </summary>
        private AccCompanyDetail _accCompany;
        /// <summary>
        /// Holds the id returned by the most recent print request, read right after the request in
        /// PrintReport.
        /// </summary>
        private string _reportRequestId;
        private SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse> _invoiceList;
        private SpecialisedObservableCollection<MenuItem> _invoiceContextMenu;
        /// <summary>
        /// Command fields are created lazily by their getters. Cleanup nulls them, so a later
        /// access would build fresh instances.
        /// </summary>
        private RelayCommand<SalesOrderInvoiceDetailsResponse> _showinvoiceSummaryCommand;
        private RelayCommand _addInvoiceCommand;
        private RelayCommand _viewinvoiceSummaryCommand;
        private RelayCommand _editInvoiceCommand;
        private RelayCommand _downloadDocumentsCommand;
        private RelayCommand _printInvoiceCommand;
        private RelayCommand _previewDocumentCommand;
        private RelayCommand<VGridView> _exportExcelCommand;
        private RelayCommand _refreshCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Invoice List
        /// </summary>
        public SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse> InvoiceList
        {
            get { return _invoiceList; }
            // GetSalesOrderInvoices replaces the whole collection instead of clearing it, so the
            // selection handler is attached again to each new instance.
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        /// <summary>
        /// Invoice Context Menu Item
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> InvoiceContextMenu
        {
            get { return _invoiceContextMenu; }
            set { Set(() => InvoiceContextMenu, ref _invoiceContextMenu, value); }
        }
        /// <summary>
        /// ShowInvoiceSummaryCommand
        /// </summary>
        public RelayCommand<SalesOrderInvoiceDetailsResponse> ShowInvoiceSummaryCommand
        {
            get
            {
                // Takes the invoice as the command parameter instead of reading SelectedItem and
                // has no CanExecute, so it stays enabled; ShowInvoiceSummary ignores a null item.
                return _showinvoiceSummaryCommand ?? (_showinvoiceSummaryCommand = new RelayCommand<SalesOrderInvoiceDetailsResponse>(this.ShowInvoiceSummary));
            }
        }
        /// <summary>
        /// AddInvoiceCommand
        /// </summary>
        public RelayCommand AddInvoiceCommand
        {
            get
            {
                // Enabled by the order status check in CanAddInvoiceForSalesOrder. Refresh raises
                // CanExecuteChanged after loading so the button follows the current order.
                return _addInvoiceCommand ?? (_addInvoiceCommand = new RelayCommand(AddInvoiceForSalesOrder, CanAddInvoiceForSalesOrder));
            }
        }
        /// <summary>
        /// ViewinvoiceSummaryCommand
        /// </summary>
        public RelayCommand ViewInvoiceSummaryCommand
        {
            get
            {
                return _viewinvoiceSummaryCommand ?? (_viewinvoiceSummaryCommand = new RelayCommand(ViewInvoiceSummary, CanViewinvoiceSummary));
            }
        }
        /// <summary>
        /// EditInvoiceCommand
        /// </summary>
        public RelayCommand EditInvoiceCommand
        {
            get
            {
                return _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand(EditInvoiceForSalesOrder, CanEditInvoiceForSalesOrder));
            }
        }
        /// <summary>
        /// DownloadDocumentsCommand
        /// </summary>
        public RelayCommand DownloadDocumentsCommand
        {
            get
            {
                return _downloadDocumentsCommand ?? (_downloadDocumentsCommand = new RelayCommand(DownloadSalesInvoiceDocuments, CanDownloadSalesInvoiceDocuments));
            }
        }
        /// <summary>
        ///Print Invoice Doc command
        /// </summary>
        public RelayCommand PrintInvoiceCommand
        {
            get
            {
                // Shares CanPreviewInvoiceDocument with preview, so print is enabled only while an
                // invoice is selected.
                return _printInvoiceCommand ?? (_printInvoiceCommand = new RelayCommand(PrintInvoiceDocument, CanPreviewInvoiceDocument));
            }
        }
        /// <summary>
        ///Preview Invoice Doc command
        /// </summary>
        public RelayCommand PreviewDocumentCommand
        {
            get
            {
                return _previewDocumentCommand ?? (_previewDocumentCommand = new RelayCommand(PreviewDocumentDocument, CanPreviewInvoiceDocument));
            }
        }
        /// <summary>
        /// Export to Excel
        /// </summary>
        public RelayCommand<VGridView> ExportExcelCommand
        {
            get
            {
                // Enabled only when the grid passed in has at least one item.
                // GetSalesOrderInvoices raises CanExecuteChanged after each load.
                return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport));
            }
        }
        /// <summary>
        /// SalesInvoicing Refresh
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Reloads the invoice list only; it rebuilds neither the accounting company nor
                // the context menu.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshSalesOrderInvoices));
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Messages of type EntitySalesOrdersPreviewViewModel sent with the
        /// "RefreshSalesOrderInvoiceTab" token reach RefreshList, which filters them by company and
        /// order. Cleanup unregisters with the same token and handler.
        /// </summary>
        public EntitySalesOrderInvoiceTabViewModel(INavigationContext context)
            : base(context, "INVOICE", false)
        {
            Messenger.Default.Register<EntitySalesOrdersPreviewViewModel>(this, "RefreshSalesOrderInvoiceTab", this.RefreshList);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Visibility changes only when a preview parameter with a non-blank StageId arrives. The
        /// tab is shown only for the EntitiesSalesOrder stage. A null parameter or blank StageId
        /// leaves IsVisible as it was.
        /// </summary>
        public override void NavigateRefresh(object parameter)
        {
            var param = parameter as EntitySalesOrdersPreviewViewModel;
            if (param != null)
            {
                if (!string.IsNullOrWhiteSpace(param.StageId))
                {
                    IsVisible = param.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.EntitiesSalesOrder);
                }
            }
            base.NavigateRefresh(parameter);
        }

        /// <summary>
        /// The fields are set before the awaits because GetSalesOrderInvoices reads them. Both
        /// loads share one token and run concurrently, and Task.WhenAll waits for both before the
        /// menu is built.
        /// </summary>
        public override async void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            if (parameter != null)
            {
                this._accountingCompanyId = parameter.AccountingCompanyId;
                this._orderNumber = parameter.OrderNumber;
                CancellationToken token = GetCurrentCancellationToken();

                await Task.WhenAll(GetSupplierCompanyDetails(token), GetSalesOrderInvoices(token));

                // Must come after the list load, because InitialiseContextMenu does nothing while
                // InvoiceList is null.
                InitialiseContextMenu();

                if (_addInvoiceCommand != null)
                    _addInvoiceCommand.RaiseCanExecuteChanged();
            }
            // Runs even when the parameter is null, and only after both loads have finished.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Unregisters first so that later broadcasts no longer reach RefreshList on this
            // instance.
            Messenger.Default.Unregister<EntitySalesOrdersPreviewViewModel>(this, "RefreshSalesOrderInvoiceTab", this.RefreshList);
            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_invoiceContextMenu != null)
            {
                // Each menu item is cleaned up before the collection reference is dropped.
                foreach (var data in _invoiceContextMenu)
                {
                    data.Cleanup();
                }
                _invoiceContextMenu = null;
            }

            if (_accCompany != null)
            {
                this._accCompany = null;
            }

            this._showinvoiceSummaryCommand = null;
            this._viewinvoiceSummaryCommand = null;
            this._editInvoiceCommand = null;
            this._downloadDocumentsCommand = null;
            this._previewDocumentCommand = null;
            this._printInvoiceCommand = null;
            this._exportExcelCommand = null;
            this._refreshCommand = null;
            base.Cleanup();
        }

        #endregion

        #region Private Methods

        private async Task GetSalesOrderInvoices(CancellationToken token)
        {
            // Cleans the current list before any reload. If the ids below are blank, this cleaned
            // instance stays assigned, because InvoiceList is replaced only inside the branch.
            if (InvoiceList != null)
            {
                InvoiceList.Cleanup();
            }

            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                // Starts as an empty list. If the request is cancelled, the assignment never
                // happens, so the tab shows an empty collection rather than keeping stale rows.
                List<SalesOrderInvoiceDetailsResponse> salesOrderInvoices = new List<SalesOrderInvoiceDetailsResponse>();
                // The finally clears the busy count whether the call succeeds, is cancelled or
                // fails. Only cancellation is swallowed; other exceptions propagate after
                // RemoveIsBusy.
                AddIsBusy();
                try
                {
                    salesOrderInvoices = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesOrderInvoicesList(new SalesOrderInvoiceDetailsRequest
                    {
                        CoyId = _accountingCompanyId,
                        SalesOrderNo = _orderNumber
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }


                // A null or empty result both yield an empty collection, so InvoiceList is never
                // null after a load with valid ids.
                if (salesOrderInvoices != null && salesOrderInvoices.Any())
                {
                    InvoiceList = new SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse>(salesOrderInvoices);
                }
                else
                {
                    InvoiceList = new SpecialisedObservableCollection<SalesOrderInvoiceDetailsResponse>();
                }

                // Re-attaches the selection handler on the new collection so that view, edit,
                // preview and print re-check their CanExecute when the selection changes.
                InvoiceList.OnSelectedItemChanged += RaiseCommandChanges;
            }

            // Raised whether or not the load ran, so the export button tracks the grid's current
            // contents.
            if (_exportExcelCommand != null)
            {
                _exportExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The null checks skip commands whose getters have not yet been accessed. The add,
        /// download and export commands are not re-evaluated here.
        /// </summary>
        private void RaiseCommandChanges(SalesOrderInvoiceDetailsResponse response)
        {
            if (_viewinvoiceSummaryCommand != null)
                _viewinvoiceSummaryCommand.RaiseCanExecuteChanged();

            if (_editInvoiceCommand != null)
                _editInvoiceCommand.RaiseCanExecuteChanged();

            if (_previewDocumentCommand != null)
                _previewDocumentCommand.RaiseCanExecuteChanged();

            if (_printInvoiceCommand != null)
                _printInvoiceCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// An invoice with a null InhStatus opens the sales invoice details dialog. Any other
        /// invoice opens the AR invoice dialog, which also needs its voucher number. Nothing
        /// happens without an item or a Parameter.
        /// </summary>
        private void ShowInvoiceSummary(SalesOrderInvoiceDetailsResponse selectedItem)
        {
            if (selectedItem != null && Parameter != null)
            {
                if (selectedItem.InhStatus == null)
                {
                    VMService.ModuleNavigationService.SalesInvoicing.EntitySalesInvoiceDetailsDialog(NavigationContext, selectedItem.InvoiceId, Parameter.AccountingCompanyId, true);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, Parameter.AccountingCompanyId, selectedItem.VoucherNumber, selectedItem.InvoiceId);
                }
            }
        }

        private bool CanViewinvoiceSummary()
        {
            return InvoiceList != null && InvoiceList.SelectedItem != null;
        }

        private void ViewInvoiceSummary()
        {
            // Reads SelectedItem directly. CanViewinvoiceSummary ensures InvoiceList and a
            // selection exist before the command can run.
            SalesOrderInvoiceDetailsResponse selectedItem = InvoiceList.SelectedItem;
            if (selectedItem != null && Parameter != null)
            {
                if (selectedItem.InhStatus == null)
                {
                    VMService.ModuleNavigationService.SalesInvoicing.EntitySalesInvoiceDetailsDialog(NavigationContext, selectedItem.InvoiceId, Parameter.AccountingCompanyId, true);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, Parameter.AccountingCompanyId, selectedItem.VoucherNumber, selectedItem.InvoiceId);
                }
            }
        }

        private void InitialiseContextMenu()
        {
            if (InvoiceList != null)
            {
                // Builds a new menu on every call. Edit appears first only when the module
                // security lookup reports Permission true; View, Print and Preview are always
                // added.
                InvoiceContextMenu = new SpecialisedObservableCollection<MenuItem>();
                if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission)
                {
                    InvoiceContextMenu.Add(new MenuItem("Edit ", null, "EditGeometry", EditInvoiceCommand));
                }

                InvoiceContextMenu.Add(new MenuItem("View", null, "ViewGeometry", ViewInvoiceSummaryCommand));
                InvoiceContextMenu.Add(new MenuItem("Print", null, "PrintGeometry", PrintInvoiceCommand));
                InvoiceContextMenu.Add(new MenuItem("Preview", null, "PrintGeometry", PreviewDocumentCommand));
            }
        }

        private bool CanAddInvoiceForSalesOrder()
        {
            // Requires a non-blank StatusId that is neither the Cancelled nor the Invoiced key.
            // For example, a blank status or a status of Invoiced disables Add.
            return Parameter != null
                && !string.IsNullOrWhiteSpace(Parameter.StatusId)
                && Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.CANCELLED)
                && Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.INVOICED);
        }

        private async void AddInvoiceForSalesOrder()
        {
            // Does nothing until the accounting company and its Company have loaded. The wizard
            // receives the company's chart header id, base currency and the whole order Parameter.
            if (Parameter != null)
            {
                if (_accCompany != null && _accCompany.Company != null)
                {
                    var cmpId = _accCompany.Company != null ? _accCompany.Company.CmpId : null;
                    VMService.ModuleNavigationService.SalesInvoicing.CreateSalesInvoiceWizard(NavigationContext,
                                                                                     "Sales Invoice",
                                                                                     Parameter.AccountingCompanyId,
                                                                                     _accCompany.ChhId,
                                                                                     Parameter.AccountingCompanyName,
                                                                                     cmpId,
                                                                                     _accCompany.CoyCurr,
                                                                                     Parameter,
                                                                                     true);
                }
            }
        }

        private async Task GetSupplierCompanyDetails(CancellationToken token)
        {
            // Reset first so a cancelled or skipped lookup leaves no company from a previously
            // shown order.
            _accCompany = null;

            // Reads the company id from Parameter rather than from _accountingCompanyId.
            if (!string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId))
            {
                AddIsBusy();
                try
                {
                    _accCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(Parameter.AccountingCompanyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private bool CanEditInvoiceForSalesOrder()
        {
            // Edit needs a selected invoice whose InvoiceFinalStatus text equals the description
            // of Draft, Unconfirmed or Posted. The comparison is by description string, so any
            // other status text disables Edit.
            return InvoiceList != null
                && InvoiceList.SelectedItem != null
                && Parameter != null
                && ((InvoiceList.SelectedItem.InvoiceFinalStatus == EnumsHelper.GetDescription(SalesInvoiceStatus.Draft)
                || InvoiceList.SelectedItem.InvoiceFinalStatus == EnumsHelper.GetDescription(SalesInvoiceStatus.Unconfirmed))
                || InvoiceList.SelectedItem.InvoiceFinalStatus == EnumsHelper.GetDescription(SalesInvoiceStatus.Posted));
        }

        private async void EditInvoiceForSalesOrder()
        {
            // Does nothing while company details are missing. SelectedItem is assumed non-null
            // because CanEditInvoiceForSalesOrder checks it.
            if (_accCompany != null && _accCompany.Company != null)
            {
                // Passed to the edit tab as a normal edit, with copy and reversed-credit-note
                // flags off and the order Parameter included as summary context.
                Dictionary<string, object> inputParameter = new Dictionary<string, object>
                {
                    {"AccountingCompanyId", Parameter.AccountingCompanyId},
                    {"ChartHeaderId", _accCompany.ChhId},
                    {"InvoiceId", InvoiceList.SelectedItem.InvoiceId},
                    {"AccountingCompanyName", Parameter.AccountingCompanyName},
                    {"SupplierCompanyId", _accCompany.Company != null ? _accCompany.Company.CmpId : null},
                    {"BaseCurrency", _accCompany.CoyCurr},
                    {"IsCopyInvoice", false},
                    {"IsReversedCreditNoteEdit", false},
                    {"OrderSummaryDetails", Parameter}
                };
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToEditInvoiceTab(InvoiceList.SelectedItem.InvoiceId, Parameter.AccountingCompanyId, inputParameter);
            }
        }

        private void DownloadSalesInvoiceDocuments()
        {
        }

        private bool CanDownloadSalesInvoiceDocuments()
        {
            return InvoiceList != null && InvoiceList.SelectedItem != null;
        }

        private async void RefreshList(EntitySalesOrdersPreviewViewModel model)
        {
            // Only a broadcast whose company id and order number both match the current Parameter
            // triggers a reload. Messages about other orders are ignored. Unlike RefreshCommand,
            // it also rebuilds the context menu.
            if (model != null && Parameter != null && model.AccountingCompanyId == Parameter.AccountingCompanyId && model.OrderNumber == Parameter.OrderNumber)
            {
                CancellationToken token = GetCurrentCancellationToken();
                await GetSalesOrderInvoices(token);
                InitialiseContextMenu();
            }
        }

        /// <summary>
        /// Guards both print and preview, so both need a selected invoice.
        /// </summary>
        private bool CanPreviewInvoiceDocument()
        {
            return InvoiceList != null && InvoiceList.SelectedItem != null;
        }
        private async void PrintInvoiceDocument()
        {
            // The bank account check runs only when the selected invoice has no BankId of its own.
            if (string.IsNullOrWhiteSpace(InvoiceList.SelectedItem.BankId))
            {
                try
                {
                    AddIsBusy();
                    // Replaces the current cancellation token before the bank lookup.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    List<AccountingCompanyBankDetail> bankDetails = null;
                    if (_accCompany != null && _accCompany.Company != null)
                    {
                        GetCompanyBankDetailsRequest req = new GetCompanyBankDetailsRequest()
                        {
                            CompanyId = _accCompany.Company.CmpId,
                            IsMaskDetails = false
                        };

                        bankDetails = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);
                    }
                    // If the company has not loaded, bankDetails stays null, so the alert is shown
                    // and printing stops. The return still runs the finally, which clears the busy
                    // state.
                    if (bankDetails == null || !bankDetails.Any())
                    {
                        VMService.DialogService.Alert("No bank account information could be found for the issuing company.  This invoice should not be printed until the matter is corrected.");
                        return;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // An invoice with no InhStatus prints with the "Draft" watermark. Otherwise the user
            // is asked: Yes prints "Certified Copy", and any other close result, including No,
            // prints with an empty watermark.
            if (!InvoiceList.SelectedItem.InhStatus.HasValue)
            {
                PrintReport("Draft");
            }
            else
            {
                DialogParameters dialogParameters = new DialogParameters()
                {
                    Content = "View as certified copy?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = returnValue =>
                    {
                        // Only a returned value equal to true counts as Yes; null or false falls
                        // through to the empty watermark.
                        if (Equals(returnValue, true))
                        {
                            PrintReport("Certified Copy");
                        }
                        else
                        {
                            PrintReport(string.Empty);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }
        private void PreviewDocumentDocument()
        {
            // Preview always uses the "Draft" watermark whatever the invoice status. The request
            // is passed under the key "DocumentRequest" with the same report file name that
            // PrintReport uses.
            var data = new Dictionary<string, object>()
            {
                {"DocumentRequest",new EntityInvoiceDocumentRequest() { CoyId =Parameter.AccountingCompanyId,Watermark = "Draft",InvoiceId=InvoiceList.SelectedItem.InvoiceId,
                    ReportFileName = EnumsHelper.GetKeyValue(ReportMaster.EntitySalesInvoice)
                } }
            };
            VMService.ModuleNavigationService.SalesInvoicing.SalesInvoicePreviewDocumentView(NavigationContext, data);
        }

        /// <summary>
        /// The returned request id is stored in _reportRequestId. A cancelled request returns
        /// before the check below, so an id from an earlier print is not sent again.
        /// </summary>
        private async void PrintReport(string watermark)
        {
            // Busy is cleared in the finally on success, on cancellation and on error.
            AddIsBusy();
            var token = CreateCurrentCancelationToken();
            try
            {

                _reportRequestId = await VMService.DataService.AccountsServiceCoreAPI.PrintEntitySalesInvoiceRequest(new EntityInvoiceDocumentRequest()
                {
                    CoyId = Parameter.AccountingCompanyId,
                    Watermark = watermark,
                    InvoiceId = InvoiceList.SelectedItem.InvoiceId,
                    ReportFileName = EnumsHelper.GetKeyValue(ReportMaster.EntitySalesInvoice)
                }, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null, empty or whitespace id counts as failure and shows the error alert. Any
            // other id shows a success alert and is forwarded by SendRequestMessenger.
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

        private void SendRequestMessenger(string reportRequestId)
        {
            // Broadcasts a Modified EntityChangedMessage carrying the request id, scoped by this
            // tab's NavigationContext.ID. The flags ask for the file to be opened and a download
            // message to be shown once it is ready.
            var queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Modified, this.NavigationContext.ID));
        }

        private bool CanExport(VGridView dataGrid)
        {
            // A null grid, null Items or zero items disables export.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        private async void ExportExcel(VGridView dataGrid)
        {
            // Export runs only after Refresh has supplied both a company id and an order number.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                await ExportAsync(dataGrid);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The header names the company and order. The file name appends today's short date
            // with slashes and backslashes turned into hyphens, so a date shown as dd/MM/yyyy
            // becomes dd-MM-yyyy and can be used in a file name.
            var header = $"Entity Sales Order Invoices ({_accountingCompanyId}-{_orderNumber}) ";
            var fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream stream = new MemoryStream();
            // Only bound columns are exported, in the grid's column order.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so that the document service reads the workbook
            // from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Appends the first extension the XLSX provider reports to the file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();

            string path = null;

            try
            {
                // Any exception from the download is swallowed, so path stays null and neither the
                // success message nor the file opening happens. RemoveIsBusy below is always
                // reached because nothing escapes the catch.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
            }

            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the saved workbook with the application the system associates with its
                // file type.
                System.Diagnostics.Process.Start(path);
            }
        }

        private async void RefreshSalesOrderInvoices()
        {
            // Reloads with the current token only; the accounting company and the context menu are
            // left as they were.
            CancellationToken token = GetCurrentCancellationToken();
            await GetSalesOrderInvoices(token);
        }

        #endregion
    }
}
