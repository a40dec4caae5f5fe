/*
 * Shows the grouped sales-ledger invoice list in a dialog, with commands to clear the grid filters
 * and to export the visible grid columns to an xlsx file. Refresh reads a parameter dictionary,
 * copies the currency and the as-at flag onto the search request, builds the invoice collection
 * and subscribes to its refresh-complete event. That event re-evaluates both commands, so Export
 * becomes enabled once the grid has rows. Export builds the workbook in memory, hands it to the
 * document service for download and opens the file that comes back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    public class SalesLedgerInvoicesListDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private SalesLedgerInvoicesCollectionViewModel _salesLedgerInvoiceList ;
        public SalesLedgerInvoicesCollectionViewModel SalesLedgerInvoiceList
        {
            get { return _salesLedgerInvoiceList; }
            set { Set(() => SalesLedgerInvoiceList, ref _salesLedgerInvoiceList, value); }
        }

        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        private bool _isAsAtDateAmount;
        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set { Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value); }
        }

        private bool _isOutstandingAmountVisible;
        public bool IsOutstandingAmountVisible
        {
            get { return _isOutstandingAmountVisible; }
            set { Set(() => IsOutstandingAmountVisible, ref _isOutstandingAmountVisible, value); }
        }

        private bool _isTravelCoy;
        public bool IsTravelCoy
        {
            get { return _isTravelCoy; }
            set { Set(() => IsTravelCoy, ref _isTravelCoy, value); }
        }


        #endregion

        #region Actions

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand => _exportCommand = _exportCommand ?? (new RelayCommand<VGridView>(Export, CanExport));

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand = _clearFilterCommand ?? (new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
        #endregion

        #region Constructor
        public SalesLedgerInvoicesListDialogViewModel() : base("Invoice List", "Invoice List", null)
        {
            // In design mode the list is built from an empty request; the collection's own
            // design-mode branch then supplies random rows.
            if (IsInDesignMode)
            {
                SalesLedgerInvoiceList = new SalesLedgerInvoicesCollectionViewModel(NavigationContext, new SalesLedgerInvoiceSearchRequest());
                SalesLedgerInvoiceList.Refresh();
            }
        }
        #endregion

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The dictionary must hold GroupInvoiceRequest, BaseCurrency and IsAsAtDateAmount.
                // A missing key throws KeyNotFoundException, and the bool cast throws if
                // IsAsAtDateAmount is null or not a bool. Any other parameter type goes straight
                // to base.Refresh.
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> param = parameter as Dictionary<string, object>;

                    //Set invoice request to be passed on
                    SalesLedgerInvoiceSearchRequest _gInvRequest = param["GroupInvoiceRequest"] as SalesLedgerInvoiceSearchRequest;                    

                    
                    FunctionalCurrency = param["BaseCurrency"] as string;
                    IsAsAtDateAmount = (bool)param["IsAsAtDateAmount"];
                    
                    if (_gInvRequest != null)
                    {
                        // These are copied onto the request before the collection is built, so
                        // every page request carries them.
                        _gInvRequest.FunctionalCurrency = FunctionalCurrency;
                        _gInvRequest.IsAsAtDateAmount = IsAsAtDateAmount;

                        // Only the Void status category hides the outstanding amount; every other
                        // category shows it.
                        IsOutstandingAmountVisible = (_gInvRequest.StatusCategory == EvraTo.DataServices.Shared.Enumerations.Accounts.SalesInvoiceStatusViewCategory.Void) ? false : true;                        

                        SalesLedgerInvoiceList = new SalesLedgerInvoicesCollectionViewModel(NavigationContext, _gInvRequest);
                        // Subscribed before the first load, so the first completed load
                        // re-evaluates Export and Clear filters.
                        SalesLedgerInvoiceList.OnRefreshComplete += SalesLedgerInvoiceListOnRefresh;
                        Title = Title + " - " + _gInvRequest.AccountingCompanyId;
                        IsTravelCoy = _gInvRequest.CoyIsTravelType;

                        // Without a customer id the collection is built but not loaded.
                        if (!string.IsNullOrWhiteSpace(_gInvRequest.CustomerId))
                        {
                            SalesLedgerInvoiceList.Refresh();
                        }
                    }
                }
            }
            base.Refresh(parameter);
        }

        private void SalesLedgerInvoiceListOnRefresh()
        {
            // A command that has never been read has no bound control, so there is nothing to
            // notify.
            if (_exportCommand!=null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanClearFilters(VGridView dataGrid)
        {
            return dataGrid != null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // Filter changes are batched between SuspendNotifications and ResumeNotifications, so
            // listeners hear once after all columns are cleared rather than once per column.
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // clears the filters of each column
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanExport(VGridView dataGrid)
        {
            // Enabled only when the grid holds at least one item. This is re-checked after each
            // list refresh.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// The RelayCommand needs a void method, so this wrapper starts ExportAsync and awaits it.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The name is the title, then the short date with slashes and backslashes changed to
            // dashes, then hour, minute and second joined without padding. For example, 9:05:07
            // gives 957.
            var fileName = string.Format("{0} {1} {2}{3}{4}", Title, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            var header = string.Format(Title);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            // Only bound columns are exported.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                // The loop runs over a copy made by ToList, so removing hidden columns from the
                // original list does not disturb the loop.
                columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                    {
                        columns.Remove(x);
                    }
                });
            }

            // The workbook is written into memory, and the stream is rewound so the download
            // service reads it from the first byte.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file extension is the xlsx provider's first supported extension, added to the
            // timestamped name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy flag covers only the download call. The finally block clears it whether the
            // call succeeds or throws.
            AddIsBusy();

            string result;
            try
            {
                result = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                // Any failure is shown as an alert, and the method returns without opening a file.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Export failed: " + ex.Message);
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank result leaves nothing to open. Otherwise the returned string is passed to
            // Process.Start, which opens the file it names.
            if (!string.IsNullOrWhiteSpace(result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Exported successfully.");
                Process.Start(result);
            }
        }

        #region Cleanup
        public override void Cleanup()
        {
            // The child collection is cleaned up before it is released, which also releases its
            // menu and search request.
            if (_salesLedgerInvoiceList != null)
            {
                _salesLedgerInvoiceList.Cleanup();
                _salesLedgerInvoiceList = null;
            }

            if (_exportCommand != null)
            {
                _exportCommand = null;
            }

            if (_clearFilterCommand != null)
            {
                _clearFilterCommand = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}
