/*
 * Shows the invoices behind one grouped vessel purchase ledger row in a dialog and exports the
 * grid to an Excel file. Refresh reads the search request and base currency from the navigation
 * arguments, then builds and loads the invoice collection. It subscribes to the collection's load
 * completion so the export command is re-checked once rows arrive. Export writes the grid to an
 * in-memory xlsx workbook, passes it to the document service as a download, and opens the saved
 * file. Cleanup removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Grouped
{
    public class VesPurLedConsInvoiceListDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private VesPurLedConsInvoiceListCollectionViewModel _purchaseLedgerInvoiceList;
        private string _functionalCurrency;
        private RelayCommand<VGridView> _exportCommand;
        #endregion

        #region Properties      
        public VesPurLedConsInvoiceListCollectionViewModel PurchaseLedgerInvoiceList
        {
            get { return _purchaseLedgerInvoiceList; }
            set { Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value); }
        }

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            // Created on first access. Export is allowed only when the grid has at least one item.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(o => Export(o), o => CanExport(o))); }
        }
        #endregion

        #region Constructor    
        public VesPurLedConsInvoiceListDialogViewModel() : base("Invoice List", "Invoice List", null) { }
        #endregion

        #region Methods 	
        protected override void Refresh(object parameter)
        {
            // A null parameter skips straight to base.Refresh. Otherwise "GroupInvoiceRequest" and
            // "BaseCurrency" must be present; a value of the wrong type becomes null through "as".
            if (parameter != null)
            {
                var args = parameter as Dictionary<string, object>;
                var searchRequest = args["GroupInvoiceRequest"] as VesPurchaseLedgerGroupedInvConsSearchResquest;
                FunctionalCurrency = args["BaseCurrency"] as string;

                // Without a request, the list is not created and the title stays as it was.
                if (searchRequest != null)
                {
                    this.PurchaseLedgerInvoiceList = new VesPurLedConsInvoiceListCollectionViewModel(this.NavigationContext);
                    this.PurchaseLedgerInvoiceList.SearchRequest = searchRequest;
                    // Subscribed before Refresh starts, so the export command is re-checked when
                    // loading finishes; Cleanup removes this handler.
                    this.PurchaseLedgerInvoiceList.OnRefreshComplete += RaiseCommandChanges;
                    this.PurchaseLedgerInvoiceList.Refresh();

                    // For example, a company id of X gives the title "Invoice List - X", and the
                    // file name is built from that title.
                    Title = Title + " - " + searchRequest.AccountingCompanyId;
                }
            }
            base.Refresh(parameter);
        }

        private Boolean CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// async void entry point for the command: any exception from the export is written to
        /// debug output and swallowed.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // Slashes and backslashes in the date become dashes, and hour, minute and second are
            // appended without padding, so 9:05:07 adds "957".
            String fileName = $"{Title} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
            var header = string.Format(Title);
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream is rewound so the download reads the workbook from its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The provider's first supported extension is appended to make the file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Busy is set only around the download; a cancellation leaves path null.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Only a non-blank saved path gives the success alert and opens the file with its
            // default program.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                Process.Start(path);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Re-evaluates only the export command; the base implementation is not called.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Cleanup		
		/// <summary>
		/// The handler is removed before the collection is cleaned up, so it no longer points back
		/// at this dialog.
		/// </summary>
		public override void Cleanup()
		{
			if (_purchaseLedgerInvoiceList != null)
			{
                _purchaseLedgerInvoiceList.OnRefreshComplete -= RaiseCommandChanges;
                _purchaseLedgerInvoiceList.Cleanup();
				_purchaseLedgerInvoiceList = null;
			}

            _exportCommand = null;
			base.Cleanup();
		}
		#endregion
    }
}
