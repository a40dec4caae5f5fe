/*
 * Supplies a paged, scrollable list of comparator exception invoices, along with the filter,
 * search, delete and Excel export actions a view binds to. The filter properties are the company
 * id (taken from the vessel lookup), supplier name, invoice number and office. Each time the base
 * collection asks GetItems for a page, they are copied into a request, and every returned row is
 * wrapped in a view model. Search, ClearFilters and deletion run the grid-filter callback given to
 * the constructor and call Refresh. Commands are built lazily on first read, edit and delete are
 * enabled only while a row is selected, and Cleanup releases the lookups, callback and commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using System.Diagnostics;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Helper.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// Rows are ExceptionInvoiceResponseViewModel items; paging, selection, busy counting and the
    /// cancellation token come from the base class.
    /// </summary>
    public class ComparatorExceptionDetailCollection : BaseScrollCollection<ExceptionInvoiceResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Owned by this collection: its selection callback sets CoyId, and Cleanup calls its
        /// Cleanup.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Company filter; the user does not type it, it is set from the selected vessel's
        /// accounting company, or null when there is none.
        /// </summary>
        private string _coyId;
        private string _supplierName;
        private string _invoiceNumber;
        /// <summary>
        /// Office filter; only its Identifier goes into the request, as OfficeId.
        /// </summary>
        private LookupViewModel _selectedOffice;

        /// <summary>
        /// Callback from the owner that clears the grid's column filters; it may be null, so each
        /// use is guarded.
        /// </summary>
        private Action _clearGridFilter;

        private RelayCommand _searchCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<VGridView> _exportExcelCommand;
        #endregion

        #region Properties
        public VesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }
            set
            {
                Set(() => this.VesselLookup, ref _vesselLookup, value);
            }
        }

        public string CoyId
        {
            get
            {
                return _coyId;
            }
            set
            {
                Set(() => this.CoyId, ref _coyId, value);
            }
        }

        public string SupplierName
        {
            get
            {
                return _supplierName;
            }
            set
            {
                Set(() => this.SupplierName, ref _supplierName, value);
            }
        }

        public string InvoiceNumber
        {
            get
            {
                return _invoiceNumber;
            }
            set
            {
                Set(() => this.InvoiceNumber, ref _invoiceNumber, value);
            }
        }

        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                Set(() => this.SelectedOffice, ref _selectedOffice, value);
            }
        }

        /// <summary>
        /// Search Command .
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created once on first read and reused until Cleanup drops it.
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(Search));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                // CanEditExceptionInvoice gates this command; OnSelectedItemChanged makes it
                // re-query that check.
                return _editCommand ??
                    (_editCommand = new RelayCommand(EditExceptionInvoice, CanEditExceptionInvoice));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ??
                    (_deleteCommand = new RelayCommand(DeleteExceptionInvoice, CanDeleteExceptionInvoice));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                    (_clearCommand = new RelayCommand(ClearFilters));
            }
        }

        public RelayCommand<VGridView> ExportExcelCommand
        {
            get
            {
                return _exportExcelCommand ??
                    (_exportExcelCommand = new RelayCommand<VGridView>(Export));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">
        /// NavigationContext
        /// </param>
        public ComparatorExceptionDetailCollection(Common.Services.INavigationContext context, Action clearGridFilter)
            : base(context, false)
        {
            // Selection changes in the vessel lookup arrive at VesselLookup_SelectedItemChanged,
            // which keeps CoyId in step.
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
            _clearGridFilter = clearGridFilter;
        }
        #endregion

        /// <summary>
        ///  Execute Search invoice. 
        ///  Call Web API and Get Data for perticular page.
        ///  Note - Return only one page data. Not complete collection.   
        /// </summary>
        /// <param name="request">
        /// Criteria .
        /// </param>
        /// <returns>Result data entity.</returns>
        protected override async Task<ScrollResult<List<ExceptionInvoiceResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Set on every page request; Cleanup turns it back off.
            AutoPage = true;
            PagedResponse<List<ExceptionInvoiceResponse>> result = null;


            // Criteria are read when the page is requested, so a page fetched later uses whatever
            // filters are set at that moment.
            ExceptionInvoiceRequest SearchRequest = new ExceptionInvoiceRequest
            {                 
                CoyId = this.CoyId,
                InvoiceNumber = this.InvoiceNumber,
                OfficeId = SelectedOffice != null ? SelectedOffice.Identifier : null,
                SupName = this.SupplierName
            };

            // The busy count is paired with RemoveIsBusy below. Only cancellation is caught, and
            // the indicator is lowered in finally whatever the outcome.
            AddIsBusy();
            try
            {
                // Calling Web API.
                CorePagedRequest<ExceptionInvoiceRequest> corePagedRequest = new CorePagedRequest<ExceptionInvoiceRequest>(request, SearchRequest);
                // The token passed in by the base class flows through so the call can be
                // cancelled.
                result = await VMService.DataService.PurchasingDataserviceAPI.GetExceptionInvoiceDetailPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, and a response with no Result list is treated
            // the same way; both give an empty page instead of an exception.
            if (result != null && result.Result != null)
            {
                List<ExceptionInvoiceResponseViewModel> data = result.Result.Select(x => new ExceptionInvoiceResponseViewModel(x, NavigationContext)).ToList();
                // Paging figures are passed from the server response unchanged, so the base
                // collection pages by the server's counts.
                return new ScrollResult<List<ExceptionInvoiceResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ExceptionInvoiceResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Selected entity changed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The command fields stay null until first read, so only commands already created are
            // told to re-check CanExecute.
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        #region Export Excel
        /// <summary>
        /// Entry point for ExportExcelCommand, which passes in the grid to export.
        /// </summary>
        public async void Export(VGridView grid)
        {
            await ExportExcelAsync(grid);
        }

        public async Task ExportExcelAsync(VGridView grid)
        {
            // The file name carries the current date in the user's short date format. For example,
            // "Comparator Exception 05-03-2024" followed by the provider's extension.
            string fileName = string.Format("{0} {1}", "Comparator Exception", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            string header = "Comparator Exception";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            // ExportGridHelper builds the workbook from the grid, using the given header text.
            Workbook workbook = ExportGridHelper.CreateWorkbook(grid, header, false, false);

            formatProvider.Export(workbook, stream);
            // Rewinds the stream after writing so the download service reads the file from its
            // first byte.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the file name to save under: the date-stamped name plus the
            // provider's first supported extension.
            response.Identifier = $"{fileName}{formatProvider.SupportedExtensions.First()}";

            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,
                new ProgressIndicator(), new Common.Model.CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false,
                });
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Path stays null when the download is cancelled, so the alert and Process.Start run
            // only when the service returned a non-blank path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Starting a process on a file path opens it with the program associated with its
                // extension.
                Process.Start(path);
            }
        }
        #endregion

        #region Events
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A missing item, a missing entity or a blank AccountingCompanyId each clear the
            // company filter instead of keeping the previous value.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId))
            {
                CoyId = selectedItem.Entity.AccountingCompanyId;
            }
            else
            {
                CoyId = null;
            }
        }
        #endregion
        
        #region Ribbon Methods 

        private bool CanEditExceptionInvoice()
        {
            // Shared rule for edit and delete: each is enabled only while a row is selected.
            return SelectedItem != null;
        }

        private bool CanDeleteExceptionInvoice()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Clears the vessel selection and the supplier, invoice and office filters, then the
        /// grid's column filters, and reloads the list.
        /// </summary>
        private void ClearFilters()
        {
            if (VesselLookup != null)
            {
                VesselLookup.SelectedItem = null;
            }

            SupplierName = null;
            InvoiceNumber = null;
            SelectedOffice = null;

            if (_clearGridFilter != null)
            {
                _clearGridFilter();
            }
            Refresh();
        }

        /// <summary>
        /// Search keeps the current filters; it only clears the grid's column filters and reloads,
        /// so the next GetItems sends the current criteria.
        /// </summary>
        private void Search()
        {
            if (_clearGridFilter != null)
            {
                _clearGridFilter();
            }
            Refresh();
        }

        private void EditExceptionInvoice()
        {
        }

        private void DeleteExceptionInvoice()
        {
            // DeleteInvoice runs only when the answer is exactly true; its task is not awaited, so
            // the dialog callback returns while the delete carries on.
            VMService.DialogService.Confirm(@"Are you sure you want to delete selected invoice?", (confirm) =>
            {
                if (confirm == true)
                {
                    var x = DeleteInvoice();
                }
            });

            if (_clearGridFilter != null)
            {
                _clearGridFilter();
            }
        }

        private async Task DeleteInvoice()
        {
            AddIsBusy();
            // A fresh token replaces the collection's current one before the delete call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                // SelectedItem is read here, after the user has confirmed, so the row deleted is
                // the one selected at that point.
                result = await VMService.DataService.PurchasingDataserviceAPI.DeleteComparatorExceptionInvoice(SelectedItem.Entity.IncId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                // Refresh sits in finally, so the list reloads after a cancellation as well as
                // after success; any other exception still propagates once the reload has started.
                Refresh();
            }

            // Success is reported only when the server returns true.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice deleted successfully.");
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Stops automatic paging before the lookups and commands are released.
            AutoPage = false;

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if(_selectedOffice != null)
            {
                _selectedOffice.Cleanup();
                _selectedOffice = null;
            }

            if (_clearGridFilter != null)
            {
                _clearGridFilter = null;
            }

            // Dropping the cached commands means a later read of a command property would build a
            // new one.
            _editCommand = null;
            _searchCommand = null;
            _deleteCommand = null;
            _clearCommand = null;
            _exportExcelCommand = null;

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
