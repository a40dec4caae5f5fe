/*
 * Lists, for one accounting company, the comparator invoices whose status is PO_Not_Found,
 * optionally only aged ones, as a paged scrolling collection, and offers row actions on the
 * selected invoice. GetItems builds each page request from AccountingCompanyId and
 * ShowAgedInvoiceOnly and wraps every returned detail in a row view model. Delete asks for
 * confirmation, deletes the invoice, then in parallel saves an order memo and deletes the stored
 * document, and finally refreshes the list. Edit, view, navigate, download and export hand off to
 * navigation, dialog and document services. Each async operation pairs AddIsBusy with
 * RemoveIsBusy, and every busy or selection change re-raises CanExecute so the context menu
 * enables and disables with the state.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Rows are EntityInvoiceComparatorDetailViewModel instances built from service results; the
    /// base collection drives paging through GetItems and holds Items and SelectedItem.
    /// </summary>
    public class EntityUnmatchedInvCollectionViewModel : BaseScrollCollection<EntityInvoiceComparatorDetailViewModel>
    {
        public string UmiId;
        private RelayCommand _deleteCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<EntityInvoiceComparatorDetailViewModel> _navigateOrderCommand;
        private RelayCommand<EntityInvoiceComparatorDetailViewModel> _downloadInvoiceCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _editUnmatchedCommand;
        private RelayCommand _viewOrderDetailCommand;
        /// <summary>
        /// Owner callback that receives the edited invoice id; it is left null by the parameterless
        /// constructor.
        /// </summary>
        private Action<string> _onEditComplete;
        /// <summary>
        /// Created lazily by CreateProgess; CleanupProgess detaches its ProgressComplete handler
        /// and clears it.
        /// </summary>
        private ProgressIndicator _progress;
        private bool _hasPurchasingRights;
        private List<MenuItem> _invoiceContextMenu;
        private bool _showAgedInvoiceOnly;
        private string _accountingCompanyId;

        /// <summary>
        /// Each command is created on first read and cached in its field, so the same instance is
        /// bound to the menu and reached by RaiseCommandChanges.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ??
                       (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        /// <summary>
        /// No CanExecute predicate is given, so this command is always executable.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ??
                       (_exportCommand = new RelayCommand<VGridView>(Export));

            }
        }

        public RelayCommand<EntityInvoiceComparatorDetailViewModel> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ??
                       (_navigateOrderCommand =
                           new RelayCommand<EntityInvoiceComparatorDetailViewModel>(NavigateOrder));
            }
        }

        public RelayCommand<EntityInvoiceComparatorDetailViewModel> DownloadInvoiceCommand
        {
            get
            {
                return _downloadInvoiceCommand ??
                       (_downloadInvoiceCommand =
                           new RelayCommand<EntityInvoiceComparatorDetailViewModel>(DownloadInvoice));
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ??
                       (_clearFilterCommand =
                           new RelayCommand<VGridView>(ClearFilters));
            }
        }

        public RelayCommand EditUnmatchedInvoiceCommand
        {
            get
            {
                return _editUnmatchedCommand ??
                       (_editUnmatchedCommand =
                           new RelayCommand(EditUnmatchedInvoice, CanEditUnmatchedInvoice));
            }
        }

        public RelayCommand ViewOrderDetailCommand
        {
            get
            {
                return _viewOrderDetailCommand ??
                       (_viewOrderDetailCommand =
                           new RelayCommand(ViewOrderDetail, CanViewOrderDetail));
            }
        }

        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        public List<MenuItem> InvoiceContextMenu
        {
            get { return _invoiceContextMenu; }
            set { Set(() => InvoiceContextMenu, ref _invoiceContextMenu, value); }
        }

        /// <summary>
        /// Read only when GetItems builds a request, so a change applies to the next fetched page.
        /// </summary>
        public bool ShowAgedInvoiceOnly
        {
            get { return _showAgedInvoiceOnly; }
            set { Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value); }
        }

        /// <summary>
        /// Sent with every list request and also used in the export file name and sheet header.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }


        /// <summary>
        /// Takes no navigation context and no edit callback, and builds no context menu.
        /// </summary>
        public EntityUnmatchedInvCollectionViewModel(bool enableFirstResultDefaultSelection = false) : base(enableFirstResultDefaultSelection)
        {
        }

        /// <summary>
        /// The context menu is built here, so reading the command properties inside it creates
        /// those commands at construction.
        /// </summary>
        public EntityUnmatchedInvCollectionViewModel(INavigationContext context, Action<string> onEditComplete, bool enableFirstResultDefaultSelection = false) : base(context, enableFirstResultDefaultSelection)
        {
            _onEditComplete = onEditComplete;
            AutoPage = true;
            InitialiseContextMenu();
        }

        /// <summary>
        /// Delete, edit and view predicates all read SelectedItem, so they are re-evaluated before
        /// the base handling runs.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Fetches one page; the comparator status filter is fixed to PO_Not_Found. A canceled call
        /// is swallowed and leaves result null, while other exceptions propagate to the caller.
        /// </summary>
        protected override async Task<ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>> GetItems(
            DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {

            PagedResponse<List<EntityInvoiceComparatorDetail>> result = null;

            var invoiceListRequest = new EntityComparatorInvoiceListRequest
            {
                AccountingCompanyId = _accountingCompanyId,
                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus> { EntityInvoiceComparatorStatus.PO_Not_Found }
            };

            // Only ever set to true; otherwise the request keeps its default.
            if (ShowAgedInvoiceOnly)
                invoiceListRequest.IsFetchAgedInvoices = true;

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetUnmatchedComparatorInvoiceDetails(new Framework.Common.Model.Common.CorePagedRequest<EntityComparatorInvoiceListRequest>(request, invoiceListRequest), token);
            }
            catch (OperationCanceledException) { }

            // A null response, a null list and an empty list all fall through to EmptyResult, so a
            // canceled fetch looks like an empty page; paging figures are copied from the response
            // as they are.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var accountList = result.Result.Select(x => new EntityInvoiceComparatorDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>(accountList,
                    result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }



            return ScrollResult<List<EntityInvoiceComparatorDetailViewModel>>.EmptyResult();
        }



        /// <summary>
        /// Notifications are suspended so that clearing every column's filter raises one change at
        /// ResumeNotifications rather than one per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {

                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Starts ViewInvoiceDocument without awaiting it, so the command returns at once.
        /// </summary>
        private void DownloadInvoice(EntityInvoiceComparatorDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                ViewInvoiceDocument(selectedItem);
            }
        }

        /// <summary>
        /// Releases the current cancellation token and creates a new one before downloading, the
        /// same token slot DeleteAsync resets.
        /// </summary>
        private async Task ViewInvoiceDocument(EntityInvoiceComparatorDetailViewModel selectedItem)
        {
            string documentPath = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            CreateProgess();


            try
            {
                // With a blank document id nothing is downloaded, documentPath stays null, and the
                // method ends with no alert.
                if (!string.IsNullOrWhiteSpace(selectedItem.InvoiceDocumentId))
                {
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = selectedItem.InvoiceDocumentId, EtxId = "GLAS00000176" }, null, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                
                // In finally so the busy count is decremented even when the download throws.
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // A path that the service returns but that no longer exists on disk produces an
                // error alert instead of a launch.
                if (File.Exists(documentPath))
                {
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
                }
            }

            // Detaches the progress handler and clears _progress once the download attempt is
            // finished.
            CleanupProgess();
        }

        /// <summary>
        /// Creates the indicator only when none exists, so repeated downloads never add a second
        /// ProgressComplete subscription.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// HasPurchasingRights becomes true only when a module's name equals "Purchasing" exactly;
        /// a null list gives false, and a canceled call leaves the previous value.
        /// </summary>
        public async Task GetModuleRights()
        {
            var moduletoken = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                HasPurchasingRights = moduleList!= null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing unless purchasing rights are held and both the company id and the order
        /// number are non-blank.
        /// </summary>
        private void NavigateOrder(EntityInvoiceComparatorDetailViewModel selectedItem)
        {
            if (HasPurchasingRights && selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId)
                && !string.IsNullOrWhiteSpace(selectedItem.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(selectedItem.OrderNumber, selectedItem.AccountingCompanyId);
            }

        }

        private bool GetNegationOfIsBusy()
        {
            return !IsBusy;
        }

        /// <summary>
        /// A blank id selects the first item in Items; an id with no matching row sets SelectedItem
        /// to null, e.g. "X" when no row has UmiId "X".
        /// </summary>
        public void SetSelectedItemById(string umiId)
        {
            SelectedItem = !string.IsNullOrWhiteSpace(umiId) ? Items.FirstOrDefault(x => x.UmiId == umiId):Items.FirstOrDefault();

        }

        /// <summary>
        /// The menu is left empty when Items is null; otherwise each entry's enabled state follows
        /// its command's predicate.
        /// </summary>
        private void InitialiseContextMenu()
        {
            InvoiceContextMenu = new List<MenuItem>();
            if(Items != null)
            {  
                
                InvoiceContextMenu.Add(new MenuItem { Label = "Edit", Command = EditUnmatchedInvoiceCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize =15});
                InvoiceContextMenu.Add(new MenuItem { Label = "Delete", Command =DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
                InvoiceContextMenu.Add(new MenuItem { Label = "View", Command = ViewOrderDetailCommand, Icon = new ResourceIcon("ViewGeometry"), EllipseSize = 16 });
            }
        }

        /// <summary>
        /// Skips commands that have not been created yet; the clear-filter, navigate and download
        /// commands are not re-raised here.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }

            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }

            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }

            if (_editUnmatchedCommand != null)
            {
                _editUnmatchedCommand.RaiseCanExecuteChanged();
            }

            if (_viewOrderDetailCommand != null)
            {
                _viewOrderDetailCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The selected row's UmiId is passed to the dialog under the key "InvoiceId".
        /// </summary>
        private void ViewOrderDetail()
        {
            if (CanViewOrderDetail())
            {
                Dictionary<string, object> context = new Dictionary<string, object>
                {
                    {"InvoiceId", SelectedItem.UmiId},
                };
                VMService.ModuleNavigationService.Invoicing.EntityUnmatchedViewOrderDialogView(NavigationContext,context);
            }
        }

        private bool CanViewOrderDetail()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Unlike edit and view, delete is also blocked while busy; OnIsBusyChanged re-raises it
        /// when the busy state flips.
        /// </summary>
        private bool CanDelete()
        {
            return SelectedItem != null && !SelectedItem.IsCompanyInActive && !IsBusy;
        }

        /// <summary>
        /// Deletion starts only when the dialog returns a boxed true; "No" or any other close value
        /// leaves everything unchanged. DeleteAsync is not awaited.
        /// </summary>
        private void Delete()
        {
            if (CanDelete())
            {
                var param = new DialogParameters
                {
                    Content = "Are you sure you want to delete selected invoice?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = returnValue =>
                    {
                        if (Equals(returnValue, true))
                        {
                            DeleteAsync();
                        }
                    }
                };

                VMService.DialogService.Confirm(param);
            }
        }

        /// <summary>
        /// The memo and both ids are read from SelectedItem before the first await, so a selection
        /// change during the call cannot change what is deleted or which order gets the memo.
        /// </summary>
        private async Task DeleteAsync()
        {
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.UmiId))
            {
                UpdateResponse<bool> response = null;
                UpdateResponse<EntityOrderNoteResponse> responseMemo = null;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var memo = new EntityOrderNoteRequest
                {
                    AccountingCompanyId = SelectedItem.AccountingCompanyId,
                    OrderNo = SelectedItem.OrderNumber,
                    Message = "Invoice deleted successfully.",
                    Title = OrderMemoTitle.PurchaseOrderSent.GetDescription(),
                    MemoTo = "System",
                    CategoryId = EntityOrderMemoType.EntityPurchasingModuleMemo.GetKeyValue()
                };
                var umiId = SelectedItem.UmiId;
                var invoiceDocumentId = SelectedItem.InvoiceDocumentId;

                AddIsBusy();

                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.DeleteUnmatchedPoInvoice(umiId, token);

                    if (response != null && response.OperationSuccess)
                    {
                        // Memo creation and document deletion run concurrently, and only after the
                        // invoice delete reports success; ContinueWith copies the memo response
                        // out for the check below.
                        await Task.WhenAll(
                            SaveEntityMemoOrderNoteAsync(memo, token).ContinueWith(res => { responseMemo = res.Result; }),
                            DeleteDocumentAsync(invoiceDocumentId, token));
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                  
                    RemoveIsBusy();
                }

                // A failed or canceled invoice delete shows nothing and does not refresh. On
                // success a memo failure is reported first, then the success message is shown
                // anyway, then the list reloads.
                if (response != null && response.OperationSuccess)
                {
                    if(responseMemo == null || !responseMemo.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to create memo for deleted invoice.");
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Invoice deleted successfully.");
                    Refresh();
                }
            }

        }

        /// <summary>
        /// CanDelete depends on IsBusy, so every busy change re-evaluates the commands before the
        /// base handling.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            RaiseCommandChanges();
            base.OnIsBusyChanged();
        }

        /// <summary>
        /// Does not check IsBusy, so editing stays available during other operations.
        /// </summary>
        private bool CanEditUnmatchedInvoice()
        {
            return SelectedItem != null && !SelectedItem.IsCompanyInActive;
        }

        /// <summary>
        /// RefreshWithSelection is passed so the edit view can report back the id of the invoice it
        /// changed.
        /// </summary>
        private void EditUnmatchedInvoice()
        {
            if (SelectedItem != null)
            {
                
                VMService.ModuleNavigationService.Invoicing.NavigateEntityEditUnmatchedInvoiceView(NavigationContext, SelectedItem.UmiId,RefreshWithSelection);
            }
        }

        /// <summary>
        /// Forwards the edited id to the owner, which uses it to reselect that row after its next
        /// refresh.
        /// </summary>
        private void RefreshWithSelection(string umiId)
        {
            _onEditComplete.Invoke(umiId);
        }

        /// <summary>
        /// Its own AddIsBusy/RemoveIsBusy nests inside DeleteAsync's, so the view stays busy until
        /// all work ends; a canceled call returns null, which DeleteAsync reports as a memo
        /// failure.
        /// </summary>
        private async Task<UpdateResponse<EntityOrderNoteResponse>> SaveEntityMemoOrderNoteAsync(EntityOrderNoteRequest memo, CancellationToken token)
        {
            UpdateResponse<EntityOrderNoteResponse> responseMemo = null;

            AddIsBusy();

            try
            {
                var request = new SaveEntityMemoOrderNoteRequest()
                {
                    Item = memo,
                    RefetchAfterSave = false
                };

                responseMemo =
                    await VMService.DataService.PurchasingDataserviceAPI.SaveEntityMemoOrderNote(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
               
                RemoveIsBusy();
            }

            return responseMemo;
        }

        /// <summary>
        /// Returns null when the id is blank or the call is canceled, otherwise the service's
        /// result.
        /// </summary>
        private async Task<bool?> DeleteDocumentAsync(string ettid, CancellationToken token)
        {
            bool? isDeleted = null;

            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(ettid))
                {
                    isDeleted = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(ettid, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
              
                RemoveIsBusy();
            }

            return isDeleted;
        }

        private bool CanExport(VGridView grid)
        {

            return grid != null && Items != null && Items.Any();

        }

        /// <summary>
        /// async void so the RelayCommand can call the task-returning export directly.
        /// </summary>
        private async void Export(VGridView grid)
        {

            await ExportAsync(grid);

        }

        /// <summary>
        /// Builds the workbook from the grid, saves it into memory and passes the stream to the
        /// document service for download. Any exception from the download is swallowed, leaving
        /// path null, so a failure shows no message.
        /// </summary>
        private async Task ExportAsync(VGridView grid)
        {

            // Time parts are not zero-padded; 09:05:03 becomes "9-5-3". The short-date part
            // follows the current culture, with '/' and '\' turned into '-'.
            var fileName = $"Invoice_Comparator_{AccountingCompanyId}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";

            // Title written at the top of the exported sheet.
            string header = $"INVOICE COMPARATOR ({AccountingCompanyId})";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(grid, header, false);

            formatProvider.Export(workbook, stream);
            // Rewinds to the start because Export leaves the position at the end of the written
            // data.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = stream;
            // The extension comes from the provider, e.g. company "AC1" at 09:05:03 gives
            // "Invoice_Comparator_AC1_<date> 9-5-3.xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();

            string path = null;

            try
            {

                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });

            }
            catch (Exception ex) { }
            finally
            {
               
                RemoveIsBusy();
            }

            // Only a non-blank path counts as success: an info alert is shown and the path is
            // handed to Process.Start.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Exported successfully.");
                Process.Start(path);
            }



        }

        /// <summary>
        /// Clears the menu, the progress indicator and every cached command, so a later property
        /// read would create fresh commands.
        /// </summary>
        public override void Cleanup()
        {
            if(_invoiceContextMenu != null)
            {
                _invoiceContextMenu.Clear();
                _invoiceContextMenu = null;
            }

            CleanupProgess();

            _deleteCommand = null;
            _exportCommand = null;
            _refreshCommand = null;
            _clearFilterCommand = null;
            _navigateOrderCommand = null;
            _downloadInvoiceCommand = null;
            _editUnmatchedCommand = null;
            _viewOrderDetailCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Safe to call repeatedly; it is reached from ViewInvoiceDocument, the ProgressComplete
        /// handler and Cleanup.
        /// </summary>
        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }
    }
}
